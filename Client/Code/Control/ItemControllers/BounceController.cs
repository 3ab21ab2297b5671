/*
 * Plays a one-shot bounce animation when the server sends a bounce message with no payload. It
 * then asks the range controller to play the bounce sound, which happens only if the item is near
 * the camera.
 */
using UnityEngine;
using GameServer.ServerGameEngine.Network;
using GameServer.ServerGameEngine.Network.Client;
using MeltaLin.Protocol;
using SpSkeletonAnimation = Spine.Unity.SkeletonAnimation;

namespace Code.Control.ItemControllers
{
    public class BounceController : LidgrenNetworkBehaviour
    {
        public SpSkeletonAnimation SkeletonAnimation;

        [Message((int)ItemPhysicsMessageId.EBounce, typeof(NullMessage))]
        private void OnBounceMessage(NetMessage message)
        {
            // Track 0 with loop set to false plays the animation once and replaces whatever was
            // running on that track.
            SkeletonAnimation.AnimationState.SetAnimation(0, "ElasticItem2", false);
            RangeEventController.Instance.SendSoundEvent("Bounce", transform.position);            
        }

        protected override uint MyHandlerId()
        {
            return (uint)HandlerId.HandlerItemPhysic;
        }
    }
}
