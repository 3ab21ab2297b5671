/*
 * Buff that zooms the ProCamera2D view by an amount derived from its value when added and reverses
 * that zoom when removed. Only the local player's hero affects the camera, and each zoom step is
 * skipped when no ProCamera2D instance exists.
 */
using Assets.Code.Utils;
using Com.LuisPedroFonseca.ProCamera2D;

namespace GameLogic.Models.Buffs
{
    public class ChangeCameraSizeBuffObject : BaseBuffObject
    {
        private HeroNetController _heroController;

        private float _cameraOriginalSize;

        public ChangeCameraSizeBuffObject(int sourceId, float buffLifeTime, float buffValue, HeroNetController controller,
            int id)
            : base(buffLifeTime, buffValue, controller.HeroObject, sourceId, id)
        {
            BuffType = BuffType.ChangeCameraSize;
            BuffKey = new BuffKeyTuple(BuffType, SourceId);

            _heroController = controller;
        }

        protected override void OnAddBuff()
        {
            if (_heroController.IsPlayer)
            {
                _cameraOriginalSize = UnityEngine.Camera.main.orthographicSize;
                if (ProCamera2D.Instance != null)
                {
                    // The zoom amount is BuffValue minus 1 scaled by BattleCameraSize. BuffValue
                    // 1.5 gives 0.5 × BattleCameraSize over 0.1 s, and BuffValue 1 gives no
                    // change.
                    float zoom = (float)BuffValue - 1;
                    ProCamera2D.Instance.Zoom(zoom * Utils.BattleCameraSize, 0.1f, EaseType.Linear);
                }
            }
        }

        protected override void OnRemoveBuff()
        {
            if (_heroController.IsPlayer && ProCamera2D.Instance != null)
            {
                float zoom = (float)BuffValue - 1;
                // Applies the negated amount from OnAddBuff to undo that zoom, over 0.05 s instead
                // of 0.1 s.
                ProCamera2D.Instance.Zoom(-zoom * Utils.BattleCameraSize, 0.05f, EaseType.Linear);
            }
        }
    }
}
