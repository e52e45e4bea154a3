// Stand-in for the publisher's plugin (Wazzapps): an ad stand-in that shows no ads (an interstitial is a log line, a
// rewarded video is reported watched), and localisation from the game's translation file (ID=text lines).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Wazzapps
{
    public class AdsPlugin
    {
        public bool IsRewardedVideoLoaded => true;
        public void ShowInterstitial() => Debug.Log("Interstitial shown");

        public void ShowRewardedVideoAd(Action<bool> onFinished)
        {
            Debug.Log("Rewarded video shown");
            onFinished(true);
        }
    }

    public static class WazzappsLocator
    {
        static readonly AdsPlugin plugin = new AdsPlugin();
        public static AdsPlugin getPlugin() => plugin;
    }

    public static class Localizator
    {
        static Dictionary<string, string> texts;

        /// <summary>The text for the ID in Localization.txt beside the program; an unknown ID comes back as it is.</summary>
        public static string Translate(string id)
        {
            texts ??= File.ReadLines(Path.Combine(AppContext.BaseDirectory, "Localization.txt"))
                .Where(line => line.Contains('='))
                .ToDictionary(line => line.Substring(0, line.IndexOf('=')), line => line.Substring(line.IndexOf('=') + 1));
            return id != null && texts.TryGetValue(id, out var text) ? text : id;
        }
    }

    public class LocalizeText : MonoBehaviour
    {
        public void SetNewID(string id) => GetComponent<Text>().text = Localizator.Translate(id);
    }
}
