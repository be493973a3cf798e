using UnityEngine;

/// <summary>
/// Shared asset data. Per-game state lives in CardInPlay and its subclasses.
/// </summary>
[CreateAssetMenu(fileName = "Card", menuName = "TGC/Card", order = 1)]
public abstract class Card : ScriptableObject
{
    //the basic building block of envery card
    public string cardName;
    public string cardTag;
    public Sprite cardImage;
}
