/*
 * Abstract bubble setup hook; implementations return the particle they create through the out
 * parameter.
 */
using UnityEngine;

public abstract class InitBehaviour
{
    public abstract void init(Bubble bubble, out GameObject activeParticle);
}
