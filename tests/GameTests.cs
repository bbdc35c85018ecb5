/*
 * Each test starts from a fresh copy of the static engine state: Reset clears objects, scenes and
 * input, the singleton instances are cleared by hand, the example's scenes are registered, and
 * Title is loaded and run for one frame. Load and Click each end with a frame, so a scene load
 * that a script requests is built before the next assertion. Find takes the n-th object with that
 * name in creation order, inactive ones included, and throws when there are fewer than n.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static CardState;
using static GameManager.GameState;

// The engine stand-in's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the scripts through frames, in the game's scenes, from a new engine on Title.</summary>
public class GameTests
{
    public GameTests()
    {
        Engine.Reset();
        // The static instances outlive Reset; if they were left set, the new Title's managers
        // would see an old instance and destroy themselves.
        GameManager.instance = null;
        Inventory.instance = null;
        Scenes.Register();
        Load("Title");
    }

    static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    static GameObject Find(string name, int n = 1) => Engine.objects.Where(o => o.name == name).ElementAt(n - 1);

    static void Click(string name, int n = 1)
    {
        Engine.Click(Find(name, n));
        Engine.Frame();
    }

    static void AssertAt(string scene, GameManager.GameState state)
    {
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        Assert.Equal(state, GameManager.instance.state);
        // One GameManager, kept across loads.
        Assert.Same(GameManager.instance.gameObject, Engine.objects.Single(o => o.name == "GameManager"));
    }

    static ObjData Card(string name, CardState state)
    {
        // Only the name and state are set; CreateInstance skips field initializers, so every other
        // field keeps its type default.
        ObjData card = ScriptableObject.CreateInstance<ObjData>();
        card.cha_name = name;
        card.cha_state = state;
        return card;
    }

    static string Shown(string name) => Find(name).GetComponent<Slot>().cardName.text;

    [Fact]
    public void TitleKeyShowsTheButtonsOnceAndTheyStartOrQuit()
    {
        Assert.False(Find("bStart").activeSelf);
        Input.anyKeyDown = true;
        Engine.Frame();
        Assert.False(Find("PressText").activeSelf);
        Assert.True(Find("bStart").activeSelf && Find("bClose").activeSelf);
        // The button is hidden by hand before a second key press, so the assertion below shows
        // that the press does not bring it back.
        Find("bClose").SetActive(false);
        Input.anyKeyDown = true;
        Engine.Frame();
        Assert.False(Find("bClose").activeSelf);

        Click("bClose");
        Assert.True(Application.quitAsked);
        // The state is set to CARD first, so a LOBBY state afterwards can only come from the start
        // button.
        GameManager.instance.state = CARD;
        Click("bStart");
        AssertAt("Lobby", LOBBY);
    }

    [Fact]
    public void TitlePromptBlinksAndStopsWhenHidden()
    {
        Time.deltaTime = 0.25f;
        GameObject prompt = Find("PressText");
        prompt.SetActive(false);
        // Shown again, it blinks from time 0, and only the new blink runs.
        prompt.SetActive(true);
        var alphas = new List<float>();
        // The alpha is read before each frame, so the first value is the one set when the prompt
        // is shown; at 0.25 a frame it drops by 0.25 a frame down to 0.5 and then rises back.
        for (int i = 0; i < 5; i++, Engine.Frame())
            alphas.Add(prompt.GetComponent<Text>().color.a);
        Assert.Equal(new[] { 1f, 0.75f, 0.5f, 0.75f, 1f }, alphas);
        Assert.Equal(prompt.GetComponent<Text>().color.a, prompt.GetComponent<Outline>().effectColor.a);
    }

    [Fact]
    public void BackgroundStartsAtStartPosAndDrifts()
    {
        Time.deltaTime = 0.5f;
        // Reloading Title keeps the first GameManager, and AssertAt confirms it is still the only
        // one.
        Load("Title");
        AssertAt("Title", LOBBY);
        Vector3 position = Find("Background").transform.position;
        Assert.Equal((-4.5f, 0.1f), (position.x, position.y));
        Engine.Frame();
        position = Find("Background").transform.position;
        Assert.Equal((-4f, 0.2f), (position.x, position.y));
    }

    [Fact]
    public void StoreButtonsLoadTheirScenes()
    {
        // The BackBtn row expects 5 because the kept GameManager still holds the number set in the
        // FiveBtn row.
        foreach ((string button, int number, string scene, GameManager.GameState state) in new[]
            { ("OneBtn", 1, "Gacha", GACHA), ("FiveBtn", 5, "Gacha", GACHA), ("BackBtn", 5, "Lobby", LOBBY) })
        {
            Load("Store");
            GameManager.instance.state = CARD;
            Click(button);
            AssertAt(scene, state);
            Assert.Equal(number, GameManager.instance.gachaNumber);
        }
    }

    [Fact]
    public void GachaShowsCopiesOfDrawnCardsAndEachVisitAddsThem()
    {
        GameManager.instance.gachaNumber = 5;
        Load("Gacha");
        List<ObjData> deck = Find("GachaManager").GetComponent<GachaManager>().deck;
        List<ObjData> held = Inventory.instance.GetData();
        Assert.Equal(5, held.Count);
        Assert.Equal(5, Find("Cards").transform.childCount);
        // Intersect compares references, so an empty result means the inventory holds copies
        // rather than the deck's own assets.
        Assert.Empty(held.Intersect(deck));
        for (int i = 0; i < 5; i++)
        {
            CardUI shown = Find("Cards").transform.GetChild(i).GetComponent<CardUI>();
            Assert.Equal((held[i].cha_name, held[i].cha_grade.ToString()), (shown.cardName.text, shown.cardGrade.text));
        }

        Click("moreBtn");
        Assert.Equal(10, Inventory.instance.GetData().Count);
        // A second draw adds five more cards to the inventory, while the spawn area still holds
        // only five.
        Assert.Equal(5, Find("Cards").transform.childCount);
        Click("enterBtn");
        AssertAt("Store", STORE);
    }

    [Fact]
    public void RandomCardFollowsTheWeightsAndNeedsADeck()
    {
        Load("Gacha");
        GachaManager gacha = Find("GachaManager").GetComponent<GachaManager>();
        // The expected counts are 2100, 600 and 300 for weights of 70, 20 and 10 over 3000 draws;
        // the ranges allow for chance.
        var drawn = Enumerable.Range(0, 3000).Select(i => gacha.RandomCard().cha_name).GroupBy(name => name).ToDictionary(g => g.Key, g => g.Count());
        Assert.InRange(drawn["Knight"], 1950, 2250);
        Assert.InRange(drawn["Archer"], 500, 700);
        Assert.InRange(drawn["Mage"], 200, 370);
        gacha.deck.Clear();
        Assert.Null(gacha.RandomCard());
    }

    [Fact]
    public void PointerDownFlipsOnlyThatCard()
    {
        GameManager.instance.gachaNumber = 2;
        Load("Gacha");
        // Engine.Click passes pointer-down only to the handlers on the second clone, so only that
        // card's Animator gets a trigger.
        Click("Card(Clone)", 2);
        Assert.Empty(Find("Card(Clone)").GetComponent<Animator>().triggers);
        Assert.Equal(new[] { "Flip" }, Find("Card(Clone)", 2).GetComponent<Animator>().triggers);
    }

    [Fact]
    public void PartyShowsTheSlotsCardsPicksAnIndexAndGoesBack()
    {
        Load("Party");
        // The first load runs Party with no cards held. After three cards are added, the second
        // load shows C (ONE) in Slot1 and A (FOUR) in Slot4, while B (EMPTY) leaves Slot2 blank.
        Inventory.instance.SetData(new List<ObjData> { Card("A", FOUR), Card("B", EMPTY), Card("C", ONE) });
        Load("Party");
        Assert.Equal(("C", null, "A"), (Shown("Slot1"), Shown("Slot2"), Shown("Slot4")));

        PartyManager party = Find("PartyManager").GetComponent<PartyManager>();
        for (int k = 1; k <= 4; k++)
        {
            party.SetIndex(k);
            Assert.Equal((CardState)k, GameManager.instance.partyIndex);
        }
        party.SetIndex(0);
        Assert.Equal(FOUR, GameManager.instance.partyIndex);
        Click("BackBtn");
        AssertAt("Lobby", LOBBY);
    }

    [Fact]
    public void CharacterListMovesThePickedCardIntoTheChosenSlot()
    {
        Inventory.instance.SetData(new List<ObjData> { Card("A", EMPTY), Card("B", ONE), Card("C", EMPTY) });
        Load("Party");
        // The click runs both listeners, which choose slot 2 and show the list of all three held
        // cards; asking for that list again must not add a second set.
        Click("Slot2");
        Assert.Equal(3, Find("CardPanel").transform.childCount);
        Find("PartyManager").GetComponent<PartyManager>().ChangeCanvas(1);
        Engine.Frame();
        Assert.Equal(3, Find("CardPanel").transform.childCount);

        // The second listed card is B, which moves from slot ONE to the chosen slot TWO, and the
        // view returns to the party canvas.
        Click("CardSlot(Clone)", 2);
        var states = new[] { EMPTY, TWO, EMPTY };
        Assert.Equal(states, Inventory.instance.GetData().Select(card => card.cha_state));
        Assert.True(Find("PartyCanvas").activeSelf);
        Assert.Equal("B", Shown("Slot2"));
        GameManager.instance.partyIndex = THREE;
        Click("CardSlot(Clone)", 1);
        Assert.Equal(states, Inventory.instance.GetData().Select(card => card.cha_state));
    }
}
