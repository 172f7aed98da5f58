/*
 * Connects the game to an Android host activity, sending named requests to it and routing the JSON
 * replies to a handler chosen by operation code. Awake stores the single instance, keeps it across
 * scene loads and runs Init, which looks up the current activity and registers one controller for
 * each of four operation codes. Requests go out through SendMessageToAndroid, which only reaches
 * the activity on Android. Replies come back through OnOperationResponce, which parses them into
 * ResponceMessage and hands them to the matching controller. Each controller then calls its own
 * OnSucceed or OnFailed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ObtaLor
{
    public class JalreRiaSdk : MonoBehaviour
    {
        public static JalreRiaSdk instance;
        private AndroidJavaClass unityClass;
        private AndroidJavaObject currActivity;
        /// <summary>
        /// Guards Init against running twice; a second run would call Dictionary.Add with keys
        /// already present and throw.
        /// </summary>
        bool isInit;
        // 根据OpCode知道操作类型
        Dictionary<int, JalreRiaSdkControllerBase> dicControllers = new Dictionary<int, JalreRiaSdkControllerBase>();


        void Awake()
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            Init();
        }

        void Init()
        {
            // Init can be reached from both Awake and GetControllerById, so the flag makes
            // whichever runs second do nothing.
            if (isInit)
            {
                return;
            }

            if (Application.platform == RuntimePlatform.Android)
            {
                unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                // Off Android currActivity stays null; SendMessageToAndroid returns before using
                // it on other platforms.
                currActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
            }

            // 添加支持操作
            dicControllers.Add((int)OpCode.RequestLogin, new JalreRiaSdkLoginController(this));
            dicControllers.Add((int)OpCode.RequestPay, new JalreRiaSdkPayController(this));
            dicControllers.Add((int)OpCode.RequestCheckOrderList, new JalreRiaSdkPayInfoController(this));
            dicControllers.Add((int)OpCode.RequestAD, new JalreRiaSdkADController(this));
            isInit = true;
        }

        public JalreRiaSdkControllerBase GetControllerById(int id)
        {
            if (!isInit)
            {
                Init();
            }
            // 获取字典里的值,没有返回null
            return dicControllers.TryGet(id);
        }

        // 向SDK发送操作请求
        public void SendMessageToAndroid(string methodName, params string[] para)
        {
            Debug.Log("向SDk发送" + methodName + "请求！para:" + string.Join("-", para));
            // The request is still logged in the editor and on other platforms, but nothing is
            // sent.
            if (Application.platform != RuntimePlatform.Android)
            {
                return;
            }
            // 调用方法
            currActivity.Call(methodName, para);
        }

        public void ExitGame()
        {
            SendMessageToAndroid("ExitGame");
        }

        // 响应
        public void OnOperationResponce(string returnStr)
        {
            Debug.Log("得到Sdk端的响应:" + returnStr);
            // JsonUtility fills fields by name, so the reply must use the keys opCode, status and
            // msg.
            ResponceMessage responce = JsonUtility.FromJson<ResponceMessage>(returnStr);
            JalreRiaSdkControllerBase operation;
            // An unregistered opCode leaves operation null, which leads to the error log below.
            dicControllers.TryGetValue(responce.opCode, out operation);

            if (operation != null)
            {
                operation.OnOperationResponse(responce);
            }
            else
            {
                Debug.LogError("没有找到该opCode:" + responce.opCode + "!");
            }
        }

        /// <summary>
        /// Posts the token and its source as form fields through a GameTools.HttpPost coroutine;
        /// the reply text is only logged, and nothing is returned or stored.
        /// </summary>
        public void SessionVerify(string _pAuthToken, string _pFrom)
        {
            string url = "https://usrsys.vivo.com.cn/sdk/user/auth.do";
            WWWForm form = new WWWForm();
            form.AddField("authtoken", _pAuthToken);
            form.AddField("from", _pFrom);

            StartCoroutine(GameTools.HttpPost(url, form,
                (www) =>
                {
                    Debug.Log(www.text);
                }, null));
        }

        // 漏单处理
        public void CheckOrderList()
        {
            Debug.LogError("开始漏单处理CheckOrderList！");
            SendMessageToAndroid("CheckOrderList");
        }
    }

    /// <summary>
    /// Marked serializable so that JsonUtility can fill its public fields.
    /// </summary>
    [System.Serializable]
    public class ResponceMessage
    {
        public int opCode;
        public int status;
        public string msg;
    }
    /// <summary>
    /// Subclasses supply the success and failure handlers, and each receives the SDK instance
    /// through the constructor.
    /// </summary>
    public abstract class JalreRiaSdkControllerBase
    {
        public JalreRiaSdk jalreRiaSdk;

        // 操作成功
        public abstract void OnSucceed(string msg);

        // 操作失败
        public abstract void OnFailed(string msg);

        public JalreRiaSdkControllerBase(JalreRiaSdk jalreRiaSdk)
        {
            this.jalreRiaSdk = jalreRiaSdk;
        }

        // 响应
        public virtual void OnOperationResponse(ResponceMessage responceMessage)
        {
            // Only a status of exactly 0 counts as success; any other value, negative included,
            // goes to OnFailed.
            if (responceMessage.status == 0)
            {
                OnSucceed(responceMessage.msg);
            }
            else
            {
                OnFailed(responceMessage.msg);
            }
        }
    }
}
