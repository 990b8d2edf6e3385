/*
 * Stack implementing Unity's serialization callbacks with empty bodies, so the callbacks add no
 * work.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SerializableStack<T> : Stack<T>, ISerializationCallbackReceiver
{
    void ISerializationCallbackReceiver.OnBeforeSerialize()
    {
    }

    void ISerializationCallbackReceiver.OnAfterDeserialize()
    {
    }
}
