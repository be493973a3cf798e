using TGCEnums;

public class WizardPermanent : Permanent{
    public WizardPermanent(WizardCard card, Wizard owner)  : base(card, owner)
    {
        health = card.health;
        spirit = card.spirit;
        original = card;
        // Wizards start with no actions.
        actionsLeft = 0;
    }
    /// <summary>
    /// The wizard cannot be targeted while its owner's field holds a blocker with the matching stat
    /// above zero. Other target kinds are never blocked.
    /// </summary>
    public override bool IsBlocked(Target targeting)
    {
        //Get the blockers in your field
        foreach (Permanent perm in owner.field.cards)
        {
            // If we are targeting creature with spirit and it's a blocker
            if (targeting == Target.WithHealth && perm.health != 0 &&
                perm.original.canBlock ||
                targeting == Target.WithSpirit && perm.spirit != 0 &&
                perm.original.canBlock)
                return true;
        }
        return false;
    }


}
