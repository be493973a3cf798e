/*
 * Base asset for a single effect that an ability applies to a card.
 */
using UnityEngine;


[CreateAssetMenu(fileName = "CardEffect", menuName = "TGC/CardEffect", order = 1)]
public abstract class CardEffect : ScriptableObject
{
    public abstract void Apply(CardInPlay card);
}
