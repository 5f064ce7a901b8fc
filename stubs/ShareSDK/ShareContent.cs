/*
 * Stand-in for the ShareSDK plug-in's ShareContent: the fields of a share, kept in a table, plus
 * per-platform replacement contents set with SetShareContentCustomize.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace cn.sharesdk.unity3d
{
    public class ShareContent
    {
        internal readonly Hashtable Fields = new Hashtable();
        private readonly Dictionary<PlatformType, ShareContent> customized = new Dictionary<PlatformType, ShareContent>();

        public void SetTitle(string title)
        {
            Fields["title"] = title;
        }

        public void SetText(string text)
        {
            Fields["text"] = text;
        }

        public void SetUrl(string url)
        {
            Fields["url"] = url;
        }

        public void SetTitleUrl(string titleUrl)
        {
            Fields["titleUrl"] = titleUrl;
        }

        public void SetSite(string site)
        {
            Fields["site"] = site;
        }

        public void SetSiteUrl(string siteUrl)
        {
            Fields["siteUrl"] = siteUrl;
        }

        public void SetComment(string comment)
        {
            Fields["comment"] = comment;
        }

        public void SetImagePath(string imagePath)
        {
            Fields["imagePath"] = imagePath;
        }

        public void SetThumbImageUrl(string thumbImageUrl)
        {
            Fields["thumbImageUrl"] = thumbImageUrl;
        }

        public void SetShareType(int shareType)
        {
            Fields["shareType"] = shareType;
        }

        public void SetHidePlatforms(string[] platforms)
        {
            Fields["hidePlatforms"] = platforms;
        }

        public void SetMiniProgramPath(string path)
        {
            Fields["miniProgramPath"] = path;
        }

        public void SetMiniProgramUserName(string userName)
        {
            Fields["miniProgramUserName"] = userName;
        }

        public void SetMiniProgramHdThumbImage(string image)
        {
            Fields["miniProgramHdThumbImage"] = image;
        }

        public void SetMiniProgramWithShareTicket(bool withTicket)
        {
            Fields["miniProgramWithShareTicket"] = withTicket;
        }

        public void SetMiniProgramType(int type)
        {
            Fields["miniProgramType"] = type;
        }

        public void SetShareContentCustomize(PlatformType platform, ShareContent content)
        {
            customized[platform] = content;
        }

        // The content that is sent to the platform: its customized content if it has one.
        internal ShareContent For(PlatformType platform)
        {
            ShareContent content;
            return customized.TryGetValue(platform, out content) ? content : this;
        }

        internal string Get(string key)
        {
            return Fields[key] as string;
        }

        // Hidden platforms are given as the platforms' numbers written as strings.
        internal bool Hides(PlatformType platform)
        {
            string[] hidden = Fields["hidePlatforms"] as string[];
            return hidden != null && Array.IndexOf(hidden, ((int)platform).ToString()) >= 0;
        }
    }
}
