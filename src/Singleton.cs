using UnityEngine;

/// <summary>
/// Kept across scene loads: the first copy stays as instance, a later one destroys itself.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    public static T instance;

    protected void Awake()
    {
        if (instance == null)
        {
            instance = (T)this;
            DontDestroyOnLoad(gameObject);
        }
        else
            Destroy(gameObject);
    }
}
