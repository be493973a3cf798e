using System.Collections.Generic;
using UnityEngine;

public class PlayerStuff : MonoBehaviour
{
    public static PlayerStuff it;
    public Deck playerDeck;
    [SerializeField]
    private Deck playerDeckList;
    // This is for copying the serialized deck list to a new deck

    // Start is called before the first frame update
    void Awake()
    {
        // The first instance becomes the shared one. Later ones still build a deck, but it is not
        // reachable through it.
        if (it == null)
        {
            it = this;
        }

        // A new list holding the same Card references, so adding or removing cards leaves the
        // asset's list unchanged.
        playerDeck = ScriptableObject.CreateInstance<Deck>();
        playerDeck.cards = new List<Card>();
        playerDeck.cards.AddRange(playerDeckList.cards);
    }
}
