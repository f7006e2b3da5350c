// Stand-in for the proxy provider, which can't be had here: its API server, the HTTP proxies it hands
// out, and the ip-api.com /json answer that a check asks for through a proxy. All listen on 127.0.0.1.
// Start: ProxyApi.exe PORT KEY [KEY ...] [--interval SECONDS] [--proxies PORT,PORT,...] [--host NAME=HOST:PORT]
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ProxyApi
{
    public class Server
    {
        private int port;
        private HashSet<string> keys;
        private TimeSpan interval;
        private List<int> proxyPorts;
        private Dictionary<string, string> hosts;
        private Dictionary<string, int> proxyOfKey = new Dictionary<string, int>();
        private Dictionary<string, DateTime> canChangeAtOfKey = new Dictionary<string, DateTime>();
        private List<TcpListener> listeners = new List<TcpListener>();

        // The pool is the few ports after the API's, and ip-api.com is sent to the API's own /json,
        // unless told otherwise.
        public Server(int port, IEnumerable<string> keys, int intervalSeconds = 60, List<int> proxyPorts = null,
            Dictionary<string, string> hosts = null)
        {
            this.port = port;
            this.keys = new HashSet<string>(keys);
            this.interval = TimeSpan.FromSeconds(intervalSeconds);
            this.proxyPorts = proxyPorts ?? new List<int> { port + 1, port + 2, port + 3 };
            this.hosts = hosts ?? new Dictionary<string, string> { { "ip-api.com", "127.0.0.1:" + port } };
        }

        public static void Main(string[] args)
        {
            List<string> keys = new List<string>();
            int interval = 60;
            List<int> proxyPorts = null;
            Dictionary<string, string> hosts = null;
            for (int i = 1; i < args.Length; i++)
            {
                if (args[i] == "--interval") interval = int.Parse(args[++i]);
                else if (args[i] == "--proxies") proxyPorts = args[++i].Split(',').Select(int.Parse).ToList();
                else if (args[i] == "--host")
                {
                    string[] entry = args[++i].Split('=');
                    hosts = hosts ?? new Dictionary<string, string>();
                    hosts[entry[0]] = entry[1];
                }
                else keys.Add(args[i]);
            }
            Server server = new Server(int.Parse(args[0]), keys, interval, proxyPorts, hosts);
            server.Start();
            Console.WriteLine("API on 127.0.0.1:" + server.port + ", keys " + string.Join(" ", keys) + ", proxies on "
                + string.Join(",", server.proxyPorts) + ", change every " + interval + " s");
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            this.Listen(this.port, this.ServeApi);
            foreach (int proxyPort in this.proxyPorts)
            {
                this.Listen(proxyPort, (stream, client) => this.ServeProxy(stream, proxyPort));
            }
        }

        // Closes the API and every proxy, so their ports refuse.
        public void Stop()
        {
            foreach (TcpListener listener in this.listeners)
            {
                listener.Stop();
            }
        }

        private void Listen(int listenPort, Action<NetworkStream, TcpClient> serve)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, listenPort);
            listener.Start();
            this.listeners.Add(listener);
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client;
                    try
                    {
                        client = listener.AcceptTcpClient();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    new Thread(() =>
                    {
                        using (client)
                        {
                            try
                            {
                                serve(client.GetStream(), client);
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine(listenPort + ": " + ex.Message);
                            }
                        }
                    }) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        private void ServeApi(NetworkStream stream, TcpClient client)
        {
            string[] request = ReadHead(stream)[0].Split(' ');
            Uri uri = new Uri("http://127.0.0.1" + request[1]);
            if (uri.AbsolutePath == "/json")
            {
                string caller = ((IPEndPoint)client.Client.RemoteEndPoint).Address.ToString();
                // This /json answer holds only status and query, the caller's address; the real
                // ip-api.com answer also carries location and network fields such as country, city
                // and isp.
                Reply(stream, 200, new JObject { { "status", "success" }, { "query", caller } });
                return;
            }
            if (uri.AbsolutePath != "/api/client/proxy/available")
            {
                Reply(stream, 404, new JObject { { "message", "Not found: " + uri.AbsolutePath } });
                return;
            }
            NameValueCollection query = HttpUtility.ParseQueryString(uri.Query);
            string key = query["proxy_key"] ?? "";
            int status = 200;
            JObject answer;
            lock (this.proxyOfKey)
            {
                DateTime now = DateTime.UtcNow;
                if (key == "")
                {
                    status = 400;
                    answer = new JObject { { "message", "proxy_key is empty" } };
                }
                else if (!this.keys.Contains(key))
                {
                    status = 401;
                    answer = new JObject { { "message", "Unknown proxy key: " + key } };
                }
                else
                {
                    // A key keeps its proxy until its canChangeAt passes, then takes the next of the pool.
                    if (!this.proxyOfKey.ContainsKey(key))
                    {
                        this.proxyOfKey[key] = 0;
                        this.canChangeAtOfKey[key] = now + this.interval;
                    }
                    else if (now >= this.canChangeAtOfKey[key])
                    {
                        this.proxyOfKey[key] = (this.proxyOfKey[key] + 1) % this.proxyPorts.Count;
                        this.canChangeAtOfKey[key] = now + this.interval;
                    }
                    answer = new JObject
                    {
                        { "proxy", "127.0.0.1:" + this.proxyPorts[this.proxyOfKey[key]] },
                        { "canChangeAt", this.canChangeAtOfKey[key].ToString("yyyy-MM-ddTHH:mm:ss.fffZ") }
                    };
                }
            }
            Console.WriteLine("api: proxy_key=" + key + " province_id=" + query["province_id"] + " -> " + status + " "
                + answer.ToString(Formatting.None));
            Reply(stream, status, answer);
        }

        // Forwards a request in absolute form ("GET http://host/path HTTP/1.1") to its host and streams the
        // reply back; 502 when the host cannot be reached.
        private void ServeProxy(NetworkStream stream, int proxyPort)
        {
            List<string> head = ReadHead(stream);
            Console.WriteLine("proxy " + proxyPort + ": " + head[0]);
            string[] request = head[0].Split(' ');
            Uri uri = new Uri(request[1]);
            string address;
            if (!this.hosts.TryGetValue(uri.Host, out address))
            {
                address = uri.Host + ":" + uri.Port;
            }
            TcpClient upstream = new TcpClient();
            try
            {
                int colon = address.LastIndexOf(':');
                upstream.Connect(address.Substring(0, colon), int.Parse(address.Substring(colon + 1)));
            }
            catch (Exception ex)
            {
                Reply(stream, 502, new JObject { { "message", "Cannot reach " + address + ": " + ex.Message } });
                return;
            }
            using (upstream)
            {
                StringBuilder text = new StringBuilder(request[0] + " " + uri.PathAndQuery + " " + request[2] + "\r\n");
                foreach (string line in head.Skip(1))
                {
                    if (!line.StartsWith("Connection:", StringComparison.OrdinalIgnoreCase)
                        && !line.StartsWith("Proxy-Connection:", StringComparison.OrdinalIgnoreCase))
                    {
                        text.Append(line + "\r\n");
                    }
                }
                text.Append("Connection: close\r\n\r\n");
                byte[] bytes = Encoding.ASCII.GetBytes(text.ToString());
                upstream.GetStream().Write(bytes, 0, bytes.Length);
                upstream.GetStream().CopyTo(stream);
            }
        }

        // The request line and header lines, up to the empty line that ends them.
        private static List<string> ReadHead(Stream stream)
        {
            List<string> lines = new List<string>();
            StringBuilder line = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) != -1)
            {
                if (b == '\n')
                {
                    if (line.Length == 0) break;
                    lines.Add(line.ToString());
                    line.Clear();
                }
                else if (b != '\r')
                {
                    line.Append((char)b);
                }
            }
            return lines;
        }

        private static void Reply(Stream stream, int status, JObject body)
        {
            byte[] data = Encoding.UTF8.GetBytes(body.ToString(Formatting.None));
            string head = "HTTP/1.1 " + status + " " + HttpWorkerRequest.GetStatusDescription(status) + "\r\n"
                + "Content-Type: application/json\r\nContent-Length: " + data.Length + "\r\nConnection: close\r\n\r\n";
            byte[] headBytes = Encoding.ASCII.GetBytes(head);
            stream.Write(headBytes, 0, headBytes.Length);
            stream.Write(data, 0, data.Length);
        }
    }
}
