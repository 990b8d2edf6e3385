/*
 * Gives Pool<Police> a non-generic type that Unity can attach as a component.
 */
using System;

[Serializable]
public class PolicePool : Pool<Police>
{
}
