public enum Target
{
    /// <summary>
    /// What an ability aims at. Code and Message are the blocking kinds of damage to all: physical
    /// damage is blocked like a health target, every other kind like a spirit target.
    /// </summary>
    None = 0,
    Self = 1,
    WithHealth = 2,
    WithSpirit = 3,
    All = 4,
    Code = WithHealth,
    Message = WithSpirit,
}
