/*
 * Effect making the cast card's owner discard up to amount random cards from hand.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Discard", menuName = "TGC/Effects/Discard", order = 1)]
public class Discard : CardEffect
{
    public int amount;

    public override void Apply(CardInPlay card)
    {
        card.owner.Discard(amount);
    }
}
