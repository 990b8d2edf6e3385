/*
 * Names a non-generic, serializable subclass of Pool<Heart> with no added members.
 */
using System;

[Serializable]
public class HeartPool : Pool<Heart>
{
}
