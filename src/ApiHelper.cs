using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;

namespace ProxyHost
{
    public static class ApiHelper
    {
        // The API's base address, from the program's appSettings key svUrl.
        public static string svUrl = ConfigurationManager.AppSettings["svUrl"];

        // The body of the server's reply, an error status's body included; "" when no reply comes.
        public static string GetContent(string url)
        {
            try
            {
                WebClient wc = new WebClient();
                wc.Encoding = Encoding.UTF8;
                return wc.DownloadString(url);
            }
            catch (WebException ex)
            {
                if (ex.Response != null)
                {
                    using (StreamReader reader = new StreamReader(ex.Response.GetResponseStream(), Encoding.UTF8))
                    {
                        return reader.ReadToEnd();
                    }
                }
                Console.WriteLine(ex.Message);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return "";
        }
    }
}
