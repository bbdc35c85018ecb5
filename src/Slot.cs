/*
 * One card view used both as a fixed party slot and as an entry in the character list, where id is
 * the card's index in the inventory and a click puts that card in the position being edited.
 */
using UnityEngine;
using UnityEngine.UI;

public class Slot : MonoBehaviour
{
    public int id;
    public Image cardImage;
    public Text cardName;
    public Text cardGrade;

    public void SetSlot(ObjData card)    // 현재 파티원들을 출력
    {
        cardImage.sprite = card.cha_profil;
        cardName.text = card.cha_name;
        cardGrade.text = card.cha_grade.ToString();
    }

    public void SetSlot(ObjData card, int id)    // 캐릭터 목록을 출력
    {
        this.id = id;
        cardImage.sprite = card.cha_profil;
        cardName.text = card.cha_name;
        cardGrade.text = card.cha_grade.ToString();
    }

    public void SelectParty()   // 파티원 조작
    {
        if (GameManager.instance.state == GameManager.GameState.CARD)
        {
            // 파티원끼리 스위칭
            for (int i = 0; i < Inventory.instance.GetData().Count; i++)
            {
                // Clears whichever card holds the chosen position first, so at most one card keeps
                // it; for example, with partyIndex TWO the old TWO card becomes EMPTY before the
                // card at id takes TWO.
                if (Inventory.instance.GetData()[i].cha_state == GameManager.instance.partyIndex)
                    Inventory.instance.GetData()[i].cha_state = CardState.EMPTY;
            }

            ObjData card = Inventory.instance.GetData()[id];
            card.cha_state = GameManager.instance.partyIndex;

            Inventory.instance.ChangeData(card, id);

            GameManager.instance.state = GameManager.GameState.PARTY;
            FindObjectOfType<PartyManager>().ChangeCanvas(0);
        }
    }
}
