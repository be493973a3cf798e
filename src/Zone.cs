/*
 * A hand or field belonging to one wizard. AddCard and RemoveCard keep the card list and raise
 * created and destroyed events for layouts. A card added here leaves by itself when destroyed,
 * since its destroyed event is wired to RemoveCard. At the owner's Start phase, a field refreshes
 * its permanents.
 */
using System.Collections.Generic;
using UnityEngine;



public class Zone
{
    public Wizard owner;
    public Board board;

    public delegate void ZoneUpdate(CardInPlay card);

    public ZoneUpdate createdEvent;
    public ZoneUpdate destroyedEvent;
    public ZoneUpdate empty;

    public Boardness boardness;


    public List<CardInPlay> cards = new List<CardInPlay>();

    public Zone(Wizard owner, Boardness boardness, Board board)
    {
        this.owner = owner;
        this.boardness = boardness;
        this.board = board;
        board.PhaseChange += PhaseChange;
    }

    public void AddCard(CardInPlay card)
    {
        cards.Add(card);
        createdEvent.Invoke(card);

        card.destroyed+=RemoveCard;
    }
    public void RemoveCard(CardInPlay card)
    {
        cards.RemoveAt(cards.IndexOf(card));
        destroyedEvent.Invoke(card);
        if(boardness == Boardness.Boardlike)
        {
            // Only cards leaving a field reach the graveyard here.
            owner.graveyard.Add(card.original);
        }
        card.destroyed-=RemoveCard;

        if(cards.Count==0 && empty!=null)
        {
            // Fires with null once the last card leaves; VisibleBoard uses it for clear-win and
            // clear-lose.
            empty(null);
        }
    }

    private void PhaseChange(Wizard wiz, Phase p)
    {
        if(boardness==Boardness.Boardlike && wiz==owner && p==Phase.Start)
        {
            foreach(var card in cards)
            {
                var perm = card as Permanent;
                if(perm!=null)
                    perm.Refresh();
            }
        }
    }
}
