/*
 * Effect that damages every permanent on both fields unless it blocks the damage. Physical damage
 * is checked against Target.Code and any other type against Target.Message.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "DamageAll", menuName = "TGC/Effects/Damage All", order = 1)]
public class DamageAll : CardEffect
{
    public int amount;
    public TGCEnums.DamageType damageType;

    public override void Apply(CardInPlay card)
    {
        Target target = (damageType == TGCEnums.DamageType.Physical) ? Target.Code : Target.Message;
        // Gathered into a new list so that one loop covers both fields.
        var all = new List<CardInPlay>(card.owner.field.cards);
        all.AddRange(card.owner.opponent.field.cards);

        foreach(Permanent perm in all)
        {
            if(!perm.IsBlocked(target))
                perm.Damage(damageType, amount);
        }
    }
}
