/*
 * Keeps one row of card sprites in step with a zone. Link subscribes to the zone's add and remove
 * events, which create or destroy sprites, and to VisibleBoard's scope changes, which decide which
 * sprites can be pressed and which show target marquees. Sprites for permanents on a field are
 * wired into VisibleBoard's targeting flow, while sprites in a hand cast their card when clicked.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Layout : MonoBehaviour
{
    protected Zone zone;
    protected List<CardSprite> sprites = new List<CardSprite>();

    public VisibleBoard visibleBoard;

    public GameObject spritePrefab;

    public void Link(Zone zone, VisibleBoard visibleBoard)
    {
        this.zone = zone;
        this.visibleBoard = visibleBoard;
        zone.createdEvent += createSprite;
        zone.destroyedEvent += destroySprite;
        visibleBoard.scopeChange += ScopeChange;
    }

    private void createSprite(CardInPlay card)
    {
        CardSprite sprite = Instantiate(spritePrefab, transform).GetComponent<CardSprite>();
        sprite.layout = this;
        sprites.Add(sprite);
        Debug.Log(card as Permanent);
        // Only a Permanent on a field gets stat bars, ability buttons and targeting events; every
        // other card gets a plain sprite.
        if(zone.boardness==Boardness.Boardlike && (card is Permanent))
        {
            sprite.Link((Permanent)card);

            sprite.targeting += visibleBoard.TargetingMode;
            sprite.chosen += visibleBoard.TargetingDone;
        }
        else
        {
            sprite.Link(card);
            if(zone.boardness==Boardness.Handlike)
            {
                sprite.clicked += zone.owner.Cast;
            }
        }
    }

    private void ScopeChange(SelectionScope scope, Wizard wiz)
    {
        if(scope == SelectionScope.Drawing)
        {
            ShowTargetMarquees(false);
            SetAllSelectable(false);
        }
        else if(scope == SelectionScope.Selecting)
        {
            ShowTargetMarquees(false);
            // In the selecting scope, only the acting wizard's own sprites can be pressed, and
            // only when that wizard is a player.
            if(zone.owner==wiz && wiz.control == ControlType.Player)
                SetAllSelectable(true);
            else
                SetAllSelectable(false);
        }
        else if(scope == SelectionScope.Targeting)
        {
            ShowTargetMarquees(true);
            SetAllSelectable(false);   
        }
    }

    /// <summary>
    /// A non-permanent is skipped, and later sprites still get their marquee.
    /// </summary>
    private void ShowTargetMarquees(bool v)
    {
        // Hand sprites have no marquees to show or hide.
        if(zone.boardness == Boardness.Handlike)
            return;
        if(v)
        {
            foreach (var spr in sprites)
            {
                if(! (spr.card is Permanent)){
                    continue;
                }
                // Validity is checked against the ability the user chose, found by the index
                // stored on VisibleBoard.
                if(visibleBoard.user.original.abilities[visibleBoard.abilityind].validTarget(spr.card as Permanent))
                    spr.ShowTargetMarquee(true);
            }
        }
        else
        {
            foreach (var spr in sprites)
            {
                spr.ShowTargetMarquee(false);
            }
        }
    }

    private void SetAllSelectable(bool v)
    {
        foreach (var sprite in sprites)
        {
            sprite.GetComponent<Selectable>().interactable = v;
        }
    }

    private void destroySprite(CardInPlay card)
    {
        Debug.Log("gonna destroy !!! "+card.original.name);
        int i=0;
        CardSprite spriteRef = null;
        foreach (var spr in sprites)
        {
            if(spr.card==card)
            {
                Debug.Log("destroyed "+spr.card.original.name);
                spriteRef = spr;
                break;
            }
            i++;
        }
        // If no sprite matches, the loop ends with i equal to the count and nothing is removed.
        if(i<sprites.Count){
            sprites.RemoveAt(i);
            Destroy(spriteRef.gameObject);
        }
    }
}
