using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Sunny.UI;
using Xunit;

namespace ProxyHost.Tests
{
    public class ProxyItemControlTests
    {
        /// <summary>
        /// Status label back colors: Green once a proxy is shown, Red for an error from the API.
        /// </summary>
        private static readonly Color Green = Color.FromArgb(0, 192, 0);
        private static readonly Color Red = Color.FromArgb(255, 128, 128);

        [Fact]
        public void RowsShowNameKeyPortAndRegions()
        {
            using (ExampleWindow window = new ExampleWindow("KEY1", "KEY2"))
            {
                for (int i = 0; i < 2; i++)
                {
                    Assert.Equal("Proxy " + (i + 1), window.Text(i, "lblName"));
                    Assert.Equal("KEY" + (i + 1), window.Text(i, "txtIP"));
                    Assert.Equal(10001 + i, window.Read(i, "numPort", control => ((NumericUpDown)control).Value));
                    Assert.Equal("Proxy " + (i + 1), window.Row(i).GetName());
                    Assert.Equal("KEY" + (i + 1), window.Row(i).GetIP());
                }
                // Row 0 gains a region while row 1 keeps its three, though CreateForm gave both
                // rows the same list.
                window.Row(0).SetProxyList(new List<string> { "3:Region 3" });
                Assert.Equal(new[] { "Random", "1:Region 1", "2:Region 2", "3:Region 3" }, Regions(window, 0));
                Assert.Equal(new[] { "Random", "1:Region 1", "2:Region 2" }, Regions(window, 1));
                // OnUi takes a Func, hence the throwaway 0; selecting row 1 leaves row 0
                // unselected.
                window.OnUi(() => { window.Row(1).SetSelected(true); return 0; });
                Assert.False(window.OnUi(() => window.Row(0).IsSelected()));
                Assert.True(window.OnUi(() => window.Row(1).IsSelected()));
            }
        }

        [Fact]
        public void ConnectShowsTheProxyAndWaits()
        {
            ExampleWindow.StartApi(18080, 60, "KEY1");
            using (ExampleWindow window = new ExampleWindow("KEY1"))
            {
                window.Row(0).PerformConnect();
                ExampleWindow.WaitFor(() => window.Text(0, "lblStatus") == "127.0.0.1:18081", 10);
                Assert.Equal(Green, window.Read(0, "lblStatus", control => control.BackColor));
                ExampleWindow.WaitFor(() => window.Text(0, "btnConnect").StartsWith("Wait "), 3);
                Assert.False(window.Read(0, "btnConnect", control => control.Enabled));
                // A 60 s interval leaves 55 to 60 s on the countdown, which allows up to 5 s
                // between the API's answer and this read.
                Assert.InRange(int.Parse(window.Text(0, "lblCountDown")), 55, 60);
            }
        }

        [Fact]
        public void ConnectErrorsShowInRed()
        {
            ExampleWindow.StartApi(18090, 60, "KEY1");
            using (ExampleWindow window = new ExampleWindow("", "WRONG", "KEY1"))
            {
                window.Row(0).TriggerConnect();
                // Read at once, with no wait: the empty-key message is in place when
                // TriggerConnect returns.
                Assert.Equal("IP is empty for Proxy 1", window.Text(0, "lblStatus"));
                Assert.True(window.Read(0, "btnConnect", control => control.Enabled));

                window.Row(1).PerformConnect();
                ExampleWindow.WaitFor(() => window.Text(1, "lblStatus") == "Unknown proxy key: WRONG", 10);
                Assert.Equal(Red, window.Read(1, "lblStatus", control => control.BackColor));

                // Nothing listens on 18099, so no reply comes and the row shows its own text
                // instead.
                ApiHelper.svUrl = "http://127.0.0.1:18099";
                window.Row(2).PerformConnect();
                ExampleWindow.WaitFor(() => window.Text(2, "lblStatus") == "Cannot connect to server", 10);
            }
        }

        [Fact]
        public void AutoChangeTakesTheNextProxyWithoutAClick()
        {
            ExampleWindow.StartApi(18100, 2, "KEY1");
            using (ExampleWindow window = new ExampleWindow("KEY1"))
            {
                window.Row(0).SetAutoReconnect(true, 10000);
                Assert.Equal(10001, window.Read(0, "numPort", control => ((NumericUpDown)control).Value));
                window.Row(0).PerformConnect();
                ExampleWindow.WaitFor(() => window.Text(0, "lblStatus") == "127.0.0.1:18101", 10);
                Stopwatch watch = Stopwatch.StartNew();
                // The seconds left on the proxy, not the timeout box's 10000.
                ExampleWindow.WaitFor(() => window.Text(0, "lblCountDown") != "", 3);
                Assert.InRange(int.Parse(window.Text(0, "lblCountDown")), 0, 2);
                // 18102 is the pool's second port, given to KEY1 once its 2 s interval has run
                // out.
                ExampleWindow.WaitFor(() => window.Text(0, "lblStatus") == "127.0.0.1:18102", 30);
                // The button waits at least 12 s before the next connect.
                Assert.True(watch.Elapsed.TotalSeconds > 10, watch.Elapsed.ToString());
            }
        }

        [Fact]
        public void SwitchRelaysTheLocalPortToTheProxy()
        {
            ExampleWindow.StartApi(18110, 60, "KEY1");
            using (ExampleWindow window = new ExampleWindow("KEY1", ""))
            {
                // Row 2 is switched on with no proxy to come: it goes OFF again after its wait.
                window.Read(1, "switchProxy", control => ((UISwitch)control).Active = true);

                window.Row(0).PerformConnect();
                ExampleWindow.WaitFor(() => window.Text(0, "lblStatus") == "127.0.0.1:18111", 10);
                window.Row(0).SetProxyActive(true);
                ExampleWindow.WaitFor(() => FetchThrough(10001).Contains("\"status\":\"success\""), 10);
                Assert.True(window.Read(0, "switchProxy", control => ((UISwitch)control).Active));
                // The switch's own connect after it turned ON ends within a few seconds.
                Thread.Sleep(3000);
                window.Row(0).SetProxyActive(false);
                // Switching off must close the listener on 10001, so a new connection is refused.
                ExampleWindow.WaitFor(() => Refused(10001), 5);

                ExampleWindow.WaitFor(() => !window.Read(1, "switchProxy", control => ((UISwitch)control).Active), 20);
            }
        }

        [Fact]
        public void CheckTellsAliveDeadOrNoProxy()
        {
            ProxyApi.Server api = ExampleWindow.StartApi(18120, 60, "KEY1");
            using (ExampleWindow window = new ExampleWindow("KEY1"))
            {
                window.Row(0).PerformRecheck();
                ExampleWindow.WaitFor(() => window.Text(0, "txtProxyResult") == "No proxy", 5);
                window.Row(0).PerformConnect();
                ExampleWindow.WaitFor(() => window.Text(0, "lblStatus") == "127.0.0.1:18121", 10);
                window.Row(0).PerformRecheck();
                ExampleWindow.WaitFor(() => window.Text(0, "txtProxyResult") == "Alive", 10);
                // Stop closes the API and every pooled proxy, so the proxy on 18121 refuses and
                // the row reports Dead.
                api.Stop();
                window.Row(0).PerformRecheck();
                ExampleWindow.WaitFor(() => window.Text(0, "txtProxyResult") == "Dead", 10);
            }
        }

        private static string[] Regions(ExampleWindow window, int index)
        {
            return window.Read(index, "comboBoxProxy", control => ((ComboBox)control).Items.Cast<string>().ToArray());
        }

        // An HTTP request through the row's local port, as a browser set to use it sends it.
        private static string FetchThrough(int localPort)
        {
            try
            {
                WebClient wc = new WebClient();
                wc.Proxy = new WebProxy("127.0.0.1", localPort);
                return wc.DownloadString("http://ip-api.com/json");
            }
            catch (WebException)
            {
                // An empty answer lets WaitFor keep polling until the relay is up.
                return "";
            }
        }

        private static bool Refused(int localPort)
        {
            try
            {
                // A refused connect throws SocketException; an accepted one is closed at once.
                new TcpClient("127.0.0.1", localPort).Close();
                return false;
            }
            catch (SocketException)
            {
                return true;
            }
        }
    }
}
