/// <summary>
/// Marks a zone as a field of permanents or a hand.
/// </summary>
public enum Boardness
{
    Boardlike = 0,
    Handlike = 1,
}
