/*
 * Shows the splash for SplashTime seconds while the first scene loads additively in the
 * background. It then lets that scene activate and unloads whichever scene is active afterwards.
 */
using System.Collections;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashController : MonoBehaviour
{
    //加载场景的名称
    public string FirstSceneNameToLoad;

    //显示启动页面的时间，以秒为单位
    [System.NonSerialized]
    public int SplashTime = 2;
    // Use this for initialization
    void Start()
    {
        Logger.LogFormat("thread id in start = {0}", Thread.CurrentThread.ManagedThreadId);
        StartCoroutine(LoadScene());
    }

    /// <summary>
    /// Runs as a coroutine on the main thread, so the waits below never block rendering.
    /// </summary>
    IEnumerator LoadScene()
    {
        Logger.LogFormat("thread id in load scene = {0}", Thread.CurrentThread.ManagedThreadId);

        //异步读取场景                  加载场景 选择打开模式叠加;
        AsyncOperation operation = SceneManager.LoadSceneAsync(FirstSceneNameToLoad, LoadSceneMode.Additive);
        //阻止当加载完成自动切换
        operation.allowSceneActivation = false;          
        Logger.LogFormat("to load first scene, scene name={0}", FirstSceneNameToLoad);
        //等待的时间
        yield return new WaitForSeconds(SplashTime);

        //设置完允许场景跳转后跳转到第一个场景
        operation.allowSceneActivation = true;
        // Resumes only once the load, now allowed to activate, has finished.
        yield return operation;
        Logger.LogFormat("first scene load done, active scene name={0}", SceneManager.GetActiveScene().name);
        // Additive loading leaves the active scene unchanged, so this unloads the splash scene
        // itself.
        SceneManager.UnloadScene(SceneManager.GetActiveScene().name);
    }
}
