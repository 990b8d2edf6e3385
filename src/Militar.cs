/*
 * A Police subtype with no added behaviour, plus a serializable pool for it.
 */
using System;

public class Militar : Police
{

}

[Serializable]
public class MilitarPool : Pool<Militar> { }
