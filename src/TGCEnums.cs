namespace TGCEnums
{
    public enum DamageType
    {
        /// <summary>
        /// Physical damage lowers health; spirit damage lowers spirit, or raises it on a sad card.
        /// </summary>
        Physical = 0,
        Spirit = 1,
    }
}
