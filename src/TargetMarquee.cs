/*
 * Pressing the marquee picks its card sprite as the current ability's target.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TargetMarquee : MonoBehaviour, IPointerDownHandler
{
    public CardSprite sprite;
    
    public void OnPointerDown(PointerEventData ped)
    {
        sprite.Chosen();
    }
}
