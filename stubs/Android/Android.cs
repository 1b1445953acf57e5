// Stand-in for the Android side, which is not on these machines: the activity, the ad network, alerts,
// the store's rating page and the permission prompt. Each plug-in class keeps the object name its wrapper
// hands it and answers through UnitySendMessage; the host part sets what the device would decide.
using System;
using System.Collections.Generic;
using com.unity3d.player;

namespace com.common.android
{
    public class LaunchActivity
    {
        public static LaunchActivity actInstance;
        public bool isUnityReady;
        public bool isFinishing;

        // Android creates the activity before Unity starts.
        public LaunchActivity()
        {
            actInstance = this;
        }

        public void unityIsReady() => isUnityReady = true;

        public void quitGame()
        {
            isFinishing = true;
            Console.WriteLine("LaunchActivity: finishing");
        }
    }

    public class AdsManager
    {
        // The ad types the network has filled; the host adds to it.
        public static readonly HashSet<int> filled = new HashSet<int>();
        public static string gameObjectName;
        private readonly HashSet<int> onScreen = new HashSet<int>();

        public void setGameObjectName(string name) => gameObjectName = name;

        public bool showAd(int type)
        {
            if (!filled.Remove(type))
            {
                return false;
            }
            onScreen.Add(type);
            Console.WriteLine("AdsManager: showing ad " + type);
            UnityPlayer.UnitySendMessage(gameObjectName, "OnAdsExpanded", "{\"ad_type\":" + type + "}");
            return true;
        }

        public void removeAd(int type)
        {
            filled.Remove(type);
            if (onScreen.Remove(type))
            {
                UnityPlayer.UnitySendMessage(gameObjectName, "OnAdsCollapsed", "{\"ad_type\":" + type + "}");
            }
        }
    }

    public class InternalSDK
    {
        public static string gameObjectName;
        public static string lastAlert;

        public void setGameObjectNameForInternal(string name) => gameObjectName = name;

        public void popAlertDialog(string message)
        {
            lastAlert = message;
            Console.WriteLine("Alert: " + message);
        }

        // Opens the store's rating page.
        public void rateUs()
        {
            RateTool.rated = true;
            UnityPlayer.UnitySendMessage(gameObjectName, "willShowStoreProductViewController", "");
        }
    }

    public class RateTool
    {
        public static string gameObjectName;
        public static bool rated;

        public void setGameObjectNameForRT(string name) => gameObjectName = name;

        public bool hasRated() => rated;
    }

    public class RuntimePermission
    {
        public static string gameObjectName;
        // What the user allows; the host sets it.
        public static long allowed;

        public void setGameObjectName(string name) => gameObjectName = name;

        public void requestRuntimePermissions(int requestCode, long permissions)
        {
            Console.WriteLine("RuntimePermission: request " + requestCode + " for " + permissions);
            bool granted = (permissions & allowed) == permissions;
            UnityPlayer.UnitySendMessage(gameObjectName, granted ? "onPermissionGranted" : "onPermissionDenied", requestCode.ToString());
        }
    }

    // The store's and the share sheet's results are messages that the host sends.
    public class IAP
    {
        public static string gameObjectName;

        public void setGameObjectNameForIAP(string name) => gameObjectName = name;
    }

    public class NewsBlast
    {
        public static string gameObjectName;

        public void setGameObjectNameForNB(string name) => gameObjectName = name;
    }

    public class Share
    {
        public static string gameObjectName;

        public void setGameObjectNameForShare(string name) => gameObjectName = name;
    }
}
