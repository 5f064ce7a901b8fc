/*
 * Stand-in for Unity Ads' ShowOptions: the callback that receives the result of a show.
 */
using System;

namespace UnityEngine.Advertisements
{
    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }
}
