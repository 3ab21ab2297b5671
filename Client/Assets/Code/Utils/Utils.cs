/*
 * Static helpers for the client: random IDs and names, name trimming, vector and rotation math,
 * text width, power-of-two rounding, snapping a direction to sectors, weighted random choice, list
 * shuffling, quality colors and millisecond timestamps. Each method stands alone and keeps no
 * state between calls. The only shared state is the static System.Random, which Shuffle uses and
 * which WeightedRandom can be given as its extension target.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Code.Settings;
using GameLogic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Code.Utils
{
    public static class Utils
    {
        /// <summary>
        /// One generator shared across calls, so repeated shuffles draw from a single sequence
        /// rather than from freshly seeded instances.
        /// </summary>
        public static System.Random Random = new System.Random();

        public static int NameMaxLength = 12;

        public static float BattleCameraSize = 13;

        public static string GenerateUID()
        {
            // Builds 16 random bytes from UnityEngine.Random, not the shared System.Random, and
            // writes each as two uppercase hex digits, giving a 32-character string.
            string id = string.Empty;
            byte[] array = new byte[16];

            for (int i = 0; i < 16; i++)
            {
                int num = UnityEngine.Random.Range(0, 255);
                array[i] = (byte)num;
                id += array[i].ToString("X").PadLeft(2, '0');
            }

            return id;
        }

        //生成随机角色名
        public static string GenerateRandomName()
        {
            return NameSetting.Instance.GetRandomName();
        }

        //将名字截取，不能超过NameMaxLength个字
        public static string FormatName(this string name)
        {
            // Trims by UTF-16 char count, so twelve chars means twelve characters of plain Chinese
            // or Latin text.
            if (name.Length > NameMaxLength)
            {
                return name.Substring(0, NameMaxLength);
            }

            return name;
        }

        public static Quaternion FromToRotation(Vector3 v1, Vector3 v2)
        {
            // Builds an unnormalized quaternion: the cross product gives the axis part and
            // |v1||v2| + v1·v2 gives the scalar part.
            Vector3 vAxis = Vector3.Cross(v1, v2);
            float term1 = Mathf.Sqrt(v1.sqrMagnitude * v2.sqrMagnitude);
            float term = term1 + Vector3.Dot(v1, v2);
            return new Quaternion(vAxis.x, vAxis.y, vAxis.z, term);
        }

        public static float AngleBetweenVector2(Vector2 v1, Vector2 v2)
        {
            // The sign of the 2D cross product is positive when v2 lies counterclockwise from v1,
            // so the unsigned Vector2.Angle becomes signed; Mathf.Sign returns 1 for zero, so
            // collinear vectors count as positive.
            var sign = Mathf.Sign(v1.x * v2.y - v1.y * v2.x);
            return Vector2.Angle(v1, v2) * sign;
        }

        public static float Dot(Microsoft.Xna.Framework.FVector2 a, Microsoft.Xna.Framework.FVector2 b)
        {
            return a.X * b.X + a.Y * b.Y;
        }

        public static float GetTextWidth(Text textComp)
        {
            var font = textComp.font;
            var text = textComp.text;
            var fontSize = textComp.fontSize;
            // Glyphs must be requested into the font texture before GetCharacterInfo can report
            // their advances; the width is the sum of advances at Normal style.
            font.RequestCharactersInTexture(text, fontSize, FontStyle.Normal);
            CharacterInfo characterInfo;
            var width = 0f;
            for (var i = 0; i < text.Length; i++)
            {
                font.GetCharacterInfo(text[i], out characterInfo, fontSize);
                width += characterInfo.advance;
            }

            return width;
        }

        public static uint NextPower2(uint v)
        {
            // Decrementing first keeps exact powers unchanged; the shifts then copy the top set
            // bit into every lower bit. Example: 5 becomes 4, then 7, then 8, and 8 stays 8. Input
            // 0 wraps to uint.MaxValue and back to 0.
            v--;
            v |= v >> 1;
            v |= v >> 2;
            v |= v >> 4;
            v |= v >> 8;
            v |= v >> 16;
            v++;
            return v;
        }

        //方向格式化
        public static int DirFormat(Vector2 rawDir, int dirSectionNum, out Vector2 newDir, out float newAngle)
        {
            // Atan2 gives an angle in (-π, π]; adding half a sector before flooring rounds to the
            // nearest sector. Example with 8 sectors: (1,1) gives π/4, and (π/4 + π/8)/(π/4) =
            // 1.5, which floors to index 1; (0,-1) gives -1.5, which floors to -2, so indices can
            // be negative.
            var angle = Mathf.Atan2(rawDir.y, rawDir.x);
            var dirOffsetAngle = 2 * Mathf.PI / dirSectionNum;
            var dirIdx = (int)Math.Floor((angle + dirOffsetAngle / 2) / dirOffsetAngle);
            newAngle = dirIdx * dirOffsetAngle;
            newDir.x = Mathf.Cos(newAngle);
            newDir.y = Mathf.Sin(newAngle);
            return dirIdx;
        }

        /// 简易加权随机算法(Simple weighted random algorithm)
        /// 根据权重分配，算法简单，计算量少，分配灵活
        public static T WeightedRandom<T>(this System.Random rnd, List<T> weights) where T : IWeight
        {
            if (weights == null)
            {
                throw new ArgumentNullException("weights");
            }

            if (weights.Count == 0)
            {
                throw new ArgumentOutOfRangeException("weights", WeightCountMustBeGreaterThanZero);
            }

            // Stores running totals of the positive weights. Example: weights 3, 0, 5 give [3, 8],
            // and the draw uses rnd.Next(8), which gives 0 to 7.
            var weightRangeList = new List<int>();

            for (var i = 0; i < weights.Count; ++i)
            {
                var weight = weights[i].GetWeight();

                if (weight < 0)
                {
                    throw new ArgumentOutOfRangeException("weights", ElementWeightMustBeGreaterThanOrEqualToZero);
                }

                if (weight == 0)
                {
                    continue;
                }

                var prevWeightValue = weightRangeList.Count > 0 ? weightRangeList[weightRangeList.Count - 1] : 0;
                // Overflowing the running total throws OverflowException instead of wrapping.
                var weightValue = checked(prevWeightValue + weight);
                weightRangeList.Add(weightValue);
            }

            if (weightRangeList.Count == 0)
            {
                // Every weight being zero returns default(T) rather than throwing.
                return default(T);
            }

            var weightValueRandom = rnd.Next(weightRangeList[weightRangeList.Count - 1]);
            // Walks the original list, subtracting each weight until one exceeds the remainder. A
            // draw of 5 skips 3, leaving 2, skips the zero weight, then picks the 5. Zero weights
            // can never be chosen.
            for (var i = 0; i < weights.Count; ++i)
            {
                var weight = weights[i].GetWeight();
                if (weight > weightValueRandom)
                {
                    return weights[i];
                }

                weightValueRandom -= weight;
            }

            throw new Exception();
        }

        ///用于实现WeightedRandom
        public interface IWeight
        {
            /// <summary>
            /// Read twice per WeightedRandom call, so it must return the same value both times.
            /// </summary>
            int GetWeight();
            void SetWeight(int weight);
        }

        ///用于实现WeightedRandom
        private static string WeightCountMustBeGreaterThanZero = "Weight count must be greater than zero.";

        private static string ElementWeightMustBeGreaterThanOrEqualToZero = "Weight must be greater than or equal to zero";

        #region Shuffle (洗牌算法)

        // Fisher–Yates Shuffle (洗牌算法): 
        // 这个算法的核心思想： 
        // 对于随机产生集合S， < 1 > 在集合S中, 随机取出一个元素e(选取的范围是整个S集合), 然后从集合S中删除e 
        // < 2 > 对于剩下的S，在此随机取一个元素 
        // < 3 > 循环 < 1 > < 2 >步骤， 直到集合中的所有元素全部取完
        // 本方法中， 从已有的S中随机取一个数字（1至N）== 》即产生1至N范围的随机数，

        //用于为list洗牌
        public static void Shuffle<T>(this IList<T> list)
        {
            // Walks n from Count-1 down to 1 and swaps slot n with a random slot in [0, n], itself
            // included. Lists of zero or one element are left as they are.
            var n = list.Count;
            while (n > 1)
            {
                n--;
                var k = Utils.Random.Next(n + 1);
                var value = list[k];
                list[k] = list[n];
                list[n] = value;
            }
        }

        #endregion

        #region Quality

        public static Color GetQualityColor(int quality) {
            var color = Color.green;
            // Green and Blue map to their colors, and any other quality value gives magenta.
            if (quality == (int) Quality.Green) {
                color = Color.green;
            } else if (quality == (int) Quality.Blue) {
                color = Color.blue;
            } else {
                color = Color.magenta;
            }

            return color;
        }

        #endregion

        #region time

        private static System.DateTime DateTime1970 = new DateTime(1970, 1, 1);

        /// 获取当前时间到1970年之间的毫秒数
        public static long CurrentTimeMs(DateTime? time = null) {
            time = time ?? System.DateTime.Now;
            // The time defaults to DateTime.Now; the tick difference from 1970-01-01 is divided by
            // 10,000 ticks per millisecond.
            return (time.Value - DateTime1970).Ticks / TimeSpan.TicksPerMillisecond;
        }

        #endregion
    }
}
