/*
 * Adds an extension that maps one RectTransform's position into the anchored-position space of
 * another RectTransform by passing it through screen coordinates.
 */
using UnityEngine.UI.Extensions;
using UnityEngine;

namespace UnityEngine.UI.Extensions
{
    public static class RectTransformExtension
    {
        /// <summary>
        /// convert local position from  original RectTransform to target RectTransform
        /// </summary>
        public static Vector2 switchToRectTransform(this RectTransform from, RectTransform to)
        {
            Vector2 localPoint;
            // For each axis, width or height times the pivot fraction plus the rect's minimum
            // edge.
            Vector2 fromPivotDerivedOffset = new Vector2(from.rect.width * from.pivot.x + from.rect.xMin, from.rect.height * from.pivot.y + from.rect.yMin);
            // A null camera converts world to screen as a screen-space overlay canvas does.
            Vector2 screenP = RectTransformUtility.WorldToScreenPoint(null, from.position);
            screenP += fromPivotDerivedOffset;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(to, screenP, null, out localPoint);
    
            Vector2 pivotDerivedOffset = new Vector2(to.rect.width * to.pivot.x + to.rect.xMin, to.rect.height * to.pivot.y + to.rect.yMin);
            // Adding to's anchored position expresses the pivot-relative local point in the same
            // frame as to's anchoredPosition.
            return to.anchoredPosition + localPoint - pivotDerivedOffset;
        }     
    }
}
