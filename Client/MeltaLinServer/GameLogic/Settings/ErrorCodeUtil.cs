/*
 * Turns a numeric error code into localized text that shows the code.
 */
using MeltaLin.Protocol;
using SmartLocalization;

namespace MeltaLinServer.GameLogic.Settings
{
  public static class ErrorCodeUtil
  {
    public static string GetDescription(int code)
    {
      // Example: code 12 looks up "ErrorCode_12" and gives "text(12)", or the bare key when the
      // lookup returns null.
      var key = string.Format("ErrorCode_{0}", code);
      var value = LanguageManager.Instance.GetTextValue(key);
      if (value == null)
      {
        return key;
      }

      return string.Format("{0}({1})", value, code);
    }
  }
}
