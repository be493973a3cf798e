/*
 * Asset data for cards that enter the field; casting turns one into a Permanent.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "PermanentCard", menuName = "TGC/PermanentCard", order = 1)]
public class PermanentCard : Card
{
    public int health;
    public int spirit;
    public bool canBlock;
    public bool sad;

    public CardAbility[] abilities;
}
