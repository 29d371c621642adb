/*
 * Builds a cross-promotion web view from the loaded localCrossModuleData list and grants gold once
 * for each partner game installed after this app. createWebviewNew waits in a coroutine until
 * isDataLoad is true. It then reads the stored reward flags from PlayerPrefs, checks each partner
 * package, and creates the web view, whose page-load callback fills an HTML table through
 * setHtmlScript. Tapping a row sends its list index back through the message callback, which opens
 * that game's link; the message "-1" or the Android back key closes the view. When the app regains
 * focus while the view is active, packages are checked again, so an install made in the store is
 * rewarded on return.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class WebviewManager : Singleton<WebviewManager>
{
    /// <summary>
    /// Package name of the running app, read from the Android module in Awake; it hides this app's
    /// own list entry and gives the baseline install time.
    /// </summary>
    public string bundleid;

    /// <summary>
    /// Created in setWebview and destroyed on close; it stays null until createWebviewNew has
    /// finished waiting for data.
    /// </summary>
    private WebViewObject webViewObject;

    AndroidJavaObject curActivity;
    /// <summary>
    /// Every native call goes through static methods on this class, which is given the current
    /// activity in Awake.
    /// </summary>
    AndroidJavaClass rewardAndroidClass;

    // 해당 보상 데이터가 있는지를 체크해서 한번만 보상하도록 변경
    Dictionary<string, int> rewardData;

    public delegate void DelegateRewardGold(int rewardGold);
    public delegate void DelegateWebviewClose();
    /// <summary>
    /// Both callbacks are supplied by the caller and invoked only when non-null.
    /// </summary>
    DelegateRewardGold onRewardGoldCallback;
    DelegateWebviewClose onWebviewCloseCallback;

    /// <summary>
    /// A partner game counts as newly installed only if its install time is greater than this
    /// value.
    /// </summary>
    public long currentAppInstallTime;

    /// <summary>
    /// SetContext is called first, so the getBundleId and install-time calls below run on the same
    /// class after the context is set.
    /// </summary>
    void Awake()
    {
        AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        curActivity = activityClass.GetStatic<AndroidJavaObject>("currentActivity");

        rewardAndroidClass = new AndroidJavaClass("com.mibemex.rewardmodule.RewardModuleActivity");
        rewardAndroidClass.CallStatic("SetContext", new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity"));

        // 설치된 패키지명 찾아오기
        bundleid = rewardAndroidClass.CallStatic<string>("getBundleId");
        currentAppInstallTime = getTargetGameInstallTime(bundleid);
    }

    void Update()
    {
        // The close callback runs before the view's GameObject is destroyed, matching the "-1"
        // path in the message handler.
        if (webViewObject != null && Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape))
        {
            if (onWebviewCloseCallback != null)
            {
                onWebviewCloseCallback();
            }
            Destroy(webViewObject.gameObject);
        }
    }

    public void setRewardGoldCallback(DelegateRewardGold callback)
    {
        onRewardGoldCallback = callback;
    }

    public void setWebviewCloseCallback(DelegateWebviewClose callback)
    {
        onWebviewCloseCallback = callback;
    }

    public long getTargetGameInstallTime(string bid)
    {
        // The native value is returned unchanged; callers only compare it with the < operator.
        long reValue = rewardAndroidClass.CallStatic<long>("installTimeFromPackageName", bid);
        return reValue;
    }

    public void sendReward(int gold)
    {
        // The toast text and the callback both receive the same gold amount that was passed in.
        rewardAndroidClass.CallStatic("ShowToastUI", "receive gold " + gold);
        if (onRewardGoldCallback != null)
        {
            onRewardGoldCallback(gold);
        }
    }

    /// <summary>
    /// Returns false only if the launch-intent lookup throws; otherwise it returns true, whether or
    /// not gold was granted. rewardData must already hold bundleId, so getRewardData has to run
    /// first.
    /// </summary>
    public bool packageCheck(string bundleId, int gold)
    {
        AndroidJavaObject mPackageManager = curActivity.Call<AndroidJavaObject>("getPackageManager");

        try
        {
            AndroidJavaObject mIntent = mPackageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleId);
        }
        catch (System.Exception)
        {
            return false;
        }

        long targetInstallTime = getTargetGameInstallTime(bundleId);
        // Example: this app installed at 1000, the partner at 5000 and flag 0 grants gold and sets
        // the flag to 1; any later check finds 1 and grants nothing, even after a reinstall.
        if (rewardData[bundleId] == 0 && currentAppInstallTime < targetInstallTime)
        {
            sendReward(gold);

            // 재설치 보상을 방지하기 위해서 설치완료된 게임에 대해서 정보 저장하기
            rewardData[bundleId] = 1;
            // The PlayerPrefs key is the bundle id itself, which is the same key getRewardData
            // reads.
            PlayerPrefs.SetInt(bundleId, 1);
        }

        return true;
    }

    /// <summary>
    /// Streams table markup piece by piece into the page's loadUnityData function: first a header
    /// table whose right cell sends -1 when clicked, then one row per partner game.
    /// </summary>
    public void setHtmlScript()
    {
        webViewObject.EvaluateJS("loadUnityData('<table border=5 bgcolor=\"#005b52\" bordercolor=\"#005b52\" style=\"width:100%;\" cellpadding=0 cellspacing=3 >')");

        webViewObject.EvaluateJS("loadUnityData(\"<tr ><td height=64  align='center' style='width:90%;background-repeat:no-repeat;background-size:100% 100%;' background='file:///android_asset/module_top.png' ></td>\")");
        webViewObject.EvaluateJS("loadUnityData(\"<td  onclick='Unity.call(-1)' align='center'  style='background-repeat:no-repeat;background-size:100% 100%;' background='file:///android_asset/X_BUTTON.png' ></td></tr>\")");

        webViewObject.EvaluateJS("loadUnityData('</table>')");


        webViewObject.EvaluateJS("loadUnityData('<table bgcolor=\"#005b52\" border=5 bordercolor=\"#005b52\" style=\"width:100%;\" cellpadding=3 cellspacing=3 >')");

        int dataCount = Singleton<BackendlessManager>.GetInstance.localCrossModuleData.Count;
        // dataI is written as the Unity.call argument, so the message handler parses it back as
        // the index into this same list, even when entries are skipped.
        for (int dataI = 0; dataI < dataCount; dataI++)
        {
            // 해당 번들이 자기가 가지고 있는 리스트는 출력하지 못하도록 조치!
            if    ((string)Singleton<BackendlessManager>.GetInstance.localCrossModuleData[dataI]["bundleId"] == bundleid)
            {
                continue;
            }

            string imageURI = Path.Combine(Application.persistentDataPath, (string)Singleton<BackendlessManager>.GetInstance.localCrossModuleData[dataI]["name"] + ".png");
            // The path is escaped because it lands inside a single-quoted HTML attribute within a
            // double-quoted script string.
            string webViewImageURI = encodeForHtmlInScript("file://" + imageURI);

            // 보상이 체크 되었다면 보상 받음
            if (rewardData[(string)Singleton<BackendlessManager>.GetInstance.localCrossModuleData[dataI]["bundleId"]] == 1)
            {
                webViewObject.EvaluateJS("loadUnityData(\"<tr  ><td    height=128 style='width:80%;background-repeat:no-repeat;background-size:100% 100%;' background='" + webViewImageURI + "'   ></td>\")");
                webViewObject.EvaluateJS("loadUnityData(\"<td align='center' style='background-repeat:no-repeat;background-size:100% 100%;' background='file:///android_asset/coin_black.png' ></td></tr>\")");
            }
            else
            {
                webViewObject.EvaluateJS("loadUnityData(\"<tr onclick='Unity.call(" + dataI + ")'><td    height=128 style='width:80%;background-repeat:no-repeat;background-size:100% 100%;' background='" + webViewImageURI + "'   ></td>\")");

                webViewObject.EvaluateJS("loadUnityData(\"<td align='center' style='background-repeat:no-repeat;background-size:100% 100%;' background='file:///android_asset/coin.png' >\")");
                webViewObject.EvaluateJS("loadUnityData(\"<p style='font-family:Arial;color:white;size:8px;'><b>" + encodeForHtmlInScript((string)Singleton<BackendlessManager>.GetInstance.localCrossModuleData[dataI]["gold"]) + "</b></p></td></tr>\")");
            }
        }

        webViewObject.EvaluateJS("loadUnityData('</table>')");
        // The view becomes visible only after every row has been sent.
        webViewObject.SetVisibility(true);
    }

    /// <summary>
    /// Replaces every character that could end the script string or the HTML attribute, plus
    /// backslash and line breaks, with an HTML entity, and copies all other characters unchanged.
    /// Null returns an empty string; for example, a'b becomes a&amp;#39;b.
    /// </summary>
    private static string encodeForHtmlInScript(string value)
    {
        if (value == null)
        {
            return string.Empty;
        }

        System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
        foreach (char c in value)
        {
            switch (c)
            {
                case '&': sb.Append("&amp;"); break;
                case '<': sb.Append("&lt;"); break;
                case '>': sb.Append("&gt;"); break;
                case '"': sb.Append("&quot;"); break;
                case '\'': sb.Append("&#39;"); break;
                case '\\': sb.Append("&#92;"); break;
                case '\n': sb.Append("&#10;"); break;
                case '\r': sb.Append("&#13;"); break;
                case '\u2028': sb.Append("&#8232;"); break;
                case '\u2029': sb.Append("&#8233;"); break;
                default: sb.Append(c); break;
            }
        }
        return sb.ToString();
    }

    public void createWebviewNew()
    {
        StartCoroutine(onDataLoadCheck());
    }

    public IEnumerator onDataLoadCheck()
    {
        // Checks once per frame for as long as isDataLoad stays false.
        while(Singleton<BackendlessManager>.GetInstance.isDataLoad == false)
        {
            yield return null;
        }

        // Order matters: getRewardData builds the dictionary that the next two steps index, and
        // packages are checked before the view exists, so newly rewarded rows already render as
        // claimed.
        getRewardData();
        getPackageData();
        setWebview();
    } 

    void getPackageData()
    {
        int dataCount = Singleton<BackendlessManager>.GetInstance.localCrossModuleData.Count;
        for (int dataI = 0; dataI < dataCount; dataI++)
        {
            // 해당 번들이 자기가 가지고 있는 리스트는 출력하지 못하도록 조치!
            if ((string)Singleton<BackendlessManager>.GetInstance.localCrossModuleData[dataI]["bundleId"] == bundleid)
            {
                continue;
            }

            // The return value is ignored; only the reward side effect is needed here.
            packageCheck((string)Singleton<BackendlessManager>.GetInstance.localCrossModuleData[dataI]["bundleId"], Singleton<BackendlessManager>.GetInstance.localCrossModuleData[dataI]["gold"].AsInt);
        }
    }

    void getRewardData()
    {
        int dataCount = Singleton<BackendlessManager>.GetInstance.localCrossModuleData.Count;
        // A fresh dictionary is built on each call. Every entry, including this app's own, gets a
        // key, which defaults to 0 when nothing is stored.
        rewardData = new Dictionary<string, int>();
        for (int dataI = 0; dataI < dataCount; dataI++)
        {
            string key = (string)Singleton<BackendlessManager>.GetInstance.localCrossModuleData[dataI]["bundleId"];
            rewardData[key] = PlayerPrefs.GetInt(key, 0);
        }
    }

    void setWebview()
    {
        // webview 생성
        var webViewGameObject = new GameObject("WebViewObject");
        webViewObject = webViewGameObject.AddComponent<WebViewObject>();
        // An empty message is ignored, "-1" closes the view, and any other message is parsed as a
        // list index whose link is opened.
        webViewObject.Init((msg) =>
        {
            if (string.IsNullOrEmpty(msg))
            {
                return;
            }

            if (msg == "-1")
            {
                if (onWebviewCloseCallback != null)
                {
                    onWebviewCloseCallback();
                }
                Destroy(webViewObject.gameObject);
            }
            else
            {
                Application.OpenURL((string)Singleton<BackendlessManager>.GetInstance.localCrossModuleData[int.Parse(msg)]["link"]);
            }
        },
        false,
        "Mozilla/5.0 (iPhone; CPU iPhone OS 7_1_2 like Mac OS X) AppleWebKit/537.51.2 (KHTML, like Gecko) Version/7.0 Mobile/11D257 Safari/9537.53",
        (msg) =>
        {
        },
        (msg) =>
        {
            // Runs after the page finishes loading, so loadUnityData exists before rows are
            // injected.
            setHtmlScript();
        },
        false);

        webViewObject.LoadURL("file:///android_asset/mibemexGame.html");
        webViewObject.SetMargins(0, 0, 0, 0);
    }

    void OnApplicationFocus(bool hasFocus)
    {
        // 광고 표시 실패한 경우, webviewObject가 참조하는 게임오브젝트가 삭제되었기 때문에 에러 대응
        // 에러가 발생한 경우에는 웹뷰 패키지 체크를 스킵
        var iswebViewObject = webViewObject != null && webViewObject.isActiveAndEnabled;
        if (hasFocus && iswebViewObject == true)
        {
            // Rechecks all partners so an install made in the store is rewarded when the player
            // returns to the app.
            getPackageData();
        }
    }
}
