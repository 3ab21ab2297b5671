/*
 * Defines a key pairing a buff type with a source id, and a comparer that treats two keys as equal
 * only when both parts match.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

    public struct BuffKeyTuple
    {
        public readonly BuffType BuffType;
        public readonly int SourceId;

        public BuffKeyTuple(BuffType buffType, int sourceId)
        {
            BuffType = buffType;
            SourceId = sourceId;
        }
    }

    class BuffKeyTupleComparer : IEqualityComparer<BuffKeyTuple>
    {
        internal static readonly BuffKeyTupleComparer Instance = new BuffKeyTupleComparer();

        /// <summary>
        /// Hashes by SourceId alone, so keys with the same source but different buff types share a
        /// hash and are told apart by Equals.
        /// </summary>
        public int GetHashCode(BuffKeyTuple obj)
        {
            return obj.SourceId;
        }

        public bool Equals(BuffKeyTuple o1, BuffKeyTuple o2)
        {
            return o1.BuffType == o2.BuffType
                   && o1.SourceId == o2.SourceId;
        }
    }
