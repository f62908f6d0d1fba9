/*
 * Generic key-value pair that can be turned into a Dictionary, and a base for values that can be
 * set back to a stored reset value. The constructor stores only resetValue, while Value reads and
 * writes useValue. ResetableFloat implements the reset by copying resetValue into useValue.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PubObject.Structure
{
    [Serializable]
    public struct Pair<K, V>
    {
        public K key; public V value;

        public Pair(K key, V value)
        {
            this.key = key; this.value = value;
        }

        public static Dictionary<K, V> ToDictionary(params Pair<K, V>[] pairs)
        {
            Dictionary<K, V> dic = new Dictionary<K, V>();
            foreach (var p in pairs)
            {
                // Dictionary.Add throws ArgumentException when two pairs share a key.
                dic.Add(p.key, p.value);
            }
            return dic;
        }
    }

    /// <summary>
    /// 消しても良い値を持つ構造体
    /// </summary>
    public abstract class ResetableValue<T>
    {
        /// <summary>
        /// Inspection用
        /// </summary>
        public T resetValue;
        [HideInInspector]
        public T useValue;

        protected abstract void ResetValue();

        public T Value { get => useValue; set => useValue = value; }

        public ResetableValue(T resetValue)
        {
            // useValue is not set here, so it keeps its type's default until a reset copies
            // resetValue into it.
            this.resetValue = resetValue;
        }

        protected void DefaultResetValue()
        {
            useValue = resetValue;
        }
    }

    [Serializable]
    public class ResetableFloat : ResetableValue<float>
    {
        public ResetableFloat(float resetVal) : base(resetVal)
        {
        }

        protected override void ResetValue()
        {
            // Matches DefaultResetValue: the working value becomes the stored reset value.
            useValue = resetValue;
        }
    }

}
