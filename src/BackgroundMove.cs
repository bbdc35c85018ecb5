using UnityEngine;

public class BackgroundMove : MonoBehaviour
{
    public GameObject moveObj;                   // 움직이는 배경
    public Transform startPos;                   // 시작위치
    [SerializeField] private float speed = 1f;   // 배경 움직이는 효과

    // Start is called before the first frame update
    void Start()
    {
        moveObj.transform.position = startPos.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Velocity is set again every frame, so outside forces do not keep it changed. The
        // vertical drift is fixed at 0.2.
        Vector2 velocity = new Vector2(speed, 0.2f);
        // moveObj must have a Rigidbody2D.
        moveObj.GetComponent<Rigidbody2D>().velocity = velocity;
    }
}
