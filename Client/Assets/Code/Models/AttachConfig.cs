/*
 * Plain data holder for an attachment: prefab map, image name and display name.
 */
using System.Collections.Generic;

namespace Assets.Code.Models
{
    public class AttachConfig
    {
        public Dictionary<string, string> Prefabs;
        public string AttachImage = "null";
        public string Name = "Little Ball";
    }
}
