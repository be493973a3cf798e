/*
 * End-turn button. A press raises passClicked, which VisibleBoard turns into the end phase, but
 * only while the button is interactable, which holds during the selecting scope of a
 * player-controlled wizard.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PassButton : MonoBehaviour, IPointerDownHandler
{
    public delegate void PassButtonAction();
    private Button butt;

    public PassButtonAction passClicked;

    void Awake()
    {
        butt = GetComponent<Button>();
    }

    public void OnPointerDown(PointerEventData ped)
    {
        if(butt.interactable){
            passClicked.Invoke();
        }
    }

    public void ScopeChange(SelectionScope scope, Wizard wiz)
    {
        if(scope == SelectionScope.Selecting && wiz.control==ControlType.Player){
            butt.interactable = true;
        }
        else{
            butt.interactable = false;
        }
    }
}
