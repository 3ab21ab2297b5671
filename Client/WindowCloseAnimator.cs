/*
 * Delays a window's close until its exit animation ends. With an Animator it fires the NeedOut
 * trigger and keeps the close callback, which HandleWindowClose runs once; without one the
 * callback runs at once. If HandleWindowClose is never called, WindowManager never unloads the
 * scene.
 */
using System;
using Assets.Code.Core.Window;
using UnityEngine;
using Animator = UnityEngine.Animator;

public class WindowCloseAnimator :  MonoBehaviour , IWindowClosingHandler
{
    public Animator Animator;
    public Action finishHanlder = null;
    public void OnWindowClosed(Action handler)
    {
        if (Animator != null)
        {
            this.finishHanlder = handler;
            this.Animator.SetTrigger("NeedOut");
        }
        else
        {
            handler();
        }
    }

    public void HandleWindowClose()
    {
        if (finishHanlder != null)
        {
           finishHanlder();
           finishHanlder = null;
        }
    }


    void Start()
    {
    }
}
