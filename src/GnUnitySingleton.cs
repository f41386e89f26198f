using UnityEngine;

/// <summary>
/// Base of the game's singleton components: instance is the live component of type T, found among the
/// loaded objects or else made on a new object that is kept across scene loads (its Awake has run).
/// </summary>
public class GnUnitySingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T s_instance;

    public static T instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = (T)FindObjectOfType(typeof(T));
                if (s_instance == null)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(go);
                    s_instance = go.AddComponent<T>();
                }
            }
            return s_instance;
        }
    }
}
