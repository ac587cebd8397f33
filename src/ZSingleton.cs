using UnityEngine;

/// <summary>
/// The one object of T, made on its own GameObject the first time it is asked for.
/// </summary>
public class ZSingleton<T> : MonoBehaviour where T : Component, new()
{
    private static T m_instance;

    public static T Instance
    {
        get
        {
            if (!m_instance)
            {
                m_instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return m_instance;
        }
    }
}
