public enum SelectionScope
{
    /// <summary>
    /// What the board lets the player pick: nothing, the deck to draw, a card to act with, or a
    /// target for an ability.
    /// </summary>
    Nothing = 0,
    Drawing = 1,
    Selecting = 2,
    Targeting = 3,
}
