/*
 * Exercises card-battle rules on a board from Play.Battle, which returns the player's and the
 * rival's wizards: targeting and blocking, damage, death and the win or loss, drawing and
 * discarding, the field limit and the computer's aim. Summon puts a bare permanent straight onto a
 * field, and OnField finds a named permanent, so the tests depend on the named cards the battle
 * sets up.
 */
using System.Collections.Generic;
using System.Linq;
using TGCEnums;
using Xunit;

public class RuleTests
{
    /// <summary>
    /// Adds the permanent straight to the owner's field without going through the hand or Cast.
    /// </summary>
    static Permanent Summon(Wizard owner, int health, int spirit, bool canBlock = false, bool sad = false, params CardAbility[] abilities)
    {
        var card = new PermanentCard { cardName = "Extra", health = health, spirit = spirit, canBlock = canBlock, sad = sad, abilities = abilities };
        var permanent = new Permanent(card, owner);
        owner.field.AddCard(permanent);
        return permanent;
    }

    /// <summary>
    /// First throws if no permanent has the name; the wizards are themselves field cards, named
    /// Rival and Tourist.
    /// </summary>
    static Permanent OnField(Wizard owner, string name) => owner.field.cards.OfType<Permanent>().First(card => card.original.cardName == name);

    [Fact]
    public void BlockersShieldTheWizardUnlessTheAbilityIsUnblockable()
    {
        var (_, rival) = Play.Battle();
        var wizard = OnField(rival, "Rival");

        // The Wall on the field blocks a health-targeting ability aimed at the wizard, a spirit
        // one gets through, and blockable = false gets past the block.
        Assert.False(new CardAbility { target = Target.WithHealth }.validTarget(wizard));
        Assert.True(new CardAbility { target = Target.WithSpirit }.validTarget(wizard));
        Assert.True(new CardAbility { target = Target.WithHealth, blockable = false }.validTarget(wizard));

        new DamageAll { amount = 1, damageType = DamageType.Physical }.Apply(wizard);
        new DamageAll { amount = 1, damageType = DamageType.Spirit }.Apply(wizard);
        // The wizard drops from 5 and 2 to 4 and 1, and the Wall on the same field is hit as well.
        Assert.Equal((4, 1), (wizard.health, wizard.spirit));
        Assert.Equal(2, OnField(rival, "Wall").health);

        // The Wall lost its only point of spirit above, so spirit abilities passed; a blocker with
        // spirit 1 shuts them out again.
        Summon(rival, 1, 1, canBlock: true);
        Assert.False(new CardAbility { target = Target.WithSpirit }.validTarget(wizard));
    }

    [Fact]
    public void DamageSparesZeroStatsAndRaisesASadCardsSpirit()
    {
        var (_, rival) = Play.Battle();
        var wall = OnField(rival, "Wall");

        // Spirit going from 1 to 0 does not remove the Wall, which still has health, but a stat at
        // zero is no longer a valid target.
        wall.Damage(DamageType.Spirit, 1);
        Assert.Equal(0, wall.spirit);
        Assert.Contains(wall, rival.field.cards);
        Assert.False(new CardAbility { target = Target.WithSpirit }.validTarget(wall));

        var sad = Summon(rival, 1, 2, sad: true);
        sad.Damage(DamageType.Spirit, 1);
        // A sad card gains instead: spirit 2 plus 1 is 3.
        Assert.Equal(3, sad.spirit);
    }

    [Fact]
    public void DeathMovesACardToTheGraveyardAndDecidesTheBattle()
    {
        var (me, rival) = Play.Battle();
        int emptied = 0, won = 0;
        rival.field.empty += card => emptied++;
        Play.Find("Board(Clone)").GetComponent<VisibleBoard>().win += () => won++;

        var imp = OnField(rival, "Imp");
        imp.Damage(DamageType.Physical, 1);
        Assert.DoesNotContain(imp, rival.field.cards);
        Assert.Equal(new[] { "Imp" }, rival.graveyard.Select(card => card.cardName));
        // Losing the Imp is already enough for the win text.
        Assert.Equal("you win!! hooray", Play.Text("Board(Clone)/WinText"));

        // The wizard falls last: its death and the empty field both win again.
        foreach (var left in rival.field.cards.OfType<Permanent>().Reverse().ToList())
            left.Damage(DamageType.Physical, 9);
        // The empty event fires once, when the last card leaves.
        Assert.Equal(1, emptied);

        OnField(me, "Tourist").Damage(DamageType.Physical, 9);
        // Killing the player's Tourist replaces the text with a loss.
        Assert.Equal("you lost!! dang", Play.Text("Board(Clone)/WinText"));
        Play.Click("Board(Clone)/Continue");
        // After Continue the win handler has run once and the tourist is unlocked.
        Assert.Equal(1, won);
        Assert.False(TouristController.the.locked);
    }

    [Fact]
    public void DrawingAndDiscardingStopWhenCardsRunOut()
    {
        var (me, _) = Play.Battle();
        var gremlin = OnField(me, "Gremlin").original;
        me.deck.cards = new List<Card> { gremlin };
        me.Draw(1);
        me.graveyard.Add(gremlin);

        // The deck holds only the Gremlin drawn above, so the graveyard card is drawn next and
        // drawing stops: hand 1 plus 1 is 2.
        me.Draw(3);
        Assert.Equal(2, me.hand.cards.Count);
        Assert.Empty(me.graveyard);

        // With two cards in hand, Discard(3) moves both and stops.
        me.Discard(3);
        Assert.Empty(me.hand.cards);
        Assert.Equal(2, me.graveyard.Count);
    }

    [Fact]
    public void AFullFieldRefusesACast()
    {
        var (me, _) = Play.Battle();
        // Fills from the count the battle starts with up to maxField.
        for (int i = me.field.cards.Count; i < me.maxField; i++)
            Summon(me, 1, 1);
        var card = new CardInPlay(OnField(me, "Gremlin").original, me);
        me.hand.AddCard(card);

        me.Cast(card);
        Assert.Contains(card, me.hand.cards);
        Assert.Equal(me.maxField, me.field.cards.Count);
    }

    [Fact]
    public void TheComputerAimsHelpfulAbilitiesAtItsOwnFieldAndHarmfulOnesAtThePlayers()
    {
        var (me, rival) = Play.Battle();
        // Starting cards get no actions, so only the two summoned permanents act.
        foreach (Permanent permanent in rival.field.cards)
            permanent.actionsLeft = 0;
        Summon(rival, 1, 1, abilities: new CardAbility { target = Target.WithHealth, nature = Nature.Helpful, effects = new CardEffect[0] });
        Summon(rival, 1, 1, abilities: new CardAbility { target = Target.WithHealth, nature = Nature.Harmful, effects = new CardEffect[0] });
        var aims = new List<Wizard>();
        rival.usedAbility += (wizard, user, target, ability) => aims.Add(target.owner);
        bool passed = false;

        // DoActions is an iterator, and the empty loop runs it to the end.
        foreach (var step in new ShittyAI { wizard = rival, pass = () => passed = true }.DoActions())
        {
        }
        // The helpful ability is aimed at the rival's own side and the harmful one at the
        // player's, and then the pass callback runs.
        Assert.Equal(new[] { rival, me }, aims);
        Assert.True(passed);
    }
}
