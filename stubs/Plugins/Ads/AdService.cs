// Stand-in for the ad network's SDK: there is no ad service here, so no ad is ever ready, and showing one
// reports at once (next frame) that it failed.
using System;
using UnityEngine;

namespace Ads
{
    public enum ShowResult { Finished, Skipped, Failed }

    public static class AdService
    {
        public static bool IsReady(string placement) { return false; }

        public static void Show(string placement, Action<ShowResult> onResult)
        {
            Engine.NextFrame(() => onResult?.Invoke(ShowResult.Failed));
        }
    }
}
