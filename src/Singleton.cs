/*
 * Scene singleton base. The instance property returns the cached object or finds one in the scene,
 * and enabling an object makes it the instance.
 */
using System;
using UnityEngine;

[Serializable]
public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    internal static T s_Instance;

    public static T instance
    {
        get
        {
            if (!s_Instance)
            {
                s_Instance = FindObjectOfType<T>();
            }

            return s_Instance;
        }
    }

    protected virtual void OnEnable()
    {
        s_Instance = this as T;
    }
}
