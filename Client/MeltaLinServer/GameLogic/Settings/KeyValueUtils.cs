/*
 * Builds a protocol key-value pair, storing the enum key as its integer value.
 */
using MeltaLin.Protocol;

namespace MeltaLinServer.GameLogic.Settings
{
  public static class KeyValueUtils
  {
    public static ProtoKeyValue MakeKvPair(CustomKeyType key, int value)
    {
      var kv = new ProtoKeyValue
      {
        Key = (int)key,
        Value = value
      };

      return kv;
    }
  }
}
