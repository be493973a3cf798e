using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Fungus;
using TGCEnums;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;

/// <summary>
/// Builds the one scene in code, as Unity's scene and prefab files would hold it: the objects, their
/// components and serialized fields, the prefabs and the card assets. Roots are built inactive and
/// switched on at the end, so each Awake sees its fields set. There is no art: sprites stay null.
/// </summary>
public static class Scene
{
    /// <summary>
    /// The seed resets Random, so a given seed gives the same Random.Range results on every build.
    /// </summary>
    public static void Build(int seed = 1)
    {
        Engine.Unload();
        Random.InitState(seed);

        // Cards, abilities and effects.
        var bite = Ability("Bite", Target.WithHealth, Nature.Harmful, new Damage { amount = 1, damageType = DamageType.Physical });
        var sulk = Ability("Sulk", Target.WithSpirit, Nature.Harmful, new Damage { amount = 1, damageType = DamageType.Spirit });
        var brace = Ability("Brace", Target.Self, Nature.Helpful, new Boost { amount = 1 });
        var ponder = Ability("Ponder", Target.None, Nature.Helpful, new Draw { amount = 1 }, new Discard { amount = 1 });
        var quake = Ability("Quake", Target.All, Nature.Harmful, new DamageAll { amount = 1, damageType = DamageType.Physical });
        var gremlin = Creature<PermanentCard>("Gremlin", "beast", 2, 1, bite);
        var wall = Creature<PermanentCard>("Wall", "stone", 3, 0, brace);
        wall.canBlock = true;
        var mopey = Creature<PermanentCard>("Mopey", "ghost", 1, 2, sulk);
        mopey.sad = true;
        var imp = Creature<PermanentCard>("Imp", "beast", 1, 1, bite);
        var insight = new InstantCard { name = "Insight", cardName = "Insight", cardTag = "instant", effects = new List<CardEffect> { new Draw { amount = 1 } } };
        var tourist = Creature<WizardCard>("Tourist", "wizard", 5, 3, ponder, quake);
        var rival = Creature<WizardCard>("Rival", "wizard", 4, 2, sulk);
        // PlayerStuff below is handed this same Deck object, not a copy.
        tourist.deck = DeckOf("Tourist deck", gremlin, wall, insight, imp, mopey);
        // A card listed twice is the same asset twice.
        rival.deck = DeckOf("Rival deck", gremlin, mopey, imp, gremlin);
        var shopDeck = DeckOf("Shop deck", mopey, wall);
        var encounter = new Encounter
        {
            name = "Rival battle",
            upper = new EncounterSide { wizard = rival, victoryEffect = ClearWinLose.WinOnClear, startingBoard = new[] { Meta(wall, CardVictoryFlag.Normal), Meta(imp, CardVictoryFlag.WinIfDestroyed) } },
            lower = new EncounterSide { wizard = tourist, isPlayer = true, victoryEffect = ClearWinLose.LoseOnClear, startingBoard = new[] { Meta(gremlin, CardVictoryFlag.Normal) } },
        };

        // Prefabs, under a holder that stays inactive.
        var prefabs = new GameObject("Prefabs");
        // Only the holder is inactive. Each prefab keeps activeSelf true, so its copies come out
        // active and get Awake once they are under an active parent, while the originals here
        // never do.
        prefabs.SetActive(false);

        var abilityButton = Node("AbilityButton", prefabs.transform);
        abilityButton.AddComponent<Button>();
        abilityButton.AddComponent<AbilityButton>();
        Node("Label", abilityButton.transform).AddComponent<Text>();

        var card = Node("Card", prefabs.transform);
        card.AddComponent<Button>();
        var cardSprite = card.AddComponent<CardSprite>();
        // This is a persistent listener, as the inspector would store it, so it is held in the
        // Button's serialized event.
        card.GetComponent<Button>().onClick.AddPersistentListener(cardSprite, "Clicked");
        cardSprite.nameText = Node("Name", card.transform).AddComponent<Text>();
        cardSprite.tagText = Node("Tag", card.transform).AddComponent<Text>();
        cardSprite.portrait = Node("Portrait", card.transform).AddComponent<Image>();
        cardSprite.healthBar = Bar("Health", card.transform);
        cardSprite.spiritBar = Bar("Spirit", card.transform);
        cardSprite.actionBar = Bar("Actions", card.transform);
        cardSprite.targetMarquee = Node("Marquee", card.transform).AddComponent<TargetMarquee>();
        // Starts hidden: Show and Find pass over the marquee and the ability menu until something
        // activates them.
        cardSprite.targetMarquee.gameObject.SetActive(false);
        cardSprite.abilityMenu = Node("Abilities", card.transform).transform;
        cardSprite.abilityMenu.gameObject.SetActive(false);
        // This prefab lies outside the Card tree, so copies of a card keep pointing at the prefab
        // itself rather than at a copy.
        cardSprite.abilityButtonPrefab = abilityButton;

        var board = Node("Board", prefabs.transform);
        var visibleBoard = board.AddComponent<VisibleBoard>();
        visibleBoard.layouts = new[] { "PlayerHand", "OpponentHand", "PlayerBoard", "OpponentBoard" }.Select(name =>
        {
            var layout = Node(name, board.transform).AddComponent<Layout>();
            // This points back inside the Board tree, so a copy of the board gets layouts that
            // point at that copy. spritePrefab lies outside the tree and stays the prefab.
            layout.visibleBoard = visibleBoard;
            layout.spritePrefab = card;
            return layout;
        }).ToArray();
        visibleBoard.deckSprites = new[] { "PlayerDeck", "OpponentDeck" }.Select(name =>
        {
            var deck = Node(name, board.transform);
            var deckSprite = deck.AddComponent<DeckSprite>();
            // This is the deck's own Button, inside the tree, so each copied deck gets its own.
            deckSprite.selectable = deck.AddComponent<Button>();
            deck.GetComponent<Button>().onClick.AddPersistentListener(deckSprite, "Clicked");
            return deckSprite;
        }).ToArray();
        var pass = Node("Pass", board.transform);
        pass.AddComponent<Button>();
        visibleBoard.passButton = pass.AddComponent<PassButton>();
        visibleBoard.log = Node("Log", board.transform).AddComponent<Text>();
        visibleBoard.log.text = "Battle!";
        visibleBoard.winText = Node("WinText", board.transform).AddComponent<Text>();
        visibleBoard.winText.gameObject.SetActive(false);
        visibleBoard.continueButton = Node("Continue", board.transform).AddComponent<Button>();
        visibleBoard.continueButton.gameObject.SetActive(false);

        var tradingCard = Node("TradingCard", prefabs.transform);
        var tradingSprite = tradingCard.AddComponent<TradingSprite>();
        tradingSprite.nameText = Node("Name", tradingCard.transform).AddComponent<Text>();
        tradingSprite.portrait = Node("Portrait", tradingCard.transform).AddComponent<Image>();

        var trading = Node("TradingScreen", prefabs.transform);
        var tradingScreen = trading.AddComponent<TradingScreen>();
        tradingScreen.playerCardsParent = Node("PlayerCards", trading.transform).transform;
        tradingScreen.npcCardsParent = Node("NpcCards", trading.transform).transform;
        tradingScreen.cardPrefab = tradingCard;
        var end = Node("End", trading.transform);
        end.AddComponent<Button>();
        end.AddComponent<TradingEndButton>().screen = tradingScreen;

        var button = Node("Button", prefabs.transform);
        button.AddComponent<Button>();
        Node("Label", button.transform).AddComponent<Text>().text = "OK";

        // The world.
        var roots = new List<GameObject>();
        // Roots start inactive so that the AddComponent calls below send no Awake before fields
        // are set. They are switched on at the end.
        GameObject Root(string name, float x, float y, float z)
        {
            var root = new GameObject(name);
            root.SetActive(false);
            root.transform.localPosition = new Vector3(x, y, z);
            roots.Add(root);
            return root;
        }

        var player = Root("Player", 0f, 0f, 0f);
        player.tag = "Player";
        player.AddComponent<CharacterController>();
        var animator = player.AddComponent<Animator>();
        player.AddComponent<TouristController>().animator = animator;

        var camera = Root("Main Camera", 0f, 4f, -6f);
        // Camera.main returns the first active camera with this tag.
        camera.tag = "MainCamera";
        // Pitches the view down 30 degrees. Forward becomes about (0, -0.5, 0.87), so from (0, 4,
        // -6) the camera looks down toward the origin.
        camera.transform.localRotation = Quaternion.Euler(30f, 0f, 0f);
        camera.AddComponent<Camera>();
        var follow = camera.AddComponent<FollowPlayerCam>();
        follow.target = player.transform;
        follow.lerpSpeed = 5f;
        // Added before the PostProcessLayer. The camera hands the frame through behaviours in the
        // order they were added, so any pass drawn here comes first and the layer works on its
        // output.
        camera.AddComponent<Gameboy>().gameboyMaterial = new Material(Shader.Find("Custom/Gameboy"));
        var grayscale = ScriptableObject.CreateInstance<Grayscale>();
        // There is no art, so the ramp is an empty texture that has only a name, which is what
        // printed output shows.
        grayscale.ramp.value = new Texture { name = "Ramp" };
        camera.AddComponent<PostProcessLayer>().effects.Add(grayscale);

        var stuff = Root("PlayerStuff", 0f, 0f, 0f);
        // playerDeckList is set by reflection, private or not, as loading the scene would set it.
        Set(stuff.AddComponent<PlayerStuff>(), "playerDeckList", tourist.deck);

        var shopkeeper = Root("Shopkeeper", 0f, 0f, 5f);
        var trigger = shopkeeper.AddComponent<BoxCollider>();
        trigger.isTrigger = true;
        // With center zero, this box spans -1..1 in x and y and 4..6 in z around the shopkeeper at
        // z 5.
        trigger.size = new Vector3(2f, 2f, 2f);
        shopkeeper.AddComponent<Flowchart>();
        var actor = shopkeeper.AddComponent<Actor>();
        shopkeeper.AddComponent<ActorTrigger>().actor = actor;
        // Activate runs in this order: lock the controller, trade, then battle. The strings given
        // for winBlock and loseBlock are the blockName values of the two blocks below.
        Block(shopkeeper, "Activate",
            Command<LockController>(shopkeeper, ("locked", true)),
            Command<TradingTime>(shopkeeper, ("npcDeck", shopDeck), ("prefab", trading)),
            Command<CardsTime>(shopkeeper, ("encounter", encounter), ("prefab", board), ("winBlock", "Win"), ("loseBlock", "Lose")));
        // Both outcomes only unlock the controller again.
        Block(shopkeeper, "Win", Command<LockController>(shopkeeper, ("locked", false)));
        Block(shopkeeper, "Lose", Command<LockController>(shopkeeper, ("locked", false)));

        Root("UiTest", 0f, 0f, 0f).AddComponent<UiTest>().button = button;
        Root("Basura", 0f, 0f, 0f).AddComponent<Basura>();

        // Roots are switched on in creation order, so Awake runs root by root from Player to
        // Basura. The Prefabs holder is not in this list and stays inactive.
        foreach (var root in roots)
            root.SetActive(true);
    }

    static GameObject Node(string name, Transform parent)
    {
        // The parent is set before any other component is added. Until then the new object is an
        // active root, and AddComponent would send Awake at once. The world origin is kept, so
        // under an unmoved parent the local position is zero.
        var node = new GameObject(name, typeof(RectTransform));
        node.transform.SetParent(parent);
        return node;
    }

    static Image Bar(string name, Transform parent)
    {
        var bar = Node(name, parent).AddComponent<Image>();
        // Width 10 and height 0, which show prints as size (10.00, 0.00).
        bar.rectTransform.sizeDelta = new Vector2(10f, 0f);
        return bar;
    }

    /// <summary>
    /// Sets a serialized field, private ones too, as Unity's loader does.
    /// </summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>
    /// Fields are set right after AddComponent. The holder is still inactive then, so no Awake sees
    /// them unset.
    /// </summary>
    static T Command<T>(GameObject holder, params (string field, object value)[] fields) where T : Command
    {
        var command = holder.AddComponent<T>();
        foreach (var (field, value) in fields)
            Set(command, field, value);
        return command;
    }

    static void Block(GameObject holder, string name, params Command[] commands)
    {
        var block = holder.AddComponent<Block>();
        block.blockName = name;
        block.commandList = commands.ToList();
    }

    static CardAbility Ability(string name, Target target, Nature nature, params CardEffect[] effects) =>
        new CardAbility { name = name, abilityName = name, target = target, nature = nature, effects = effects };

    /// <summary>
    /// The asset name and cardName are always the same string.
    /// </summary>
    static T Creature<T>(string name, string tag, int health, int spirit, params CardAbility[] abilities) where T : PermanentCard, new() =>
        new T { name = name, cardName = name, cardTag = tag, health = health, spirit = spirit, abilities = abilities };

    static Deck DeckOf(string name, params Card[] cards) => new Deck { name = name, cards = cards.ToList() };

    static MetaPermanent Meta(PermanentCard card, CardVictoryFlag flag) => new MetaPermanent { card = card, flag = flag };
}
