/*
 * Runs client startup. Start launches the config-loading coroutine and the version check together.
 * Each HTTP fetch wraps an HttpRequestHelper in a Task whose callback is GetHttpResult. A
 * coroutine polls task.State until it reaches 2, then reads the result from the helper.
 * CheckVersion parses UpdateVersionInfo and either offers an update or moves on to GetServerList.
 * InitServerList loads the server list and registers ping tasks with LoadingManager. When loading
 * ends, OnLoadingFinshed opens the login and top bar windows. Each failure shows an Exit/Retry
 * choice, and Retry reruns that same step.
 */
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Security;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using Assets.Code.Control;
using Assets.Code.Core;
using Assets.Code.Settings;
using Assets.Code.Utils;
using Newtonsoft.Json;
using SmartLocalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 处理：
/// *初始化配置
/// *检查更新
/// *获得服务器列表
/// </summary>
public class FirstLoadingWindowController : MonoBehaviour
{
    public Text LoadingText;

    private ModalPanel _modalPanel;
    private UpdateVersionInfo _versionInfo;

    /// <summary>
    /// The value is in seconds and is multiplied by 1000 for the request helper.
    /// </summary>
    public int HttpTimeOut = 30;

    //初始化，加载策划表
    void Start()
    {
        _modalPanel = ModalPanel.Instance();

        // StartCoroutine runs InitResource up to its first yield right away, so GameSettings.Load
        // has finished before GetNewVerison reads GameSettings.ServerUrlConfig.
        StartCoroutine(InitResource(0.01f));

        GetNewVerison();
    }

    private void OnDestroy()
    {
    }

    //读取一些配置文件
    private IEnumerator InitResource(float delay)
    {
        GameSettings.Load();
        // The remaining loaders run only after this delay, while the version request is already
        // under way.
        yield return new WaitForSeconds(delay);
        RawDataManager.Instance.Init();
        ProductSetting.Instance.Load();
        NameSetting.Instance.Init();
        PlayerSettings.LoadSettings();
    }

    private void GetNewVerison()
    {
        // This sets the process-wide callback, which accepts a certificate only when there are no
        // SSL policy errors.
        ServicePointManager.ServerCertificateValidationCallback = TrustCertificate;

        HttpRequestHelper helper = new HttpRequestHelper
        {
            Url = GameSettings.ServerUrlConfig.VersionURL
        };

        Task task = new Task
        {
            WaitCallback = GetHttpResult,
            Param = helper
        };

        Task.RunTask(task);
        StartCoroutine(CheckVersion(task));
    }

    //从服务器获得服务器列表
    private void GetServerList()
    {
        // Closes any open choice panel, for example after the Retry or Not now button.
        ModalPanel.Instance().ClosePanel();

        Logger.LogFormat("start get server list");

        ServicePointManager.ServerCertificateValidationCallback = TrustCertificate;

        HttpRequestHelper helper = new HttpRequestHelper
        {
            Url = GameSettings.ServerUrlConfig.ServerConfigURL
        };

        Task task = new Task
        {
            WaitCallback = GetHttpResult,
            Param = helper
        };

        Task.RunTask(task);
        StartCoroutine(InitServerList(task));
    }

    private void Exit()
    {
        Application.Quit();
    }

    public void OnLoadingFinshed()
    {
        Logger.Log("Loading finished");
        // The handler is removed because a successful retry adds it again at the subscribe line
        // below.
        LoadingManager.Instance.OnLoadingEnd -= OnLoadingFinshed;
        // LoginWindow is opened in Single mode and TopBarWindow is added on top of it.
        WindowManager.Instance.OpenWindow("LoginWindow", null, null, null, LoadSceneMode.Single);
        WindowManager.Instance.OpenWindow("TopBarWindow", null, null, null, LoadSceneMode.Additive);
    }

    private IEnumerator InitServerList(Task task)
    {
        LoadingText.text = LanguageManager.Instance.GetTextValue("FL_Phase3Text"); //正在获取服务器列表

        while (task.State != 2)
        {
            // Waits one frame between checks of the task state.
            yield return 0;
        }

        HttpRequestHelper helper = task.Param as HttpRequestHelper;
        // Any code other than OK fails this step, including the RequestTimeout that GetHttpResult
        // sets for every exception.
        if (helper.Code != HttpStatusCode.OK)
        {
            string message = string.Format("{0}.\n({1}.'{2}')", LanguageManager.Instance.GetTextValue("FL_Phase4Text"),
                helper.Code, helper.ErrorMsg); //获得游戏列表失败
            Logger.LogWarningFormat("fail to get response from server, {0}", helper.ErrorMsg);
            LoadingText.text = message;

            // Retry calls GetServerList, which starts a new Task and a new polling coroutine.
            _modalPanel.Choice(LanguageManager.Instance.GetTextValue("ModelChoiceTitle1"), Exit, GetServerList, "Exit",
                "Retry", string.Empty, null, true);

            yield break;
        }

        string responseFromServer = helper.ResultString;

        NetworkManager.Instance.LoadServerListConfig(responseFromServer);

        var serverDict = NetworkManager.Instance.GetNetworkServerList(false);
        // On a null list the raw response is logged and no loading starts, but the window is still
        // closed below.
        if (serverDict == null)
        {
            Logger.LogWarning(responseFromServer);
        }
        else
        {
            LoadingText.text = LanguageManager.Instance.GetTextValue("FL_Phase5Text"); //正在连接服务器
            List<NetworkServer> lastServerList;
            // Pings for the last-used server are registered first. The loop below then adds every
            // other server and skips that key, so those pings aren't registered twice.
            if (serverDict.TryGetValue(PlayerSettings.Instance.ServerId, out lastServerList))
            {
                foreach (var networkServer in lastServerList)
                {
                    LoadingManager.Instance.RegisterTask(NetworkManager.Instance.Ping(networkServer));
                }
            }

            foreach (var v in serverDict)
            {
                if (v.Key == PlayerSettings.Instance.ServerId)
                {
                    continue;
                }
                foreach (var networkServer in v.Value)
                {
                    LoadingManager.Instance.RegisterTask(NetworkManager.Instance.Ping(networkServer));
                }
            }

            LoadingManager.Instance.OnLoadingEnd += OnLoadingFinshed;
            LoadingManager.Instance.StartLoading();
        }

        WindowManager.Instance.CloseWindow("FirstLoadingWindow", null);
    }

    private static bool TrustCertificate(object sender, X509Certificate x509Certificate,
        X509Chain x509Chain, SslPolicyErrors sslPolicyErrors)
    {
        return sslPolicyErrors == SslPolicyErrors.None;
    }

    private void GetHttpResult(object state)
    {
        var request = state as HttpRequestHelper;
        if (request == null)
        {
            return;
        }
        try
        {
            // Continue marks the request as in flight, replacing the helper's initial Accepted. OK
            // is set only after the whole body has been read.
            request.Code = HttpStatusCode.Continue;
            var response = HttpWebResponseUtils.CreateGetHttpResponse(request.Url, HttpTimeOut*1000);
            var stream = response.GetResponseStream();
            var readerStream = new System.IO.StreamReader(stream);
            request.ResultString = readerStream.ReadToEnd();
            request.Code = HttpStatusCode.OK;
            request.ErrorMsg = "ok";
        }
        catch (System.Exception e)
        {
            Logger.LogWarningFormat("fail to check new version, {0}", e);
            // Every exception is reported as RequestTimeout, whatever its cause, with the
            // exception message kept in ErrorMsg.
            request.Code = HttpStatusCode.RequestTimeout;
            request.ErrorMsg = e.Message;
        }
    }

    private IEnumerator CheckVersion(Task task)
    {
        LoadingText.text = LanguageManager.Instance.GetTextValue("FL_Phase1Text"); //正在检查版本更新

        while (task.State != 2)
        {
            yield return 0;
        }

        HttpRequestHelper helper = task.Param as HttpRequestHelper;

        if (helper.Code != HttpStatusCode.OK)
        {
            string message = string.Format("{0}.\n({1}.'{2}')", LanguageManager.Instance.GetTextValue("FL_Phase2Text"),
                helper.Code, helper.ErrorMsg); //检查更新失败

            _modalPanel.Choice(LanguageManager.Instance.GetTextValue("ModelChoiceTitle2"), Exit, GetNewVerison, "Exit",
                "Retry", string.Empty, null, true);
            Logger.LogFormat("fail to check new version, {0}", helper.ErrorMsg);
            LoadingText.text = message;
            yield break;
        }

        try
        {
            var responseFromServer = helper.ResultString;

            // A response that fails to parse shows the same retry dialog as a failed request.
            _versionInfo = JsonConvert.DeserializeObject<UpdateVersionInfo>(responseFromServer);
        }
        catch (System.Exception e)
        {
            string message = string.Format("{0}.\n('{1}')", LanguageManager.Instance.GetTextValue("FL_Phase2Text"),
                e.Message); //检查更新失败

            _modalPanel.Choice(LanguageManager.Instance.GetTextValue("ModelChoiceTitle2"), Exit, GetNewVerison, "Exit",
                "Retry", string.Empty, null, true);
            Logger.LogFormat("fail to check new version, {0}", message);
            LoadingText.text = message;
            yield break;
        }



        // Only a strictly newer version triggers an update prompt. An equal or older one continues
        // to the server list.
        if (_versionInfo.NewVersion > GameSettings.ServerUrlConfig.UpdateVersion)
        {
            Logger.LogFormat("new version found, version={0}, force={1}, url={2}", _versionInfo.NewVersion, _versionInfo.ForceUpdate, _versionInfo.UpdateUrl);
            // A forced update offers only the Update button. The optional prompt's Not now button
            // continues to GetServerList.
            if (_versionInfo.ForceUpdate)
            {
                _modalPanel.Choice(LanguageManager.Instance.GetTextValue("ModelChoiceTitle3"), GoToUpdateUrl, "Update", string.Empty, null, false); //有游戏更新，请点击更新游戏
            }
            else
            {
                _modalPanel.Choice(LanguageManager.Instance.GetTextValue("ModelChoiceTitle4"), GetServerList, GoToUpdateUrl, "Not now", "Update", string.Empty, null, false); //有游戏更新，请点击更新游戏
            }
        }
        else
        {
            GetServerList();
        }

        yield return 0;
    }

    public void GoToUpdateUrl()
    {
        Logger.LogFormat("update, open url {0}", _versionInfo.UpdateUrl);
        Application.OpenURL(_versionInfo.UpdateUrl);
    }
}
