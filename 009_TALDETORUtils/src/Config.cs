/*
 * Holds mutable static settings shared across the program. DataProvider reads SleepInterval as the
 * pause in milliseconds between polling requests, and reads it anew each cycle, so a change
 * applies to the next pause.
 */
using TALDETOR.DataModels;

namespace TALDETOR.Utils
{
    public static class Config
    {
        // 请求服务器时间控制
        public static int SleepInterval = 500;
        
        // 最大同时开启几个走势图窗口
        public static int MaxChartCount = 4;
        
        public static bool EnableVoice = true;
        
        public static bool ShowAnnounceOnSetup = true;
        
        public static bool EnableLock = false;
        
        public static int LockTick = -1;

        public static ChartPreference DefaultChartPreference = new ChartPreference();
    }
}
