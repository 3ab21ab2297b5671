using System;
using System.Threading;
using System.Collections.Generic;
using Assets.Code.Core;
using UnityEngine;

namespace Assets.Core
{
    /// <summary>
    /// Holds the gold, gem, experience and hero changes made by the settings until a window plays
    /// them. Playing moves the top bar counters through CollectionAnimationManager; nothing is
    /// flown across the screen, so the counters change at once.
    /// </summary>
    public class AnimationEventManager
    {
        private static readonly AnimationEventManager _instance = new AnimationEventManager();

        private readonly Queue<AnimateEvent> _events = new Queue<AnimateEvent>();

        /// <summary>
        /// Where collection effects and the experience go; a window may swap them while it is
        /// open.
        /// </summary>
        public Transform PlayAnimationCanvas;
        public Transform MasterExpTransform;

        public static AnimationEventManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Called by the top bar. The gem and coin targets and the mask only serve flying effects.
        /// </summary>
        public void Register(Transform canvas, Transform masterExp, Transform gem, Transform coin, GameObject mask)
        {
            PlayAnimationCanvas = canvas;
            MasterExpTransform = masterExp;
        }

        public void Unregister()
        {
            PlayAnimationCanvas = null;
            MasterExpTransform = null;
        }

        public void AddAnimateEvent(AnimateEvent animateEvent)
        {
            _events.Enqueue(animateEvent);
        }

        /// <summary>
        /// Plays every queued event in order, then calls onFinished once with the first event
        /// played, or with null when none was queued. position is where the effects would start.
        /// </summary>
        public void CheckAndExecuteAnimateEvent(Action<AnimateEvent> onFinished = null, Vector3? position = null)
        {
            AnimateEvent first = null;
            var collection = CollectionAnimationManager.Instance;
            while (_events.Count > 0)
            {
                var animateEvent = _events.Dequeue();
                if (first == null)
                {
                    first = animateEvent;
                }

                switch (animateEvent.Type)
                {
                    case AnimateEventType.CoinChange:
                        collection.Collect(CollectionType.Coin, animateEvent.PrevValue, animateEvent.ChangedValue);
                        break;
                    case AnimateEventType.GemChange:
                        collection.Collect(CollectionType.Gem, animateEvent.PrevValue, animateEvent.ChangedValue);
                        break;
                    case AnimateEventType.MasterExpChange:
                        collection.Collect(CollectionType.Exp, animateEvent.PrevValue, animateEvent.ChangedValue);
                        break;
                    case AnimateEventType.MasterLevelChange:
                        collection.UpgradeLevel(animateEvent.ChangedValue, animateEvent.PrevValue, animateEvent.PrevMaxValue);
                        break;
                }
            }

            // The callback follows the animation: on the next frame where there is one.
            if (onFinished != null)
            {
                var frame = SynchronizationContext.Current;
                if (frame != null)
                {
                    frame.Post(_ => onFinished(first), null);
                }
                else
                {
                    onFinished(first);
                }
            }
        }
    }
}
