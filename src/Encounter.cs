/*
 * Asset describing a battle's two sides: the wizard, starting permanents with victory flags,
 * whether the player's deck is used, and the effect of clearing the field. VisibleBoard plays
 * lower as the player and upper as the computer.
 */
using UnityEngine;


[System.Serializable]
public class MetaPermanent
{
	public PermanentCard card;
	public CardVictoryFlag flag;
}

[System.Serializable]
public class EncounterSide
{
	public MetaPermanent[] startingBoard;
	public WizardCard wizard;
	public bool isPlayer;
	public ClearWinLose victoryEffect;
}

[CreateAssetMenu(fileName = "Encounter", menuName = "TGC/Encounter", order = 1)]
public class Encounter : ScriptableObject
{

	public EncounterSide upper;
	public EncounterSide lower;

	/// <summary>
	/// Not read by any of the game's code.
	/// </summary>
	public int employeeCredit;
}
