/*
 * Declares a parameterless, void event delegate for the sprite emitter namespace.
 */
using PubObject.Events;
using UnityEngine;

namespace SpriteParticleEmitter
{
    public delegate void SimpleEvent();
}
