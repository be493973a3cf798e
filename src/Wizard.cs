/*
 * Holds one side's cards and the actions that move them. Cards come from a library, built on the
 * first draw by shuffling the deck and refilled from the graveyard when it runs out. Cast cards go
 * to the field or apply their effects, and abilities run through the permanent, followed by a
 * usedAbility report. The drawed, summoned and usedAbility events feed VisibleBoard's log.
 */
using System.Collections.Generic;
using UnityEngine;


public class Wizard
{
    public delegate void WizardAction(Wizard wizard, CardInPlay card);
    public delegate void AbilityAction(Wizard wizard, Permanent user, Permanent target, CardAbility ability);

    public WizardCard wizardCard;
    public Zone hand;
    public Zone field;
    /// <summary>
    /// Counts every card on the field, including the wizard's own permanent.
    /// </summary>
    public int maxField = 5;

    public List<Card> graveyard = new List<Card>();
    public Deck deck;

    List<Card> library;

    public ControlType control;

    public Wizard opponent;

    public WizardAction drawed;
    public WizardAction summoned;

    public AbilityAction usedAbility;

    public Wizard(ControlType control, WizardCard card)
    {
        this.control = control;
        wizardCard = card;
    }
    public void Discard(int n)
    {
        for (int i = 0; i < n; i++)
        {
            if(hand.cards.Count<1)
                break;
            // Removing a card from the hand doesn't reach the graveyard, since only fields add to
            // it there, so the card is added here.
            var card = hand.cards[Random.Range(0,hand.cards.Count)];
            hand.RemoveCard(card);
            graveyard.Add(card.original);
        }
    }

    public void Draw(int n)
    {
        if(library==null)
        {
            // Built lazily, so deck must be set before the first draw; later changes to the deck
            // don't reach this copy.
            library = new List<Card>(deck.cards);
            Shuffle(library);
        }

        for (int i = 0; i < n; i++)
        {
            // An empty library is refilled from the shuffled graveyard; when both are empty,
            // drawing stops early.
            if(library.Count==0)
            {
                if(graveyard.Count==0)
                    break;
                else
                {
                    library.AddRange(graveyard);
                    Shuffle(library);
                    graveyard.Clear();
                }
            }
            // The last element is the top of the library.
            Card card = library[library.Count-1];
            hand.AddCard(new CardInPlay(card,this));
            library.RemoveAt(library.Count-1);
            drawed(this,null);
        }
    }

    private void Shuffle(List<Card> cards)
    {
        // Fisher–Yates shuffle. Random.Range's int maximum is exclusive, so j runs from 0 through
        // i; with 3 cards, i=2 picks j from 0 to 2, then i=1 picks from 0 to 1.
        for (int i = cards.Count - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            Card tmp = cards[i];
            cards[i] = cards[j];
            cards[j] = tmp;
        }
    }

    /// <summary>
    /// Casting fails silently when the field is full; an instant card leaves the hand and applies
    /// each of its effects, in order, to the cast card.
    /// </summary>
    public void Cast(CardInPlay card)
    {
        if(field.cards.Count >= maxField)
            return;
        var asPer = card.original as PermanentCard;
        var asInstant = card.original as InstantCard;
        hand.RemoveCard(card);
        if(asPer!=null)
        {
            var permanent = new Permanent(asPer,this);
            field.AddCard(permanent);
            summoned(this,permanent);
        }
        else if(asInstant!=null)
        {
            foreach (CardEffect effect in asInstant.effects)
            {
                effect.Apply(card);
            }
        }
    }

    public void UseAbility(Permanent permanent, CardAbility ability, CardInPlay target)
    {
        permanent.UseAbility(ability, target);
        // A target that isn't a Permanent is reported as null.
        usedAbility(this,permanent,target as Permanent, ability);
    }

    public WizardPermanent Summon()
    {
        if(wizardCard!=null)
        {
            var wizardPermanent = new WizardPermanent(wizardCard,this);
            field.AddCard(wizardPermanent);
            return wizardPermanent;
        }
        return null;
    }

    public void Pass()
    {

    }
}
