/*
 * Holds the plain public fields a floating window is built from: three text contents, a background
 * type, a floating speed and a wait timeout.
 */
using System.Diagnostics;
using Code.Settings;
using Code.Settings.TemplateData;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Assets.Code.Views.FloatingWindow
{
    public class FloatingWindowContext
    {
        public string Content;
        public string Content2;
        public string Content3;
        public FloatingWindowType BackgroundType;
        public float FloatingSpeed;
        public float WaitTimeOut;
    }
}
