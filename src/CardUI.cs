/*
 * Card prefab for gacha results: CardUISet fills the image, name and grade text from a card, and
 * pressing the card fires the Animator's Flip trigger.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CardUI : MonoBehaviour, IPointerDownHandler      // 가챠 UI의 카드프리팹에 적용할 스크립트
{
    public Image cardImage;
    public Text cardName;
    public Text cardGrade;

    Animator animator;

    void Start()
    {
        animator = GetComponent<Animator>();
    }

    public void CardUISet(ObjData card)    // 결과화면 보여줄 카드 UI 설정
    {
        cardImage.sprite = card.cha_profil;
        cardName.text = card.cha_name;
        // The grade shows as the enum name, for example S or C.
        cardGrade.text = card.cha_grade.ToString();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        animator.SetTrigger("Flip");
    }
}
