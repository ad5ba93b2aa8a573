using UnityEngine;

/// <summary>
/// Instance finds the one in the loaded scenes, or creates it on a new object, and keeps it across
/// scene loads.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (!instance)
            {
                instance = FindObjectOfType<T>();

                if (!instance)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }

                DontDestroyOnLoad(instance.gameObject);
            }

            return instance;
        }
    }
}
