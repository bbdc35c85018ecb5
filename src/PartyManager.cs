/*
 * Runs the party screen with two canvases: the party view shows each card whose state is ONE to
 * FOUR in the matching slot, and the character view lists every held card as a selectable slot.
 * SetIndex records which party position is being edited in GameManager.partyIndex, and
 * Slot.SelectParty reads it after ChangeCanvas(1) has built the list. Both views read the card
 * list from Inventory.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PartyManager : MonoBehaviour
{
    public Canvas partyCanvas;
    public Canvas characterCanvas;
    public Sprite holdImage;
    public Slot[] slots;
    public GameObject slotPrefab;
    public CardPanel cardPanel;

    Inventory inven;

    void OnEnable()
    {
        inven = Inventory.instance;
        DisplayParty();
    }

    /// <summary>
    /// Maps 1 to 4 onto ONE to FOUR; any other value leaves partyIndex unchanged.
    /// </summary>
    public void SetIndex(int index)
    {
        switch (index)
        {
            case 1:
                GameManager.instance.partyIndex = CardState.ONE;
                break;
            case 2:
                GameManager.instance.partyIndex = CardState.TWO;
                break;
            case 3:
                GameManager.instance.partyIndex = CardState.THREE;
                break;
            case 4:
                GameManager.instance.partyIndex = CardState.FOUR;
                break;
        }
    }

    public void BackScene()
    {
        GameManager.instance.state = GameManager.GameState.LOBBY;
        SceneManager.LoadScene("Lobby");
    }

    public void ChangeCanvas(int index)
    {
        switch (index)
        {
            case 0:
                partyCanvas.gameObject.SetActive(true);
                characterCanvas.gameObject.SetActive(false);
                GameManager.instance.state = GameManager.GameState.PARTY;
                DisplayParty();
                break;
            case 1:
                partyCanvas.gameObject.SetActive(false);
                characterCanvas.gameObject.SetActive(true);
                GameManager.instance.state = GameManager.GameState.CARD;
                // The list: one slot for each held card, its id the card's index.
                cardPanel.DeleteChilds();
                // GetData is rechecked on each pass; a null or empty list builds no slots, after
                // DeleteChilds has already cleared the old ones.
                for (int i = 0; inven.GetData() != null && i < inven.GetData().Count; i++)
                    Instantiate(slotPrefab, cardPanel.transform).GetComponent<Slot>().SetSlot(inven.GetData()[i], i);
                break;
        }
    }

    void DisplayParty()
    {
        if (Inventory.instance.GetData() == null) return;

        for(int i=0; i<Inventory.instance.GetData().Count; i++)
        {
            ObjData card = Inventory.instance.GetData()[i];

            // Cards are checked in list order, so if two share a state the later one is shown;
            // EMPTY cards fill no slot.
            if (card.cha_state == CardState.ONE)
                slots[0].SetSlot(card);
            if (card.cha_state == CardState.TWO)
                slots[1].SetSlot(card);
            if (card.cha_state == CardState.THREE)
                slots[2].SetSlot(card);
            if (card.cha_state == CardState.FOUR)
                slots[3].SetSlot(card);
        }
    }
}
