// Stand-in for the StartApp ads SDK: each call is printed, no ad is shown, and the back key gets
// no exit ad.
using System;

namespace StartApp
{
    public static class StartAppWrapper
    {
        public enum BannerType
        {
            AUTOMATIC
        }

        public enum BannerPosition
        {
            TOP
        }

        public static void init()
        {
            Console.WriteLine("StartApp: init");
        }

        public static void loadAd()
        {
            Console.WriteLine("StartApp: loadAd");
        }

        public static void addBanner(BannerType type, BannerPosition position)
        {
            Console.WriteLine("StartApp: addBanner " + type + " " + position);
        }

        public static void showSplash()
        {
            Console.WriteLine("StartApp: showSplash");
        }

        public static void showAd()
        {
            Console.WriteLine("StartApp: showAd");
        }

        public static bool onBackPressed(string gameObjectName)
        {
            Console.WriteLine("StartApp: onBackPressed " + gameObjectName);
            return false;
        }
    }
}
