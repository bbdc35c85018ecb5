/*
 * Builds each scene of the example in code and registers each builder with Engine under its name,
 * in the order of names, so a scene's place there is its build index. Engine runs a builder while
 * loading and holds off Wake until it returns, so every field is wired before any Awake, OnEnable
 * or Start. Only Title makes the GameManager and Inventory singletons, which outlive later loads,
 * and templates meant for copying sit under an inactive Prefabs root.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The build's scenes, in order, made in code. Sprites are blank placeholders.</summary>
public static class Scenes
{
    public static readonly string[] names = { "Title", "Lobby", "Store", "Gacha", "Party" };

    public static void Register()
    {
        // This array must stay in step with names, because entry i of each is paired; a name
        // without a builder throws IndexOutOfRangeException here.
        Action[] builds = { Title, Lobby, Store, Gacha, Party };
        for (int i = 0; i < names.Length; i++)
            Engine.AddScene(names[i], builds[i]);
    }

    static void Title()
    {
        // Reloading Title makes a second GameManager object, and Singleton's Awake destroys it
        // because instance is already set.
        GameObject managers = new GameObject("GameManager");
        managers.AddComponent<GameManager>();
        managers.AddComponent<Inventory>();

        BackgroundMove background = Make<BackgroundMove>("Background");
        background.gameObject.AddComponent<Rigidbody2D>();
        background.moveObj = background.gameObject;
        background.startPos = new GameObject("StartPos").transform;
        background.startPos.position = new Vector3(-5f, 0f, 0f);

        Text prompt = Make<Text>("PressText");
        prompt.text = "Press any key";
        prompt.gameObject.AddComponent<Outline>();
        prompt.gameObject.AddComponent<TextEffect>().effectText = TextEffect.EffectType.BLINK;

        TitleManager title = Make<TitleManager>("TitleManager");
        title.targetText = prompt.gameObject;
        title.startBtn = Make<Button>("bStart");
        title.endBtn = Make<Button>("bClose");
        title.startBtn.gameObject.SetActive(false);
        title.endBtn.gameObject.SetActive(false);
    }

    static void Lobby()
    {
        Make<Text>("LobbyText").text = "Lobby";
    }

    static void Store()
    {
        StoreManager store = Make<StoreManager>("StoreManager");
        foreach (string name in new[] { "OneBtn", "FiveBtn", "BackBtn" })
            Make<Button>(name).onClick.AddListener(store.ChangeScene);
    }

    static void Gacha()
    {
        GachaManager gacha = Make<GachaManager>("GachaManager");
        string[] characters = { "Knight", "Archer", "Mage" };
        // The weights total 100, and the draw test checks them against 3000 draws, expecting about
        // 2100, 600 and 300.
        int[] weights = { 70, 20, 10 };
        for (int i = 0; i < characters.Length; i++)
        {
            // CreateInstance is used because the stub's ScriptableObject constructor throws.
            ObjData card = ScriptableObject.CreateInstance<ObjData>();
            card.cha_name = characters[i];
            // Grades count down: Knight gets 3, Archer 2 and Mage 1.
            card.cha_grade = (CardGrade)(3 - i);
            card.cha_level = 1;
            card.cha_health = 100 + 20 * i;
            card.cha_profil = new Sprite { name = characters[i] };
            card.weight = weights[i];
            gacha.deck.Add(card);
        }

        GameObject prefabs = new GameObject("Prefabs");
        // The inactive root keeps the template's behaviours from waking, since Engine wakes only
        // objects that are active in the hierarchy; it also keeps the template off Program's
        // screen listing.
        prefabs.SetActive(false);
        CardUI cardUI = Make<CardUI>("Card", prefabs.transform);
        cardUI.gameObject.AddComponent<Animator>();
        cardUI.cardImage = Face(cardUI.gameObject, out cardUI.cardName, out cardUI.cardGrade);
        gacha.cardprefab = cardUI.gameObject;

        gacha.cardSpawnPanel = new GameObject("CardSpawnPanel");
        new GameObject("Cards").transform.SetParent(gacha.cardSpawnPanel.transform);
        gacha.enterBtn = Make<Button>("enterBtn");
        gacha.moreBtn = Make<Button>("moreBtn");
    }

    static void Party()
    {
        PartyManager party = Make<PartyManager>("PartyManager");
        party.partyCanvas = Make<Canvas>("PartyCanvas");
        party.characterCanvas = Make<Canvas>("CharacterCanvas");
        party.slots = new Slot[4];
        for (int k = 1; k <= 4; k++)
        {
            // Each pass needs its own copy, because the lambdas below would otherwise all capture
            // the single loop variable k, which is 5 by the time any slot is clicked.
            int index = k;
            Slot slot = Make<Slot>("Slot" + k, party.partyCanvas.transform);
            slot.cardImage = Face(slot.gameObject, out slot.cardName, out slot.cardGrade);
            Button button = slot.gameObject.AddComponent<Button>();
            // Listeners run in the order they were added, so the index is set before the canvas
            // changes.
            button.onClick.AddListener(() => party.SetIndex(index));
            button.onClick.AddListener(() => party.ChangeCanvas(1));
            party.slots[k - 1] = slot;
        }
        Make<Button>("BackBtn", party.partyCanvas.transform).onClick.AddListener(party.BackScene);
        Make<Button>("PartyBtn", party.characterCanvas.transform).onClick.AddListener(() => party.ChangeCanvas(0));
        party.cardPanel = Make<CardPanel>("CardPanel", party.characterCanvas.transform);
        // Hidden while building, so CardPanel wakes only when the character canvas is first shown.
        party.characterCanvas.gameObject.SetActive(false);

        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        Slot listed = Make<Slot>("CardSlot", prefabs.transform);
        listed.cardImage = Face(listed.gameObject, out listed.cardName, out listed.cardGrade);
        // This listener is bound to the template's Slot; Instantiate rebinds any listener whose
        // target lies in the copied tree, so each clone's button calls its own Slot.
        listed.gameObject.AddComponent<Button>().onClick.AddListener(listed.SelectParty);
        party.slotPrefab = listed.gameObject;
    }

    /// <summary>A new object under parent holding a T.</summary>
    static T Make<T>(string name, Transform parent = null) where T : Component, new()
    {
        GameObject made = new GameObject(name);
        made.transform.SetParent(parent);
        return made.AddComponent<T>();
    }

    /// <summary>A card's face: an Image on the object, and its name and grade Texts under it.</summary>
    static Image Face(GameObject card, out Text cardName, out Text cardGrade)
    {
        cardName = Make<Text>("Name", card.transform);
        cardGrade = Make<Text>("Grade", card.transform);
        // The Image sits on the card object itself, and the two Texts are its children, named Name
        // and Grade.
        return card.AddComponent<Image>();
    }
}
