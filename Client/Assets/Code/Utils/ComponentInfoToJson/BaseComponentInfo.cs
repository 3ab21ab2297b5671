/*
 * Base for components exported as JSON: GenerateData writes the runtime class name into Type so a
 * reader can tell subclasses apart, then calls the OnGenerateData hook, where subclasses copy
 * scene values.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Code.Utils.ComponentInfoToJson
{
    public class BaseComponentInfo: MonoBehaviour, IComponentInfo
    {
        [JsonProperty]
        public string KeyName;

        //将组件的类型作为一个属性，方便生成Json后的解析
        [HideInInspector]
        [JsonProperty]
        public string Type;

        public void GenerateData()
        {
            Type = GetType().Name;
            OnGenerateData();
        }

        /// <summary>
        /// With KeyName empty, a BoxColliderInfo returns BoxColliderInfo.
        /// </summary>
        public virtual string GetKeyName()
        {
            if (string.IsNullOrEmpty(KeyName))
            {
                return GetType().Name;
            }
            return KeyName;
        }

        protected virtual void OnGenerateData()
        {

        }
    }
}
