using System;

/// <summary>
/// Serializable pool of coins.
/// </summary>
[Serializable]
public class CoinPool : Pool<Coin>
{
}
