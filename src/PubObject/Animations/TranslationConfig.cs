/*
 * Serializable delay and speed pair. Implicit conversions let a bare int or float stand for a
 * delay with speed 1, so assigning 2 yields delay 2 and speed 1.
 */
using System;
using UnityEngine;
using UnityEngine.Assertions;

namespace PubObject.Animations
{
    [Serializable]
    public struct TranslationConfig
    {
        public float delay;
        public float speed;

        public static implicit operator TranslationConfig(int delay)
        {
            return new TranslationConfig { delay = delay, speed = 1 };
        }

        public static implicit operator TranslationConfig(float delay)
        {
            return new TranslationConfig { delay = delay, speed = 1 };
        }
    }
}
