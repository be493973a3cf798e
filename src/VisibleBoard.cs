/*
 * Sets up a battle from an Encounter and runs its turn loop against the UI. DefaultInit builds
 * both wizards, their hand and field zones, the layouts and deck buttons, the victory hooks and
 * the starting permanents, then starts the board's phases. SyncPhase answers each phase by setting
 * a selection scope, broadcast through scopeChange to layouts, deck buttons and the pass button.
 * It also chains Start into Draw and End into Start. Drawing ends through DrawDone and acting
 * through a pass, while TargetingMode and TargetingDone carry a chosen ability from its button to
 * its target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VisibleBoard : MonoBehaviour
{

    public delegate void VisibleBoardAction();
    public delegate void ScopeAction(SelectionScope scope, Wizard wiz);

    protected Board board;

    public Layout[] layouts;
    public DeckSprite[] deckSprites;

    public Encounter encounter;

    public PassButton passButton;
    /// <summary>
    /// user and abilityind hold the ability picked in TargetingMode until TargetingDone applies it;
    /// Layout reads them to decide which marquees to show.
    /// </summary>
    public Permanent user;
    public int abilityind;
    public Permanent target;

    public VisibleBoardAction win;
    public VisibleBoardAction lose;

	public Text winText;
	public Button continueButton;


    public ScopeAction scopeChange;

    protected SelectionScope scope = SelectionScope.Selecting;


    public Text log;


    /// <summary>
    /// Seconds the AI waits after each of its actions.
    /// </summary>
    public float bumbling = 0.8f;

    protected ShittyAI shittyAI = new ShittyAI();

    // Start is called before the first frame update
    void Start()
    {
        board = new Board();
        passButton.passClicked+=this.PassButton;
        scopeChange+=passButton.ScopeChange;
        DefaultInit();

    }

    void SetScope(SelectionScope scope, Wizard wiz)
    {
        this.scope = scope;
        scopeChange(scope, wiz);
    }

    public void PassButton()
    {
        board.DoPhase(Phase.End);
    }

    public void TargetingMode(AbilityButton button)
    {
        user = button.perm;
        abilityind = button.abilityIndex;
        // The acting wizard is taken as the one at the board's turn counter.
        SetScope(SelectionScope.Targeting, board.wizards[board.turnCounter]);  
    }

    public void TargetingDone(CardInPlay target)
    {
        Debug.Log("use ability"+user+"->"+target);
        // The ability is looked up again by index on the user's card, so the index must still fit
        // its abilities array.
        user.owner.UseAbility(user,user.original.abilities[abilityind], target);
        SetScope(SelectionScope.Selecting, board.wizards[board.turnCounter]);
    }

    void DrawDone()
    {
        board.DoPhase(Phase.Act);
    }

    void SyncPhase(Wizard wiz, Phase p)
    {
        // Draw, Act, Start and End each set a scope. Start and End advance at once to Draw and
        // Start, while Draw and Act wait for DrawDone or a pass.
        if(p==Phase.Draw)
        {
            SetScope(SelectionScope.Drawing,wiz);
            
            // A player draws by pressing the deck button instead, which also reaches DrawDone.
            if(wiz.control == ControlType.Computer)
            {
                shittyAI.DrawPhase();
            }
        }
        else if(p==Phase.Act)
        {
            SetScope(SelectionScope.Selecting,wiz);
            if(wiz.control==ControlType.Computer)
            {
                StartCoroutine(BumbleAbout());
            }
        }
        else if(p==Phase.Start)
        {
            SetScope(SelectionScope.Nothing,wiz);
            board.DoPhase(Phase.Draw);
        }
        else if(p==Phase.End)
        {
            SetScope(SelectionScope.Nothing,wiz);
            board.DoPhase(Phase.Start);
        }
    }

    void DefaultInit()
    {
        // The lower side is the player-controlled wizard. It uses the saved player deck when
        // marked isPlayer, and its wizard card's deck otherwise.
        var playerWizard = new Wizard(ControlType.Player, encounter.lower.wizard);
        if(encounter.lower.isPlayer)
        {
            playerWizard.deck = PlayerStuff.it.playerDeck;
        }
        else
        {
            playerWizard.deck = encounter.lower.wizard.deck;
        }

        var opponentWizard = new Wizard(ControlType.Computer, encounter.upper.wizard);
        // Without a wizard card the opponent gets no deck, and the AI's DrawPhase then skips
        // drawing.
        if(opponentWizard.wizardCard != null)
            opponentWizard.deck = encounter.upper.wizard.deck;

        playerWizard.drawed+=DrawMessage;
        opponentWizard.drawed+=DrawMessage;
        playerWizard.summoned+=SummonMessage;
        opponentWizard.summoned+=SummonMessage;
        playerWizard.usedAbility+=AbilityMessage;
        opponentWizard.usedAbility+=AbilityMessage;


        // Each wizard needs its opponent for effects such as DamageAll and for the AI's harmful
        // targeting.
        playerWizard.opponent = opponentWizard;
        opponentWizard.opponent = playerWizard;

        shittyAI.drawed+=DrawDone;
        shittyAI.pass+=this.PassButton;

        shittyAI.wizard = opponentWizard;

        board.wizards = new Wizard[]{playerWizard, opponentWizard};

        var playerHand = new Zone(playerWizard, Boardness.Handlike,board);
        var opponentHand = new Zone(opponentWizard, Boardness.Handlike,board);
        var playerField = new Zone(playerWizard, Boardness.Boardlike,board);
        var opponentField = new Zone(opponentWizard, Boardness.Boardlike,board);

        playerWizard.hand = playerHand;
        playerWizard.field = playerField;
        opponentWizard.hand = opponentHand;
        opponentWizard.field = opponentField;

        board.zones["playerHand"] = playerHand;
        board.zones["opponentHand"] = opponentHand;
        board.zones["playerBoard"] = playerField;
        board.zones["opponentBoard"] = opponentField;
        

        // Layouts are linked before any card is added, since Zone.AddCard raises createdEvent,
        // which needs a listener.
        layouts[0].Link(playerHand, this);
        layouts[1].Link(opponentHand, this);
        layouts[2].Link(playerField, this);
        layouts[3].Link(opponentField, this);

        deckSprites[0].Link(playerWizard, this);
        deckSprites[0].drawed+=DrawDone;
        deckSprites[1].Link(opponentWizard, this);
        deckSprites[1].drawed+=DrawDone;

        // Summon adds each wizard's own permanent to its field, and returns null when the side has
        // no wizard card.
        var playerWizardPermanent = playerWizard.Summon();
        var opponentWizardPermanent = opponentWizard.Summon();

        // On the player's side, LoseOnClear also loses when the player's wizard is destroyed; on
        // the opponent's side, WinOnClear also wins when its wizard is destroyed.
        if(encounter.lower.victoryEffect == ClearWinLose.LoseOnClear)
        {
            playerWizard.field.empty+=Defeat;
            if(playerWizardPermanent!=null)
                playerWizardPermanent.destroyed+=Defeat;
        }
        else if (encounter.lower.victoryEffect == ClearWinLose.WinOnClear)
        {
            playerWizard.field.empty+=Victory;
        }
        
        if(encounter.upper.victoryEffect == ClearWinLose.LoseOnClear)
        {
            opponentWizard.field.empty+=Defeat;
        }
        else if (encounter.upper.victoryEffect == ClearWinLose.WinOnClear)
        {
            opponentWizard.field.empty+=Victory;
            if(opponentWizardPermanent!=null)
                opponentWizardPermanent.destroyed+=Victory;
        }

        // Only the opponent's starting permanents carry victory flags; the player's are added
        // without hooks.
        foreach(var metaPerm in encounter.upper.startingBoard)
        {
            var perm = new Permanent(metaPerm.card, opponentWizard);
            board.zones["opponentBoard"].AddCard(perm);
            if(metaPerm.flag == CardVictoryFlag.LoseIfDestroyed)
            {
                perm.destroyed+=Defeat;
            }
            else if (metaPerm.flag == CardVictoryFlag.WinIfDestroyed)
            {
                perm.destroyed+=Victory;
            }
        }

        foreach(var metaPerm in encounter.lower.startingBoard)
        {
            board.zones["playerBoard"].AddCard(new Permanent(metaPerm.card, playerWizard));
        }

        // Subscribed after setup so the first Start phase finds everything in place. The zones
        // subscribed earlier, in their constructors, so their handlers run first.
        board.PhaseChange += SyncPhase;

        board.DoPhase(Phase.Start);
    }

    void DrawMessage(Wizard w, CardInPlay c)
    {
        log.text += string.Format("\n {0} draws a card! *",w.wizardCard.cardName);
    }

    void SummonMessage(Wizard w, CardInPlay c)
    {
        log.text += string.Format("\n {0} summons {1}! *",w.wizardCard.cardName,c.original.cardName);
    }

    IEnumerator BumbleAbout()
    {
        // Each MoveNext runs the AI up to its next action and the wait follows each one; the AI's
        // final pass happens inside the last MoveNext.
        var actions = shittyAI.DoActions().GetEnumerator();
        while(actions.MoveNext())
        {
            yield return new WaitForSeconds(bumbling);
        }
    }

    void AbilityMessage(Wizard w, Permanent user, Permanent target, CardAbility ability)
    {
        // Without a wizard card, the owner's name is left out of the line.
        if(w.wizardCard != null){
            // Arguments are passed as user, target, ability, so the ability's index comes after
            // the target's.
            log.text += string.Format("\n {0}'s {1} used {3} on {2}! *",w.wizardCard.cardName,user.original.cardName,target.original.cardName,ability.abilityName);
        }
        else{
            log.text += string.Format("\n {0} used {2} on {1}! *",user.original.cardName,target.original.cardName,ability.abilityName);
        }
    }

    /// <summary>
    /// The continue listener is removed before it is added, so firing more than once still ends
    /// only once.
    /// </summary>
    void Victory(CardInPlay card)
    {
        Debug.Log("player wins!? wow");
        continueButton.onClick.RemoveListener(EndWithVictory);
        continueButton.onClick.AddListener(EndWithVictory);
        winText.text = "you win!! hooray";
        winText.gameObject.SetActive(true);
        continueButton.gameObject.SetActive(true);
    }

    void EndWithVictory()
    {
        if(win!=null)
            win.Invoke();
    }

    void EndWithDefeat()
    {
        if(lose!=null)
            lose.Invoke();
    }

    void Defeat(CardInPlay card)
    {
        Debug.Log("wow shut the fuck");
        continueButton.onClick.RemoveListener(EndWithDefeat);
        continueButton.onClick.AddListener(EndWithDefeat);
        winText.text = "you lost!! dang";
        winText.gameObject.SetActive(true);
        continueButton.gameObject.SetActive(true);
    }
}
