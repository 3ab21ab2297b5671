/*
 * Two 32-bit integers, the current status and then the owning player's net id, read and written in
 * the same fixed order.
 */
using System.IO;

namespace Assets.Code.Control
{
    public class ThrowingObjectSyncInfo
    {
        public int CurrentState;
        public int PlayerNetId;
        public void OnDeserialize(BinaryReader reader)
        {
            CurrentState = reader.ReadInt32();
            PlayerNetId = reader.ReadInt32();
        }

        public void OnSerialize(BinaryWriter writer)
        {
            writer.Write(CurrentState);
            writer.Write(PlayerNetId);
        }
    }
}
