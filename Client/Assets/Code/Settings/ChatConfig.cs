/*
 * Plain data record pairing a chat name and event id with default text and a timeout.
 */
using Assets.Code.Utils;

namespace Assets.Code.Settings
{
  public class ChatConfig
  {
    public string Name;
    public string EventId;
    public string DefaultChat;
    public int Timeout;
  }
}
