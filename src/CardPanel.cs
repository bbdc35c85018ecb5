/*
 * Destroys every descendant object of this panel; the self check skips the panel, which
 * GetComponentsInChildren also returns.
 */
using UnityEngine;

public class CardPanel : MonoBehaviour
{
    public void DeleteChilds()
    {
        Transform[] children = GetComponentsInChildren<Transform>();

        foreach(Transform child in children)
        {
            if(child != transform)
                Destroy(child.gameObject);
        }
    }
}
