using System;
using UnityEngine;

namespace Assets.Code.Core
{
    /// <summary>
    /// Counters of the top bar listen here: a change start gives the total before the change, an
    /// added event the amount that arrived, a level up the new level with its experience bar.
    /// </summary>
    public class CollectionAnimationManager
    {
        private static readonly CollectionAnimationManager _instance = new CollectionAnimationManager();

        public event Action<int> OnCoinChangeStart;
        public event Action<int> OnCoinAdded;
        public event Action<int> OnGemChangeStart;
        public event Action<int> OnGemAdded;
        public event Action<int> OnExpAdded;
        public event Action<int, int, int> OnLevelUpgraded;

        public static CollectionAnimationManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Coin and gem counters restart from prevValue and then add count; experience only adds.
        /// </summary>
        public void Collect(CollectionType type, int prevValue, int count)
        {
            switch (type)
            {
                case CollectionType.Coin:
                    Raise(OnCoinChangeStart, prevValue);
                    Raise(OnCoinAdded, count);
                    break;
                case CollectionType.Gem:
                    Raise(OnGemChangeStart, prevValue);
                    Raise(OnGemAdded, count);
                    break;
                case CollectionType.Exp:
                    Raise(OnExpAdded, count);
                    break;
            }
        }

        public void UpgradeLevel(int level, int curExp, int maxExp)
        {
            if (OnLevelUpgraded != null)
            {
                OnLevelUpgraded(level, curExp, maxExp);
            }
        }

        /// <summary>
        /// Point at t (0 to 1) on the cubic Bezier curve from p0 to p3 with control points p1, p2.
        /// </summary>
        public static Vector3 PointOnCurve(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
        {
            float u = 1 - t;
            return p0 * (u * u * u) + p1 * (3 * u * u * t) + p2 * (3 * u * t * t) + p3 * (t * t * t);
        }

        private static void Raise(Action<int> handler, int value)
        {
            if (handler != null)
            {
                handler(value);
            }
        }
    }
}
