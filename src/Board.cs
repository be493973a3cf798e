/*
 * Holds the zones, the wizards and the current phase of a card match, and announces each phase
 * change through PhaseChange along with the wizard whose turn it is. wizards must be set and
 * PhaseChange must have a subscriber before DoPhase is called.
 */
using System.Collections.Generic;
using TGCEnums;

public class Board
{
    //Zones:
    public Dictionary<string, Zone> zones;

    //Wizards
    public Wizard[] wizards;
    public int turnCounter = 1;
    public Phase phase;
    //Delegates
    public delegate void PhaseAction(Wizard wizard, Phase phase);
    public PhaseAction PhaseChange;

    public Board()
    {
        zones = new Dictionary<string, Zone>();
    }

    public void DoPhase(Phase p)
    {
        UnityEngine.Debug.Log("dophase called");
        switch (p)
        {
            case Phase.Start: //reset every wizard's actions and draw
                turnCounter++;
                // Wraps the turn around the wizards, so with two wizards a counter of 1 becomes 2
                // and then 0.
                turnCounter = turnCounter % wizards.Length;
                break;
            case Phase.Draw:
                break;
            case Phase.Act:
                break;
            case Phase.End:
                break;
        }
        PhaseChange(wizards[turnCounter], p);
        phase = p;
    }
}
