/*
 * Converts between Unity Vector2 and FVector2 in both directions by copying x and y.
 */
using Microsoft.Xna.Framework;
using UnityEngine;

namespace GameServer.ServerGameEngine.Network.Client.Utils {
    public class ConvertUtils {
        public static FVector2 ConvertVector2(Vector2 v) {
            return new FVector2(v.x, v.y);
        }

        public static Vector2 ConvertVector2(FVector2 v) {
            return new Vector2(v.X, v.Y);
        }
    }
}
