/*
 * Deck button that lets its owner draw one card during the draw scope. It listens for scope
 * changes and can be pressed only when its owner is player-controlled and drawing. A click draws a
 * card and raises drawed, which VisibleBoard turns into the act phase.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeckSprite : MonoBehaviour
{
    public delegate void DeckSpriteAction();
    public Wizard owner;
    public Selectable selectable;

    public DeckSpriteAction drawed;

    public void Link(Wizard wizard, VisibleBoard visibleBoard)
    {
        owner = wizard;
        visibleBoard.scopeChange += ScopeChange;
    }

    private void ScopeChange(SelectionScope scope, Wizard wiz)
    {
        if(scope==SelectionScope.Drawing && wiz==owner && wiz.control == ControlType.Player)
        {
            selectable.interactable = true;
        }
        else
        {
            selectable.interactable = false;
        }
    }

    public void Clicked()
    {
        owner.Draw(1);
        drawed();
    }
}
