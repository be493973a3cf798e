using TGCEnums;

//A card that lives in a zone, that has not yet been played.
public class CardInPlay
{
    //So this class connects the card to the Wizard and other things
    public Card original;
    public Wizard owner;
    /// <summary>
    /// Null until something subscribes.
    /// </summary>
    public CardInPlayAction destroyed;
    public TransferAction transferred;

    public CardInPlay(Card card, Wizard owner)
    {
        original = card;
        this.owner = owner;
    }

    public delegate void CardInPlayAction(CardInPlay card);
    public delegate void TransferAction(CardInPlay card, Zone source, Zone destination);
}
