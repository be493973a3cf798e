/*
 * Effect drawing amount cards for the owner of the cast card.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Draw", menuName = "TGC/Effects/Draw", order = 1)]
public class Draw : CardEffect
{
    public int amount;

    public override void Apply(CardInPlay card)
    {
        card.owner.Draw(amount);
    }
}
