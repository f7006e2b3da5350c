namespace ProxyHost
{
    // The proxy a row holds. ip is the whole "host:port" the API gave, and "" while there is none.
    public class ProxyInfo
    {
        public string ip = "";
        public string port = "";
        public int totalSec;
        public int remainSec;
        public int autoConnect;
    }
}
