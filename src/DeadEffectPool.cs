using System;

/// <summary>
/// Serializable pool of dead effects.
/// </summary>
[Serializable]
public class DeadEffectPool : Pool<DeadEffect>
{
}
