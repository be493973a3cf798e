/*
 * Castable card that applies its effects in order instead of staying on the field.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "InstantCard", menuName = "TGC/InstantCard", order = 1)]
public class InstantCard : Card
{
    public List<CardEffect> effects;
}
