public enum Phase
{
    /// <summary>
    /// The steps of one wizard's turn, in order.
    /// </summary>
    Start = 0,
    Draw = 1,
    Act = 2,
    End = 3,
}
