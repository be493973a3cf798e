/// <summary>
/// Says whether a starting permanent's destruction wins, loses, or does nothing.
/// </summary>
public enum CardVictoryFlag
{
    Normal = 0,
    WinIfDestroyed = 1,
    LoseIfDestroyed = 2,
}
