/*
 * Adds a Vector2 extension giving its Manhattan length, the sum of absolute components.
 */
using System;
using UnityEngine;

namespace Assets.LidgrenGlue.Utils {
    public static class LidgrenMath {
        public static float ManhattanDistance(this Vector2 input) {
            return (float)(Math.Abs(input.x) + Math.Abs(input.y));
        }
    }
}
