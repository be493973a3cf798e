/*
 * One card on the trading screen. Link shows its name and portrait and remembers the screen, and a
 * press asks the screen to move the card to the other side.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TradingSprite : MonoBehaviour, IPointerDownHandler
{
    public Card card;
    public Text nameText;
    
    public Image portrait;
    public TradingScreen screen;

    public void Link(Card card, TradingScreen screen)
    {
        this.card = card;
        nameText.text = card.cardName;
        portrait.sprite = card.cardImage;
        this.screen = screen;
    }

    public void OnPointerDown(PointerEventData ped)
    {
        screen.Swap(this);
    }

}
