/*
 * Names a non-generic, serializable subclass of Pool<Hammer> with no added members.
 */
using System;
using UnityEngine;

[Serializable]
public class HammerPool : Pool<Hammer>
{
}
