namespace IP_Utility.Andriod
{
    // Android 設備 HTTP/JSON API 的資料 (CUrl.Android_*)
    public static class Data
    {
        public class GetNetworkInfo
        {
            public string connectionType { get; set; }
            public string ipAddress { get; set; }
            public string gateway { get; set; }
            public string netMask { get; set; }
            public string errMsg { get; set; }
        }

        public class SetNetworkInfo
        {
            public string mode { get; set; }
            public string type { get; set; }
            public string wifiSSID { get; set; }
            public string wifiPass { get; set; }
            public string ip { get; set; }
            public string gateway { get; set; }
            public int prefixLength { get; set; }
        }

        public class Time
        {
            public int year { get; set; }
            public int month { get; set; }
            public int date { get; set; }
            public int hour { get; set; }
            public int min { get; set; }
            public int sec { get; set; }
            public string currentTimeZone { get; set; }
        }
    }
}
