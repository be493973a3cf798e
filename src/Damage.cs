/*
 * Effect that deals amount damage of its type to the card it is applied to; a card that isn't a
 * Permanent is left untouched.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Damage", menuName = "TGC/Effects/Damage", order = 1)]
public class Damage : CardEffect
{
    public int amount;
    public TGCEnums.DamageType damageType;

    public override void Apply(CardInPlay card)
    {
        var permanent = card as Permanent;
        if (permanent != null)
        {
            permanent.Damage(damageType,amount);
        }
    }
}
