/*
 * Title screen: the first key or mouse press hides the prompt text and shows the start and end
 * buttons, which share ChangeScene and are told apart by the selected object's name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TitleManager : MonoBehaviour
{
    string sceneName;                                               // 로드할 씬 이름
    public GameObject targetText;
    public Button startBtn;
    public Button endBtn;

    bool isReady = true;

    // Start is called before the first frame update
    void Start()
    {
        startBtn.onClick.AddListener(ChangeScene);
        endBtn.onClick.AddListener(ChangeScene);
    }

    // Update is called once per frame
    void Update()
    {
        // isReady makes this run only once; later presses only reach the buttons.
        if(isReady&&Input.anyKeyDown)
        {
            targetText.SetActive(false);
            isReady = false;
            startBtn.gameObject.SetActive(true);
            endBtn.gameObject.SetActive(true);
        }
    }

    public void ChangeScene()            // 씬 전환하는 함수
    {
        string goName = EventSystem.current.currentSelectedGameObject.name;

        switch (goName)
        {
            // bStart loads the lobby; LoadScene finishes on a later frame, so the button hiding
            // below still runs.
            case "bStart":
                sceneName = "Lobby";
                GameManager.instance.state = GameManager.GameState.LOBBY;
                SceneManager.LoadScene(sceneName);
                startBtn.gameObject.SetActive(false);
                endBtn.gameObject.SetActive(false);
                break;
            case "bClose":
                // Application.Quit has no effect when running in the editor.
                Application.Quit();
                break;
            default:
                break;
        }
    }
}
