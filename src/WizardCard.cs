/*
 * Permanent card for a wizard, carrying that wizard's own deck.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "WizardCard", menuName = "TGC/WizardCard", order = 1)]
public class WizardCard : PermanentCard
{
    public Deck deck;
}
