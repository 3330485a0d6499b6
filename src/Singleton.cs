using UnityEngine;

/// <summary>
/// One shared component of type T that outlives scene loads. Instance finds the one in the scene,
/// or creates it on first use, since GlobalDataKeeper.Awake calls Instance.init() on objects that
/// no scene holds.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
                if (_instance == null)
                {
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }
}
