/// <summary>
/// Says whether a wizard is driven by the player's UI or by the AI.
/// </summary>
public enum ControlType
{
    Player = 0,
    Computer = 1,
}
