/*
 * Card effect that gives a permanent the set number of extra actions, and leaves cards that aren't
 * permanents unchanged.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Boost", menuName = "TGC/Effects/Boost", order = 1)]
public class Boost : CardEffect
{
    public int amount;

    public override void Apply(CardInPlay card)
    {
        Permanent permanent = card as Permanent;
        if (permanent != null)
        {
            permanent.actionsLeft += amount;
        }
    }
}
