public enum Nature
{
    /// <summary>
    /// Helpful abilities aim at their own side's field; harmful ones at the opponent's.
    /// </summary>
    Helpful = 0,
    Harmful = 1,
}
