/*
 * Lets the player swap cards between their deck and another deck. Fill creates one sprite per card
 * in each deck under that deck's parent, and each press moves a sprite to the other parent. End
 * rewrites the player's deck from the sprites now under the player's parent, then raises dismissed
 * and destroys the screen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TradingScreen : MonoBehaviour
{
    public delegate void TradingScreenAction();
    public Transform playerCardsParent;
    public Transform npcCardsParent;

    public Deck playerDeck;
    public Deck npcDeck;

    public GameObject cardPrefab;
    
    public TradingScreenAction dismissed;

    public void Fill(){
        foreach(var card in playerDeck.cards){
            var sprite = Instantiate(cardPrefab, playerCardsParent).GetComponent<TradingSprite>();
            sprite.Link(card,this);
        }
        foreach(var card in npcDeck.cards){
            var sprite = Instantiate(cardPrefab, npcCardsParent).GetComponent<TradingSprite>();
            sprite.Link(card,this);
        }
    }

    public void Swap(TradingSprite sprite){
        if(sprite.transform.parent==playerCardsParent){
            sprite.transform.SetParent(npcCardsParent);
        }
        else{
            sprite.transform.SetParent(playerCardsParent);
        }
    }

    public void UpdateDecks(){
        // Only the player's deck is rebuilt, in child order; the other deck asset is left as it
        // was.
        playerDeck.cards.Clear();
        foreach(Transform sprite in playerCardsParent)
        {
            playerDeck.cards.Add(sprite.GetComponent<TradingSprite>().card);
        }        
    }

    public void End()
    {
        UpdateDecks();
        dismissed.Invoke();
        Destroy(gameObject);
    }


}
