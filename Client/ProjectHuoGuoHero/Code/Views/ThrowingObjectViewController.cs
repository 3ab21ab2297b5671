/*
 * Base view for a thrown object, with virtual hooks for animation, skin, order, color, visibility
 * and opacity that are empty here and overridden by concrete views. Scale changes go through
 * iTween, and ResetScale returns to _originScale, which a subclass can set when it applies a skin.
 * Render orders are kept relative to BaseOrder and can be saved and restored in last-in-first-out
 * order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MeltaLin.Protocol;
using UnityEngine;

namespace ProjectHuoGuoHero.Code.Views
{
    public class ThrowingObjectViewController : MonoBehaviour
    {
        protected float _originScale = 1.0f;
        public ThrowingObjectViewType Type = ThrowingObjectViewType.Spine;
        public int LeftCount;
        public string SkinName;
        Stack<int> _renderOrderStack = new Stack<int>();
        public int OrderOnHead = 0;
        public int BaseOrder = 0;

        public virtual void OnHandAnimation()
        {

        }

        public virtual void OnLandAnimation()
        {

        }

        public virtual void OnAirAnimation()
        {

        }

        public virtual void ChangeSkin(string skinName, float scale, bool updateOnce = false)
        {

        }

        public virtual void ChangeScaleTo(float scale, float time)
        {
            iTween.ScaleTo(gameObject, new Vector3(scale, scale, scale), time);
        }

        public virtual void ResetScale()
        {
            // A 0.01 s tween makes the reset effectively immediate.
            iTween.ScaleTo(gameObject, new Vector3(_originScale, _originScale, _originScale), 0.01f);
        }

        public virtual void SetRenderOrder(int order)
        {

        }

        /// <summary>
        /// Saves the value of GetRenderOrder, less BaseOrder, before applying the new order. PopRenderOrder later
        /// passes that saved value back to SetRenderOrder.
        /// </summary>
        public void PushRenderOrder(int order)
        {
            _renderOrderStack.Push(GetRenderOrder() - BaseOrder);
            this.SetRenderOrder(order);
        }

        public int PopRenderOrder()
        {
            // Popping with nothing saved returns 0 and leaves the current order unchanged.
            if (_renderOrderStack.Count == 0)
            {
                return 0;
            }
            int order = _renderOrderStack.Pop();
            // Restores the saved offset: with BaseOrder 10, an order of 13 was saved as 3, and in
            // the sprite view SetRenderOrder(3) sets 13 again.
            this.SetRenderOrder(order);
            return order;
        }
        public virtual int GetRenderOrder()
        {
            // The base view reports 0, so PushRenderOrder saves -BaseOrder unless a subclass
            // overrides this.
            return 0;
        }

        public virtual void SetColor(Color color)
        {

        }

        public virtual Color GetColor()
        {
            return Color.white;
        }

        public virtual void HandleObjectReseted(ThrowingObjectInfo info)
        {
            this.ResetScale();
        }

        public virtual void HandleObjectReseting(ThrowingObjectInfo info)
        {

        }

        public virtual void Hide(bool needHide)
        {

        }

        public virtual void ChangeOpacity(float v)
        {

        }

		public virtual void SetAnimationEnable(bool enable)
		{
		}
    }
}
