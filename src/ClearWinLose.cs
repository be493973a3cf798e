/// <summary>
/// Says what emptying a side's field does: nothing, victory, or defeat.
/// </summary>
public enum ClearWinLose
{
    Nothing = 0,
    WinOnClear = 1,
    LoseOnClear = 2,
}
