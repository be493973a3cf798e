/*
 * Pressing it ends the trade, saving the player's deck and closing the screen.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TradingEndButton : MonoBehaviour, IPointerDownHandler
{
    public TradingScreen screen;
    
    public void OnPointerDown(PointerEventData ped)
    {
        screen.End();
    }
}
