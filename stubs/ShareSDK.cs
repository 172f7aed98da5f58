// Stand-in for ShareSDK for Unity (cn.sharesdk.unity3d): share and authorize answer at once, with Success,
// through the handler the code set, and log what was shared.
using System.Collections;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public enum PlatformType { Facebook, FacebookMessenger, QQ, WeChat }

    public enum ResponseState { Success, Fail, Cancel }

    public class ContentType
    {
        public const int Webpage = 4;
    }

    public class ShareContent
    {
        internal readonly Hashtable fields = new Hashtable();

        public void SetText(string text) { fields["text"] = text; }
        public void SetImagePath(string imagePath) { fields["imagePath"] = imagePath; }
        public void SetTitle(string title) { fields["title"] = title; }
        public void SetUrl(string url) { fields["url"] = url; }
        public void SetUrlDescription(string urlDescription) { fields["urlDescription"] = urlDescription; }
        public void SetShareType(int shareType) { fields["shareType"] = shareType; }
    }

    public class ShareSDK : MonoBehaviour
    {
        public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);

        public EventHandler shareHandler;
        public EventHandler authHandler;
        int lastReqID;

        public int ShowPlatformList(PlatformType[] platforms, ShareContent content, int x, int y)
        {
            PlatformType type = platforms != null && platforms.Length > 0 ? platforms[0] : PlatformType.WeChat;
            Debug.Log("ShareSDK share to " + type + ": " + MiniJSON.jsonEncode(content.fields));
            return Answer(shareHandler, type);
        }

        public int Authorize(PlatformType platform)
        {
            Debug.Log("ShareSDK authorize " + platform);
            return Answer(authHandler, platform);
        }

        int Answer(EventHandler handler, PlatformType type)
        {
            int reqID = ++lastReqID;
            if (handler != null) handler(reqID, ResponseState.Success, type, new Hashtable());
            return reqID;
        }
    }
}
