/*
 * A non-generic, serializable subclass of Pool specialised to Bullet.
 */
using System;

[Serializable]
public class BulletPool : Pool<Bullet> {
    public BulletPool() { }
}
