using System;
using System.IO;
using System.Text;
using Assets.Code.Settings;
using UnityEngine;

namespace Assets.Code.Utils
{
    /// <summary>
    ///     file access utils
    /// </summary>
    public static class FileHelper
    {
        /// <summary>
        ///     Reads a resource with the specified relative or absolute path.
        /// </summary>
        /// <param name="path">Ex: "/Data/AssemblyName/Maps/file.map"</param>
        public static string SimpleLoad(string path)
        {
            // Resources.Load takes paths without an extension, so every ".json" in the path is
            // removed. Other extensions stay in the path.
            var text = Resources.Load<TextAsset>(path.Replace(".json", string.Empty));
            if (text == null)
            {
                // A missing resource returns null rather than throwing.
                Logger.LogWarningFormat("file not found, path={0}", path);
                return null;
            }
            return text.text;
        }

        /// <summary>
        ///     Reads plain/encrypted text file content.
        /// </summary>
        /// <param name="isEncrypted">true if needed</param>
        public static string ReadFile(string filePath, bool isEncrypted = false)
        {
            string result = File.ReadAllText(filePath);
            if (isEncrypted)
            {
                // Encrypted files hold Base64 text. The key joins CompanyTitle with the device
                // identifier, so a file can only be read back on the same device.
                result = Encoding.UTF8.GetString(SecurityUtils.Secure(false,
                    Convert.FromBase64String(result), GameSettings.CompanyTitle + SystemInfo.deviceUniqueIdentifier));
            }
            return result;
        }

        /// <summary>
        ///     writes text file content.
        /// </summary>
        public static void WriteFile(string filePath, string content, bool needEncrypted = false)
        {
            if (needEncrypted)
            {
                // Reverse of ReadFile: encrypt the UTF-8 bytes, then Base64-encode them so they
                // can be stored as text.
                content = Convert.ToBase64String(SecurityUtils.Secure(true,
                    Encoding.UTF8.GetBytes(content), GameSettings.CompanyTitle + SystemInfo.deviceUniqueIdentifier));
            }
            File.WriteAllText(filePath, content);
        }
    }
}
