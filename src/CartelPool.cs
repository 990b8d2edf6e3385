/*
 * A non-generic, serializable subclass of Pool specialised to CartelObject.
 */
using System;

[Serializable]
public class CartelPool : Pool<CartelObject> {
    public CartelPool() { }
}
