/*
 * Asset holding the card list a wizard draws from and trading rewrites.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Deck", menuName = "TGC/Deck", order = 1)]
public class Deck : ScriptableObject
{
    public List<Card> cards;
}
