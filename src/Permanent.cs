/*
 * Card in play with health, spirit and a per-turn action count; using an ability spends one
 * action, and each change raises updated so listeners can redraw. Damage adjusts health or spirit
 * and then checks whether the card should die, which raises destroyed. updated must have a
 * subscriber before UseAbility, Refresh or Damage runs.
 */
using TGCEnums;

public class Permanent : CardInPlay
{

    public PermanentAction updated;
    public PermanentCardAction acted;
    public delegate void PermanentAction(Permanent permanent);
    public delegate void PermanentCardAction(Permanent permanent, CardAbility action);

    public int health;
    public int spirit;

    public int actionsLeft;

    public PermanentCard original;

    public Permanent(PermanentCard card, Wizard owner):base(card, owner)
    {
        health = card.health;
        spirit = card.spirit;
        original = card;
        actionsLeft = 1;
    }

    public void UseAbility(CardAbility ability, CardInPlay target)
    {
        if (actionsLeft < 1)
            return;

        ability.Use(target);
        actionsLeft--;

        updated(this);
    }

    public void Refresh()
    {
        actionsLeft = 1;

        updated(this);
    }

    public virtual bool IsBlocked(Target targeting)
    {
        return false;
    }
    public void Alive()
    {
        // A stat only counts if the card is printed with it: printed health 3 and current health 0
        // dies, but printed health 0 never dies from health.
        if (original.health != 0 && health <= 0 || original.spirit != 0 && spirit <= 0)
            Die();
    }

    //This method is so that it can handle the pink spirit cards: both increase spirit and decrease spirit!
    public void Damage(DamageType damageType, int amount)
    {
        if (damageType == DamageType.Spirit)
        {
            // A spirit of zero stays zero, so cards without spirit ignore spirit damage; sad cards
            // gain spirit instead of losing it.
            if (spirit != 0)
            {
                if (original.sad)
                {
                    spirit += amount;
                }
                else
                {
                    spirit -= amount;
                }
            }
        }
        else
        {
            if (health != 0)
                health -= amount;
        }
        updated(this);
        Alive();
    }

    public void Die()
    {
        if (destroyed != null)
        {
            destroyed.Invoke(this);
        }
    }


}
