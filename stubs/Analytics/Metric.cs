// Stand-in for the analytics service: each event is written to the log.
using UnityEngine;

namespace Disney.MobileNetwork
{
    public enum ENavigation
    {
        SPLASH_SCREEN,
        MOPUB,
        AD_COLONY
    }

    public static class Metric
    {
        public static void Init()
        {
            Debug.Log("Metric: init");
        }

        public static void PageView(ENavigation _page)
        {
            Debug.Log("Metric: page view " + _page);
        }

        public static void FTUE(int _step, string _name)
        {
            Debug.Log("Metric: FTUE " + _step + " " + _name);
        }
    }
}
