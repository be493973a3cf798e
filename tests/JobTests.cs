/*
 * Tests of the example game that play it through the Play helpers: set input axes, click objects
 * found by slash-separated paths, and advance time with Engine.Frame and Engine.Run. They then
 * read the results back from the UI: texts, bar heights, whether buttons are interactable, and
 * card names in sibling order. Play.Meet builds the scene and walks the player into the
 * shopkeeper's trigger. Play.Battle builds on Meet, ends the trade at once and hands back both
 * wizards, so most battle tests start from the same set-up. Paths name spawned objects with
 * "(Clone)" because Instantiate appends it to the copy's name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the example's scene as a player would: axes, clicks by path, frames.
/// </summary>
static class Play
{
    public static GameObject Find(string path) => Program.Find(path);

    public static void Click(string path)
    {
        // The assert fails the test with the path in its message, before Engine.Click is ever
        // handed a missing object.
        var target = Find(path);
        Assert.True(target != null, "nothing to click at " + path);
        Engine.Click(target);
        // One frame after each click lets objects spawned by the click get their Start, which
        // waits for the next frame, before the test looks them up.
        Engine.Frame();
    }

    public static bool Clickable(string path) => Find(path).GetComponent<Selectable>().interactable;
    public static string Text(string path) => Find(path).GetComponent<Text>().text;
    /// <summary>
    /// A bar's value is read as its height, sizeDelta.y.
    /// </summary>
    public static float Bar(string path) => Find(path).GetComponent<Image>().rectTransform.sizeDelta.y;
    public static string Log => Text("Board(Clone)/Log");

    /// <summary>
    /// Each card is a child of the layout, taken in sibling order. Its name is the first Text found
    /// depth first in its tree.
    /// </summary>
    public static string[] Names(string layout) =>
        Find("Board(Clone)/" + layout).transform.Cast<Transform>().Select(card => card.GetComponentInChildren<Text>().text).ToArray();

    /// <summary>
    /// Builds the scene and walks the player into the shopkeeper's trigger.
    /// </summary>
    public static void Meet()
    {
        Scene.Build();
        // The axis stays at 1 after this. In the walking test, 0.5 s covers about 2 units, so 1.7
        // s (85 frames) would reach about 6.8 units if nothing stopped the player; the meeting
        // test asserts a stop short of z = 4.
        Input.SetAxis("Vertical", 1f);
        Engine.Run(1.7f);
    }

    /// <summary>
    /// Meets the shopkeeper and ends the trade at once; the battle is set up and waits for the
    /// player's draw. Returns the player's wizard and the rival's.
    /// </summary>
    public static (Wizard me, Wizard rival) Battle()
    {
        Meet();
        Click("TradingScreen(Clone)/End");
        // Index 0 is taken as the player's deck and index 1 as the rival's.
        var decks = Find("Board(Clone)").GetComponent<VisibleBoard>().deckSprites;
        return (decks[0].owner, decks[1].owner);
    }
}

public class JobTests
{
    [Fact]
    public void WalkingMovesThePlayerAlongTheCameraAndTheCameraFollows()
    {
        Scene.Build();
        Input.SetAxis("Horizontal", 1f);
        Input.SetAxis("Vertical", 1f);
        Engine.Run(0.5f);

        var player = Play.Find("Player");
        var moved = player.transform.position;
        // 0.5 s is 25 frames of 0.02 s. y must stay exactly 0, so the walk may add no vertical
        // motion.
        Assert.True(moved.x > 0f && moved.z > 0f && moved.y == 0f);
        Assert.InRange(moved.magnitude, 1.8f, 2.01f);
        var animator = player.GetComponent<Animator>();
        Assert.Equal(1f, animator.GetFloat("walkH"));
        Assert.Equal(1f, animator.GetFloat("walkV"));
        Assert.Equal(Math.Sqrt(2), animator.GetFloat("walkMag"), 3);
        // The camera starts from x = 0 only if nothing moved it. Past 0.5 it has followed the
        // player sideways.
        Assert.True(Play.Find("Main Camera").transform.position.x > 0.5f);
    }

    [Fact]
    public void MeetingTheActorLocksTheControlsAndOpensTheTrade()
    {
        Play.Meet();

        Assert.True(TouristController.the.locked);
        Assert.NotNull(Play.Find("TradingScreen(Clone)"));
        var stopped = Play.Find("Player").transform.position;
        // The Vertical axis is still 1 here. The player stopped short of z = 4 because the trigger
        // locked the controls.
        Assert.True(stopped.z < 4f);
        Engine.Run(0.5f);
        // A further 0.5 s with the axis still held must move the player by exactly nothing.
        Assert.Equal(stopped, Play.Find("Player").transform.position);
        Assert.Equal(0f, Play.Find("Player").GetComponent<Animator>().GetFloat("walkMag"));
    }

    [Fact]
    public void LeavingTheActorStopsItsBlocksThreeSecondsLater()
    {
        foreach (var (seconds, goesOn) in new[] { (2.9f, true), (3.1f, false) })
        {
            // Each pass rebuilds the scene through Meet. Zeroing the position takes the player
            // back out of the trigger.
            Play.Meet();
            Play.Find("Player").transform.position = Vector3.zero;
            Engine.Run(seconds);
            Play.Click("TradingScreen(Clone)/End");
            // 2.9 s and 3.1 s straddle the three-second limit. After 2.9 s the board still appears
            // on End; after 3.1 s it does not.
            Assert.Equal(goesOn, Play.Find("Board(Clone)") != null);
        }
    }

    [Fact]
    public void TradingMovesCardsBetweenTheDecksAndStartsTheBattle()
    {
        Play.Meet();
        Play.Click("TradingScreen(Clone)/NpcCards/0");
        Play.Click("TradingScreen(Clone)/PlayerCards/0");
        Play.Click("TradingScreen(Clone)/End");

        // The expected deck is the result of taking the rival's first card and giving up the
        // player's own first card.
        Assert.Equal(new[] { "Wall", "Insight", "Imp", "Mopey", "Mopey" }, PlayerStuff.it.playerDeck.cards.Select(card => card.cardName));
        Assert.Null(Play.Find("TradingScreen(Clone)"));
        Assert.NotNull(Play.Find("Board(Clone)"));
    }

    [Fact]
    public void TheBattleSetsUpBothSidesAndWaitsForThePlayersDraw()
    {
        var (me, rival) = Play.Battle();

        Assert.Equal(new[] { "Tourist", "Gremlin" }, Play.Names("PlayerBoard"));
        Assert.Equal(new[] { "Rival", "Wall", "Imp" }, Play.Names("OpponentBoard"));
        Assert.Same(PlayerStuff.it.playerDeck, me.deck);
        Assert.Same(rival.wizardCard.deck, rival.deck);
        // Right after set-up only the player's deck is clickable; neither the rival's deck nor
        // Pass is.
        Assert.True(Play.Clickable("Board(Clone)/PlayerDeck"));
        Assert.False(Play.Clickable("Board(Clone)/OpponentDeck"));
        Assert.False(Play.Clickable("Board(Clone)/Pass"));
    }

    [Fact]
    public void DrawingPutsACardInTheHandAndMovesToActing()
    {
        Play.Battle();
        Play.Click("Board(Clone)/PlayerDeck");

        Assert.Single(Play.Names("PlayerHand"));
        Assert.Contains("Tourist draws a card!", Play.Log);
        Assert.False(Play.Clickable("Board(Clone)/PlayerDeck"));
        Assert.True(Play.Clickable("Board(Clone)/Pass"));
    }

    [Fact]
    public void CastingAnInstantAppliesItsEffectsAndAPermanentGoesToTheField()
    {
        var (me, _) = Play.Battle();
        var cards = me.deck.cards;
        // With the deck cut to Insight alone, the first draw must give Insight. A Wall is put in
        // the graveyard, and it is the card expected in the hand once Insight has been cast.
        me.deck.cards = new List<Card> { cards.First(card => card.cardName == "Insight") };
        me.graveyard.Add(cards.First(card => card.cardName == "Wall"));
        Play.Click("Board(Clone)/PlayerDeck");

        Play.Click("Board(Clone)/PlayerHand/0");
        Assert.Equal(new[] { "Wall" }, Play.Names("PlayerHand"));
        // Splitting on the phrase gives one more piece than it has matches. 2 means the turn's
        // draw plus the one Insight made.
        Assert.Equal(2, Play.Log.Split("Tourist draws a card!").Length - 1);

        Play.Click("Board(Clone)/PlayerHand/0");
        Assert.Empty(Play.Names("PlayerHand"));
        Assert.Equal(new[] { "Tourist", "Gremlin", "Wall" }, Play.Names("PlayerBoard"));
        Assert.Contains("Tourist summons Wall!", Play.Log);
    }

    [Fact]
    public void AbilitiesApplyThroughAMarqueeOrAtOnce()
    {
        var (me, _) = Play.Battle();
        Play.Click("Board(Clone)/PlayerDeck");

        Play.Click("Board(Clone)/PlayerBoard/1");
        Play.Click("Board(Clone)/PlayerBoard/1/Abilities/0");
        // Bite offers targets at opponent slots 1 and 2 but none at slot 0, the rival's wizard.
        Assert.Null(Play.Find("Board(Clone)/OpponentBoard/0/Marquee"));
        Assert.NotNull(Play.Find("Board(Clone)/OpponentBoard/2/Marquee"));
        Play.Click("Board(Clone)/OpponentBoard/1/Marquee");
        // After Bite the Wall's health bar is 16 high. The Gremlin's actions bar drops to 0 after
        // its one use.
        Assert.Equal(16f, Play.Bar("Board(Clone)/OpponentBoard/1/Health"));
        Assert.Equal(0f, Play.Bar("Board(Clone)/PlayerBoard/1/Actions"));
        Assert.Contains("Tourist's Gremlin used Bite on Wall!", Play.Log);
        Assert.Null(Play.Find("Board(Clone)/OpponentBoard/2/Marquee"));

        Play.Click("Board(Clone)/PlayerBoard/0");
        Play.Click("Board(Clone)/PlayerBoard/0/Abilities/0");
        Assert.Contains("Tourist's Tourist used Ponder on Tourist!", Play.Log);
        Assert.Single(Play.Names("PlayerHand"));
        Assert.Single(me.graveyard);
    }

    [Fact]
    public void PassingRunsTheComputersTurnBackToThePlayersDraw()
    {
        var (me, _) = Play.Battle();
        Play.Click("Board(Clone)/PlayerDeck");
        // The first card on the field is taken to be the player's wizard. Zeroing its actions
        // means the turn is spent before Pass is clicked.
        var wizard = (Permanent)me.field.cards[0];
        wizard.actionsLeft = 0;

        Play.Click("Board(Clone)/Pass");
        Assert.Contains("Rival draws a card!", Play.Log);
        Assert.False(Play.Clickable("Board(Clone)/Pass"));
        // The rival's turn runs over time, so 4 s are given for it to summon and hand the turn
        // back.
        Engine.Run(4f);
        Assert.Contains("Rival summons", Play.Log);
        Assert.True(Play.Clickable("Board(Clone)/PlayerDeck"));
        // Coming back to the player's turn restores the wizard's actions to 1.
        Assert.Equal(1, wizard.actionsLeft);
    }

    [Fact]
    public void WinningShowsTheTextAndContinueRunsTheWinBlock()
    {
        var (_, rival) = Play.Battle();
        Play.Click("Board(Clone)/PlayerDeck");
        Play.Click("Board(Clone)/PlayerBoard/0");
        // The Tourist's second ability is aimed at the rival's slot 0. The win is checked once the
        // Imp has left the rival's board.
        Play.Click("Board(Clone)/PlayerBoard/0/Abilities/1");
        Play.Click("Board(Clone)/OpponentBoard/0/Marquee");

        // The board now holds Rival and Wall; the Imp is gone.
        Assert.Equal(new[] { "Rival", "Wall" }, Play.Names("OpponentBoard"));
        Assert.Equal("you win!! hooray", Play.Text("Board(Clone)/WinText"));
        Play.Click("Board(Clone)/Continue");
        Assert.Null(Play.Find("Board(Clone)"));
        Assert.False(TouristController.the.locked);
    }

    [Fact]
    public void TheCameraDrawsThroughTheGameboyMaterialAndTheGrayscaleEffect()
    {
        Scene.Build();
        Engine.Frame();

        // The first entry is the camera's own blit through the Gameboy material. The second takes
        // "pass 1", the texture that blit drew into, through the post-processing layer, with its
        // properties in name order.
        Assert.Equal(new[] { "Main Camera through Custom/Gameboy", "pass 1 through Hidden/Custom/PalettePost _Blend=0.5 _Ramp=Ramp" },
            Play.Find("Main Camera").GetComponent<Camera>().drawn);
    }

    [Fact]
    public void SceneHelpersSpawnTheButtonAndLog()
    {
        // Console output is captured so that what the scene logs during its first frame can be
        // checked.
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Scene.Build();
            Engine.Frame();
        }
        finally
        {
            // The console is restored in finally, so later tests still print normally even if
            // Build or Frame throws.
            Console.SetOut(console);
        }
        Assert.Contains("Big scronch", output.ToString());
        Assert.Equal("OK", Play.Text("UiTest/Button(Clone)/Label"));
    }
}
