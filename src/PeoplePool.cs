/*
 * Serializable, non-generic pool type for People.
 */
using System;

[Serializable]
public class PeoplePool : Pool<People> { }
