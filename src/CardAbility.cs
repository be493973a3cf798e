/*
 * Data asset for an ability: what it may target, the effects it applies in order, and whether
 * blockers can stop it. validTargets filters a zone's cards through validTarget, and Use runs
 * every effect on the one chosen card.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "CardAbility", menuName = "TGC/CardAbility", order = 1)]
public class CardAbility : ScriptableObject
{
    public string abilityName;
    public Target target;
    public CardEffect[] effects;
    public Nature nature;
    public bool blockable = true;

    public bool validTarget(Permanent permanent)
    {
        if(target == Target.WithHealth)
        {
            // A permanent with zero health can't be a health target, and a blockable ability also
            // fails when the permanent reports itself blocked for this kind of target.
            return permanent.health != 0 && !(blockable && permanent.IsBlocked(target));
        }
        else if(target == Target.WithSpirit)
        {
            return permanent.spirit != 0 && !(blockable && permanent.IsBlocked(target));
        }
        return !(blockable && permanent.IsBlocked(target));
    }

    public List<Permanent> validTargets(Zone zone)
    {
        List<Permanent> permList = new List<Permanent>();

        foreach(Permanent perm in zone.cards)
        {
            if(validTarget(perm))
            {
                permList.Add(perm);
            }
        }
        return permList;
    }

    public void Use(CardInPlay target)
    {
        foreach (CardEffect effect in effects)
        {
            effect.Apply(target);
        }
    }
}
