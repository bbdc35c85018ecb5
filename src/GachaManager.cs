using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public class GachaManager : MonoBehaviour
{                                                                 // 가챠 매니저
    /// <summary>
    /// Weights are relative. For weights 70, 20, 10 the first card comes about 70 times in 100.
    /// </summary>
    public List<ObjData> deck = new List<ObjData>();            // 뽑기 코드, 각 카드당 뽑힐 확률 값으로 로드
    public List<ObjData> result = new List<ObjData>();          // 결과 카드 리스트 -> inventory에 전송
    public int total;                                                     
    public GameObject cardprefab;                                          // 카드 UI 인스턴스화 시킬 오브젝트
    public GameObject cardSpawnPanel;
    public Button enterBtn;
    public Button moreBtn;

    /// <summary>
    /// Button GameObject names must match the cases in btnClick.
    /// </summary>
    void Start()
    {
        // 버튼들 리스너 등록
        enterBtn.onClick.AddListener(btnClick);
        moreBtn.onClick.AddListener(btnClick);

        // deck에 들어간 카드 리스트의 총 weight합산
        for(int i=0; i<deck.Count; i++)
        {
            // Adds to whatever total already holds from the inspector.
            total += deck[i].weight;           // 각 카드 가중치값
        }
        ResultSelect();
    }

    public void ResultSelect()                 // n개의 결과 리스트에 저장
    {
        // result[i] assumes result starts empty. Cards spawn under the panel's first child.
        for(int i = 0; i < GameManager.instance.gachaNumber; i++)   // 뽑기 횟수만큼
        {
            result.Add(RandomCard());
            GameObject CardObj = Instantiate(cardprefab, cardSpawnPanel.transform.GetChild(0));                                         // 카드 프리팹 인스턴스화
            CardObj.GetComponent<CardUI>().CardUISet(result[i]);
        }

        // 결과 카드 inventory에 전송
        Inventory.instance.SetData(result);
    }

    public ObjData RandomCard()           // RandomCard
    {
        int sum = 0;
        // ran is between 0 and total, inclusive. With weights 70, 20, 10 and ran 75: the sum 70
        // fails, 90 passes, so the second card is drawn.
        int ran = Mathf.RoundToInt(total*Random.Range(0f,1f));    // 0-total사이의 숫자를 랜덤으로 뽑기

        for(int i=0; i<deck.Count; i++)
        {
            sum += deck[i].weight;
            if(ran <= sum)
            {
                // A copy, so changes such as cha_state leave the deck entry alone.
                return Instantiate(deck[i]);   // 해당 뽑힌 카드 리턴
            }
        }
        // Reached only when the deck is empty.
        return null;
    }

    void btnClick()
    {
        string goName = EventSystem.current.currentSelectedGameObject.name;

        switch(goName)
        {
            case "enterBtn":
                GameManager.instance.state = GameManager.GameState.STORE;   
                SceneManager.LoadScene("Store");
                break;
            case "moreBtn":
                // Reloading reruns Start, which draws the same gachaNumber again.
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
                break;
            default:
                break;
        }
    }
}
