/*
 * Holds the settings a thrown object is created with: skin name, hand position, rune flag, scale,
 * remaining count and item id. It copies them to and from a protocol message, which StaticBuffer
 * reads from or writes to a binary stream. The field defaults hold only until OnDeserialize
 * overwrites every field.
 */
using System.IO;
using MeltaLin.Protocol;
using ThrowingObjectCreateInfoProto = MeltaLin.Protocol.ThrowingObjectCreateInfoProto;

namespace Assets.Code.Control
{
    public class ThrowingObjectCreateInfo
    {
        public string SkinName = "1";
        public int OnHandPosition;
        public bool IsContainRune;

        public float ObjectScale = 1;
        public int LeftCount = 2;
        public int ItemId;

        public void OnDeserialize(BinaryReader reader)
        {
            var info = StaticBuffer.FromBuffer<ThrowingObjectCreateInfoProto>(reader);
            SkinName = info.SkinName;
            OnHandPosition = info.OnHandPosition;
            IsContainRune = info.IsContainRune;
            ObjectScale = info.ObjectScale;
            LeftCount = info.LeftCount;
            ItemId = info.ItemId;
        }

        /// <summary>
        /// Copies the same six fields that OnDeserialize reads into a fresh message and writes it,
        /// so one side's output can be read back by the other.
        /// </summary>
        public void OnSerialize(BinaryWriter writer)
        {
            var info = new ThrowingObjectCreateInfoProto();
            info.SkinName = SkinName;
            info.OnHandPosition = OnHandPosition;
            info.IsContainRune = IsContainRune;
            info.ObjectScale = ObjectScale;
            info.LeftCount = LeftCount;
            info.ItemId = ItemId;
            StaticBuffer.ToBuffer(writer, info);
        }
    }
}
