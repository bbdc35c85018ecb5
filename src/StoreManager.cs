/*
 * Store screen handler: one ChangeScene method, shared by the buttons, picks its action from the
 * name of the currently selected UI object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class StoreManager : MonoBehaviour
{
    string sceneName;                                               // 로드할 씬 이름

    public void ChangeScene()            // 씬 전환하는 함수
    {
        string goName = EventSystem.current.currentSelectedGameObject.name;

        switch (goName)
        {
            // OneBtn and FiveBtn set gachaNumber, which GachaManager.ResultSelect uses as its draw
            // count (1 or 5), before loading the Gacha scene.
            case "OneBtn":
                sceneName = "Gacha";
                GameManager.instance.gachaNumber = 1;   // 가챠 번호
                GameManager.instance.state = GameManager.GameState.GACHA;
                SceneManager.LoadScene(sceneName);
                break;
            case "FiveBtn":
                sceneName = "Gacha";
                GameManager.instance.gachaNumber = 5;   // 가챠 번호
                GameManager.instance.state = GameManager.GameState.GACHA;
                SceneManager.LoadScene(sceneName);
                break;
            // BackBtn sets the lobby state and loads the Lobby scene.
            case "BackBtn":
                sceneName = "Lobby";
                GameManager.instance.state = GameManager.GameState.LOBBY;
                SceneManager.LoadScene(sceneName);
                break;
            // Any other selected name does nothing.
            default:
                break;
        }
    }
}
