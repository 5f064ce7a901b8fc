/*
 * Stand-in for the ShareSDK plug-in's ShareSDK component. Nothing leaves the device: a share is
 * printed and answered through shareHandler, Success when it could be sent (its image file exists,
 * or its mini-program user name and path are set) and Fail otherwise. The platform list "picks"
 * the first offered platform that the content does not hide.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public class ShareSDK : MonoBehaviour
    {
        public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);

        public EventHandler authHandler;
        public EventHandler shareHandler;
        public EventHandler showUserHandler;
        public EventHandler getFriendsHandler;
        public EventHandler followFriendHandler;

        private int lastReqID;

        public void ShowPlatformList(PlatformType[] platforms, ShareContent content, int x, int y)
        {
            PlatformType[] offered = platforms;
            if (offered == null)
            {
                offered = (PlatformType[])Enum.GetValues(typeof(PlatformType));
            }
            foreach (PlatformType platform in offered)
            {
                if (!content.Hides(platform))
                {
                    Debug.Log("[ShareSDK] platform list at (" + x + ", " + y + "), sharing to " + platform);
                    ShareContent(platform, content);
                    return;
                }
            }
            Debug.Log("[ShareSDK] platform list at (" + x + ", " + y + ") has no platform to share to");
            Fail(++lastReqID, offered.Length > 0 ? offered[0] : default(PlatformType), "ShowPlatformList", "every platform is hidden");
        }

        public void ShareContent(PlatformType type, ShareContent content)
        {
            int reqID = ++lastReqID;
            ShareContent sent = content.For(type);
            Debug.Log("[ShareSDK] share #" + reqID + " to " + type + ": " + MiniJSON.jsonEncode(sent.Fields));

            string imagePath = sent.Get("imagePath");
            bool imageExists = !string.IsNullOrEmpty(imagePath) && File.Exists(imagePath);
            bool miniProgramSet = !string.IsNullOrEmpty(sent.Get("miniProgramUserName"))
                && !string.IsNullOrEmpty(sent.Get("miniProgramPath"));
            if (imageExists || miniProgramSet)
            {
                if (shareHandler != null)
                {
                    shareHandler(reqID, ResponseState.Success, type, new Hashtable(sent.Fields));
                }
            }
            else if (string.IsNullOrEmpty(imagePath))
            {
                Fail(reqID, type, "ShareContent", "no image path and no mini-program user name and path");
            }
            else
            {
                Fail(reqID, type, "ShareContent", "image file not found: " + imagePath);
            }
        }

        public Hashtable GetAuthInfo(PlatformType type)
        {
            // Nothing is ever authorized here, so there is no account information to give.
            return new Hashtable();
        }

        private void Fail(int reqID, PlatformType type, string method, string msg)
        {
            if (shareHandler != null)
            {
                Hashtable data = new Hashtable();
                data["stack"] = "cn.sharesdk.unity3d.ShareSDK." + method + "(" + type + ")";
                data["msg"] = msg;
                shareHandler(reqID, ResponseState.Fail, type, data);
            }
        }
    }
}
