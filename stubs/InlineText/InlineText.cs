/*
 * Stand-in for the InlineText plug-in component: a Text whose links, written
 * <a href=NAME>label</a>, are numbered in order from 0. No renderer is rebuilt, so the host
 * reports a click on a link by calling ClickLink with its number (for example with SendMessage);
 * that raises OnHrefClick with the link's name and number.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class InlineText : Text
{
    public class HrefClickEvent : UnityEvent<string, int>
    {
    }

    private static readonly Regex Link = new Regex("<a href=([^>]+)>(.*?)</a>", RegexOptions.Singleline);

    public HrefClickEvent OnHrefClick = new HrefClickEvent();

    public void ClickLink(int linkIndex)
    {
        MatchCollection links = Link.Matches(text ?? string.Empty);
        if (linkIndex < 0 || linkIndex >= links.Count)
        {
            Debug.Log("InlineText has no link " + linkIndex + ", it has " + links.Count);
            return;
        }
        OnHrefClick.Invoke(links[linkIndex].Groups[1].Value, linkIndex);
    }
}
