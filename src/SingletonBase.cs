using UnityEngine;

public class SingletonBase<T>: MonoBehaviour where T:Component
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            // Resolved lazily. An instance already in the scene is used first, and only when none
            // exists is a new object created.
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(T)) as T;
                if (_instance == null)
                {
                    // The generated object is not saved with the scene and cannot be edited in the
                    // inspector.
                    _instance = new GameObject().AddComponent(typeof(T)) as T;
                    _instance.gameObject.hideFlags = HideFlags.NotEditable | HideFlags.DontSave;
                }
            }
            return _instance;
        }
    }

    public virtual void Awake()
    {
        DontDestroyOnLoad(gameObject);
        // The first instance to wake, or the one the getter already found, survives scene loads.
        // Later copies, such as one placed in a reloaded scene, destroy themselves.
        if (_instance == null)
        {
            _instance = this as T;
        }
        else if (_instance != this)
        {
            Destroy(gameObject);
        }
    }
}
