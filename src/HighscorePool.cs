/*
 * Names a non-generic, serializable subclass of Pool<HighscoreObject> with no added members.
 */
using System;

[Serializable]
public class HighscorePool : Pool<HighscoreObject>
{
}
