/*
 * Component pool kept as a scene singleton per type. Awake pre-instantiates preload inactive
 * copies of the prefab under the pool's transform. New hands out a stored copy or a fresh
 * instance, reparented and activated. Store deactivates an object and pushes it back for reuse.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Pool<T> : Singleton<Pool<T>> where T : Component
{
    [Serializable]
    private class Objects : Stack<T>
    {
        public Objects() { }
    }

    public int preload;

    [SerializeField]
    private T m_Object;

    private Transform m_Transform;

    private Objects m_Pool = new Objects();

    private void Awake()
    {
        this.m_Transform = base.GetComponent<Transform>();
        for (int i = 0; i < this.preload; i++)
        {
            T t = UnityEngine.Object.Instantiate(this.m_Object) as T;
            t.gameObject.SetActive(false);
            t.transform.parent = this.m_Transform;
            this.m_Pool.Push(t);
        }
    }

    public T New()
    {
        T result = null;
        if (this.m_Pool.Count > 0)
        {
            result = this.m_Pool.Pop();
        }
        else
        {
            result = UnityEngine.Object.Instantiate(this.m_Object) as T;
        }
        if (result)
        {
            result.transform.parent = this.m_Transform;
            result.gameObject.SetActive(true);
        }
        return result;
    }

    public void Store(T obj)
    {
        // Null objects are ignored. Stored objects keep their parent, which New already set to the
        // pool.
        if (obj)
        {
            obj.gameObject.SetActive(false);
            this.m_Pool.Push(obj);
        }
    }
}
