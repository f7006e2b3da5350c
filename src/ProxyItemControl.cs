/*
 * One row of a proxy list UI. Connect reads a key and a region, then a background thread asks a
 * server API for a proxy address and shows the result. While the switch is on, a local TCP relay
 * forwards from the chosen local port to that address. A one-second timer drives two counters
 * shared with the worker threads: coolDown keeps Connect disabled and shows a wait label, and
 * countDown triggers Connect again when auto change is checked. Worker threads mostly send control
 * writes through Invoke, and public methods let the owning form select, start, stop or trigger a
 * row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Net;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Sunny.UI;

namespace ProxyHost
{
    public class ProxyItemControl : UserControl
    {
        /// <summary>
        /// Cooldown applied after each connect attempt. It starts at 12, and after a successful
        /// fetch ConnectProxy sets it to the larger of remainSec and 12, so remainSec 45 gives 45
        /// and remainSec 5 gives 12.
        /// </summary>
        private int totalSec = 12;
        private string proxyName;
        private int localPort;
        private int regionId;
        /// <summary>
        /// Seconds left before AutoReconnect clicks Connect. The timer thread decrements it, and
        /// DoConnect and the check box handler reset it.
        /// </summary>
        private int countDown;
        private List<string> proxyList;
        private string apiKey;
        /// <summary>
        /// Seconds Connect stays disabled. A click sets it to 15 and DoConnect overwrites it with
        /// totalSec when the fetch ends.
        /// </summary>
        private int coolDown;
        private int coolDownMax;
        private string errorMsg;
        private string ipAddress;
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a pool thread, not the UI thread, which is why the
        /// tick handlers go through Invoke.
        /// </summary>
        private System.Timers.Timer itemTimer;
        private bool isRunning;
        private Thread connectThread;
        private Thread waitThread;
        private TcpForwarder forwarder = new TcpForwarder();
        /// <summary>
        /// Created in Load. ConnectProxy clears and refills it on a worker thread, while the timer,
        /// the wait thread and the check thread read it. It is null until Load runs.
        /// </summary>
        private ProxyInfo proxyInfo;
        /// <summary>
        /// Output collected by RunCommand; both stream handlers append to it.
        /// </summary>
        private string cmdOutput;

        /// <summary>
        /// Only stores the values; the controls are filled in Load. The text box later shows
        /// apiKey, while ip is kept in ipAddress.
        /// </summary>
        public ProxyItemControl(string name, string ip, int port, List<string> proxyList, string apiKey)
        {
            this.InitializeComponent();
            this.proxyName = name;
            this.apiKey = apiKey;
            this.localPort = port;
            this.proxyList = proxyList;
            this.ipAddress = ip;
        }

        /// <summary>
        /// Returns the text box contents, which Load fills with the key, with null turned into "".
        /// </summary>
        public string GetIP()
        {
            if (this.txtIP.Text == null || this.txtIP.Text.Equals(""))
            {
                return "";
            }
            return this.txtIP.Text;
        }

        /// <summary>
        /// Normalises a null name to "" and stores it, so later calls return the same empty string.
        /// </summary>
        public string GetName()
        {
            if (string.IsNullOrEmpty(this.proxyName))
            {
                this.proxyName = "";
            }
            return this.proxyName;
        }

        /// <summary>
        /// Fills the combo box, the text box, the name and the port from the constructor values,
        /// then starts the timer. proxyInfo is created before the timer so the first tick does not
        /// meet a null. Any exception is only written to the console.
        /// </summary>
        private void ProxyItemControl_Load(object sender, EventArgs e)
        {
            try
            {
                if (this.proxyList != null)
                {
                    string[] arr = this.proxyList.ToArray();
                    this.Invoke(new Action(() =>
                    {
                        this.comboBoxProxy.Items.AddRange(arr);
                    }));
                }
                this.proxyInfo = new ProxyInfo();
                this.Invoke(new Action(() =>
                {
                    this.txtIP.Text = this.apiKey;
                    this.lblName.Text = this.proxyName;
                    this.numPort.Value = localPort;
                }));
                itemTimer = new System.Timers.Timer(1000);
                itemTimer.Elapsed += OnTimerElapsed;
                itemTimer.Start();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Cooldown is updated before auto reconnect, so a button re-enabled on this tick can be
        /// clicked by AutoReconnect in the same tick.
        /// </summary>
        private void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            this.UpdateCoolDown();
            this.AutoReconnect();
        }

        /// <summary>
        /// Appends to the existing items without clearing them, so calling it twice lists each
        /// entry twice. Exceptions are swallowed.
        /// </summary>
        public void SetProxyList(List<string> list)
        {
            try
            {
                if (list != null)
                {
                    string[] arr = list.ToArray();
                    this.Invoke(new Action(() =>
                    {
                        this.comboBoxProxy.Items.AddRange(arr);
                    }));
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Nothing happens until DoConnect has run once (isRunning) or when autoConnect is 1. Each
        /// tick lowers countDown by one. Once 30 or fewer remain, every tick clicks Connect while
        /// the button is enabled and auto change is checked. For example, 31 becomes 30 and clicks,
        /// and the click disables the button until the cooldown ends.
        /// </summary>
        private void AutoReconnect()
        {
            if (!this.isRunning) return;
            if (proxyInfo.autoConnect == 1) return;
            if (countDown > 0)
            {
                countDown--;
                if (countDown <= 30)
                {
                    if (this.btnConnect.Enabled && checkBoxAutoReconnect.Checked)
                    {
                        this.Invoke(new Action(() =>
                        {
                            this.btnConnect.PerformClick();
                        }));
                    }
                }
                this.Invoke(new Action(() =>
                {
                    this.lblCountDown.Text = countDown.ToString();
                }));
            }
            else
            {
                // At zero the row keeps clicking on each tick while both conditions hold, until
                // DoConnect sets a new countDown.
                if (!checkBoxAutoReconnect.Checked) return;
                if (!this.btnConnect.Enabled) return;
                this.Invoke(new Action(() =>
                {
                    this.btnConnect.PerformClick();
                }));
            }
        }

        /// <summary>
        /// While coolDown is above zero, each tick lowers it and shows the remaining wait on the
        /// disabled button. For example, 3 shows 2, 1 and 0, and the next tick restores "Connect".
        /// This also re-enables a button that WaitAndConnect disabled.
        /// </summary>
        private void UpdateCoolDown()
        {
            try
            {
                if (coolDown > 0)
                {
                    coolDown--;
                    try
                    {
                        this.Invoke(new Action(() =>
                        {
                            btnConnect.Text = "Wait " + coolDown.ToString() + "s...";
                            btnConnect.Enabled = false;
                        }));
                        return;
                    }
                    catch
                    {

                    }
                    return;
                }
                if (!this.btnConnect.Enabled)
                {
                    try
                    {
                        this.Invoke(new Action(() =>
                        {
                            btnConnect.Text = "Connect";
                            btnConnect.Enabled = true;
                        }));
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// The region id is the number before ':' in the combo text, so "5:Name" gives 5. Empty
        /// text, "Random" or an unparsable prefix leaves 0. The fetch runs on its own thread, and
        /// the coolDown of 15 makes the timer show the wait meanwhile.
        /// </summary>
        private void btnConnect_Click(object sender, EventArgs e)
        {
            if (this.txtIP.Text == "")
            {
                this.SetStatus("IP is empty for " + this.proxyName, true);
                return;
            }
            int regionId = 0;
            try
            {
                if (this.comboBoxProxy.Text != "" && this.comboBoxProxy.Text != "Random")
                {
                    regionId = int.Parse(this.comboBoxProxy.Text.Split(':')[0]);
                }
            }
            catch
            {
            }
            this.coolDown = 15;
            this.btnConnect.Enabled = false;
            // regionId and apiKey are captured here on the UI thread, before DoConnect runs on
            // its own thread.
            this.regionId = regionId;
            this.apiKey = this.txtIP.Text;
            this.connectThread = new Thread(new ThreadStart(this.DoConnect));
            this.connectThread.Start();
        }

        /// <summary>
        /// Runs on a worker thread. Setting isRunning lets AutoReconnect act. A non-empty
        /// proxyInfo.ip after ConnectProxy means success. The new cooldown then comes from
        /// totalSec, and the relay is restarted on the new address if the switch is on.
        /// </summary>
        private void DoConnect()
        {
            try
            {
                this.isRunning = true;
                this.ConnectProxy();
                if (this.proxyInfo.ip != "")
                {
                    SetStatus(this.proxyInfo.ip, false);
                    this.coolDown = totalSec;

                    if (this.switchProxy.Active)
                    {
                        this.SetupProxifier();
                    }
                    if (proxyInfo.autoConnect != 1)
                    {
                        if (checkBoxAutoReconnect.Checked)
                        {
                            // With auto change on, the countdown is the smaller of the server's
                            // remainSec and the timeout box. For example, remainSec 40 against
                            // 10000 gives 40.
                            if (proxyInfo.remainSec < this.numTimeout.Value)
                            {
                                this.Invoke(new Action(() =>
                                {
                                    this.lblCountDown.Text = proxyInfo.remainSec.ToString();
                                    this.countDown = proxyInfo.remainSec;
                                }));
                            }
                            else
                            {
                                this.Invoke(new Action(() =>
                                {
                                    this.lblCountDown.Text = ((int)this.numTimeout.Value).ToString();
                                    this.countDown = (int)numTimeout.Value;
                                }));
                            }
                        }
                        else
                        {
                            this.Invoke(new Action(() =>
                            {
                                this.lblCountDown.Text = proxyInfo.remainSec.ToString();
                                this.countDown = proxyInfo.remainSec;
                            }));
                        }
                    }
                    else
                    {
                        if (checkBoxAutoReconnect.Checked)
                        {
                            this.Invoke(new Action(() =>
                            {
                                this.lblCountDown.Text = ((int)this.numTimeout.Value).ToString();
                                this.countDown = (int)numTimeout.Value;
                            }));
                        }
                    }

                }
                else
                {
                    // On failure the error is shown, and countDown is 90 so an auto retry comes
                    // later.
                    this.coolDown = this.totalSec;
                    this.SetStatus(this.errorMsg, true);
                    this.countDown = 90;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Clears proxyInfo first, so any failure leaves ip as "", which DoConnect and
        /// WaitAndConnect test. The key is read on the UI thread. The query carries the key and
        /// regionId, and the reply counts as a success only when its JSON has a "proxy" field.
        /// </summary>
        public bool ConnectProxy()
        {
            this.errorMsg = "";
            this.proxyInfo.ip = "";
            this.proxyInfo.port = "";
            this.proxyInfo.totalSec = 0;
            this.proxyInfo.remainSec = 0;
            this.proxyInfo.autoConnect = 0;
            this.Invoke(new Action(() =>
            {
                this.apiKey = this.txtIP.Text;
            }));
            if (!this.apiKey.Equals(""))
            {
                string url = ApiHelper.svUrl + "/api/client/proxy/available?proxy_key=" + this.apiKey + "&province_id=" + this.regionId.ToString();
                string content = ApiHelper.GetContent(url);
                if (content != "")
                {
                    try
                    {
                        JObject jObject = JObject.Parse(content);
                        if (jObject["proxy"] != null)
                        {
                            this.proxyInfo.ip = jObject["proxy"].ToString();
                            // The port is the text after the first ':', so "host:8080" stores
                            // "8080". The full "host:port" string stays in ip for the relay.
                            string[] parts = this.proxyInfo.ip.Split(':');
                            if (parts.Length >= 2)
                            {
                                this.proxyInfo.port = parts[1];
                            }
                            this.proxyInfo.autoConnect = ((jObject["vip"] != null) ? 0 : 0);
                            // Parse canChangeAt → remainSec
                            if (jObject["canChangeAt"] != null)
                            {
                                // canChangeAt is parsed with its zone kept and compared in UTC.
                                // The seconds are truncated, so a time already past gives a
                                // negative remainSec.
                                DateTime canChangeAt = DateTime.Parse(jObject["canChangeAt"].ToString(), null, System.Globalization.DateTimeStyles.RoundtripKind);
                                TimeSpan remaining = canChangeAt.ToUniversalTime().Subtract(DateTime.UtcNow);
                                this.proxyInfo.remainSec = (int)remaining.TotalSeconds;
                            }
                            this.totalSec = Math.Max(this.proxyInfo.remainSec, 12);
                            this.errorMsg = "";
                            return true;
                        }
                        else
                        {
                            this.errorMsg = ((jObject["message"] != null) ? jObject["message"].ToString() : "Unknown error");
                        }
                    }
                    catch (Exception ex)
                    {
                        // A parse failure leaves errorMsg as "" and falls through to return false.
                        Console.WriteLine(ex.Message);
                    }
                }
                else
                {
                    this.errorMsg = "Cannot connect to server";
                }
                return false;
            }
            // An empty key sets the status here and skips the request.
            this.SetStatus("IP is empty", true);
            return false;
        }

        public bool IsSelected()
        {
            return this.checkBoxSelect.Checked;
        }

        public void SetSelected(bool selected)
        {
            this.checkBoxSelect.Checked = selected;
        }

        /// <summary>
        /// Marshals to the UI thread. Errors use a red background and successes a green one.
        /// Exceptions from Invoke are swallowed.
        /// </summary>
        private void SetStatus(string text, bool isError)
        {
            try
            {
                this.Invoke(new Action(() =>
                {
                    this.lblStatus.Text = text;
                    if (isError)
                        this.lblStatus.BackColor = Color.FromArgb(255, 128, 128);
                    else
                        this.lblStatus.BackColor = Color.FromArgb(0, 192, 0);
                }));
            }
            catch
            {

            }
        }

        /// <summary>
        /// Runs the arguments through cmd.exe /c with no window and writes "exit" to stdin. It
        /// waits for the exit and returns every output and error line in arrival order. Each line
        /// is prefixed with a newline, so the result starts with one.
        /// </summary>
        private string RunCommand(string args, string workDir)
        {
            this.cmdOutput = "";
            ProcessStartInfo processStartInfo = new ProcessStartInfo("cmd.exe", "/c " + args);
            if (workDir != "")
            {
                processStartInfo.WorkingDirectory = workDir;
            }
            processStartInfo.RedirectStandardOutput = true;
            processStartInfo.RedirectStandardError = true;
            processStartInfo.RedirectStandardInput = true;
            processStartInfo.UseShellExecute = false;
            processStartInfo.CreateNoWindow = true;
            Process process = new Process();
            process.StartInfo = processStartInfo;
            process.ErrorDataReceived += new DataReceivedEventHandler(this.Process_ErrorDataReceived);
            process.OutputDataReceived += new DataReceivedEventHandler(this.Process_OutputDataReceived);
            process.EnableRaisingEvents = true;
            process.Start();
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            process.StandardInput.WriteLine("exit");
            process.WaitForExit();
            return this.cmdOutput;
        }

        private void Process_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (e.Data != null)
            {
                this.cmdOutput = this.cmdOutput + Environment.NewLine + e.Data.ToString();
            }
        }

        private void Process_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (e.Data != null)
            {
                this.cmdOutput = this.cmdOutput + Environment.NewLine + e.Data.ToString();
            }
        }

        /// <summary>
        /// Runs on a wait thread after the switch is turned on. It disables Connect, then checks
        /// for a fetched address once a second for up to 13 seconds, starting the relay as soon as
        /// one exists. With none it reports a timeout and turns the switch off. In both cases it
        /// then calls DoConnect, which fetches a fresh address.
        /// </summary>
        private void WaitAndConnect()
        {
            if (this.btnConnect.Enabled)
            {
                this.Invoke(new Action(() =>
                {
                    this.btnConnect.Enabled = false;
                }));
            }
            for (int i = 1; i < 14; i++)
            {
                Thread.Sleep(1000);
                if (proxyInfo.ip != "")
                {
                    this.SetupProxifier();
                    this.Invoke(new Action(() =>
                    {
                        switchProxy.Active = true;
                    }));
                    break;
                }
            }
            if (proxyInfo.ip == "")
            {
                this.SetStatus("Connection timeout", true);
                this.Invoke(new Action(() =>
                {
                    switchProxy.Active = false;
                }));
            }
            this.DoConnect();
        }

        // Stop relay for this proxy
        public void StopProxifier()
        {
            this.forwarder.Stop();
            Console.WriteLine("Stopped relay for: " + this.proxyName);
        }

        // Start relay: local port → server ip
        public void SetupProxifier()
        {
            // Stopping first replaces an earlier relay instead of leaving it bound. With no
            // address the relay stays stopped.
            this.StopProxifier();
            if (string.IsNullOrEmpty(proxyInfo.ip)) return;
            // The relay takes localPort, which follows numPort, and forwards to the stored
            // "host:port".
            this.forwarder.Start(this.localPort, proxyInfo.ip);
            Console.WriteLine("Started relay: " + this.localPort + " → " + proxyInfo.ip);
        }

        /// <summary>
        /// Turning the switch on starts the wait thread so the UI does not block. Turning it off
        /// only stops the relay.
        /// </summary>
        private void switchProxy_ValueChanged(object sender, bool value)
        {
            if (this.switchProxy.Active)
            {
                this.waitThread = new Thread(new ThreadStart(this.WaitAndConnect));
                this.waitThread.Start();
            }
            else
            {
                this.StopProxifier();
            }
        }

        /// <summary>
        /// Same wait-and-connect path as switching on, without touching the switch itself.
        /// </summary>
        public void StartProxy()
        {
            this.waitThread = new Thread(new ThreadStart(this.WaitAndConnect));
            this.waitThread.Start();
        }

        /// <summary>
        /// Stops the relay, then turns the switch off on the UI thread.
        /// </summary>
        public void StopProxy()
        {
            this.StopProxifier();
            this.Invoke(new Action(() =>
            {
                switchProxy.Active = false;
            }));
        }

        public void TriggerConnect()
        {
            this.Invoke(new Action(() =>
            {
                this.btnConnect.PerformClick();
            }));
        }

        /// <summary>
        /// The timeout box accepts only 10000 to 60000. A value outside that makes the Value setter
        /// throw, which is swallowed before the check box changes.
        /// </summary>
        public void SetAutoReconnect(bool auto, int timeout)
        {
            try
            {
                this.Invoke(new Action(() =>
                {
                    this.numTimeout.Value = timeout;
                    this.checkBoxAutoReconnect.Checked = auto;
                }));
            }
            catch
            {
            }
        }

        public void PerformConnect()
        {
            this.Invoke(new Action(() =>
            {
                btnConnect.PerformClick();
            }));
        }

        public void PerformRecheck()
        {
            this.Invoke(new Action(() =>
            {
                btnCheckProxy.PerformClick();
            }));
        }

        public void SetProxyActive(bool active)
        {
            if (active) StartProxy();
            else StopProxy();
        }

        /// <summary>
        /// Keeps localPort in step with the box. A running relay keeps its old port until
        /// SetupProxifier runs again.
        /// </summary>
        private void numPort_ValueChanged(object sender, EventArgs e)
        {
            this.localPort = (int)numPort.Value;
        }

        /// <summary>
        /// Any response fetched through the given HTTP proxy counts as alive. Any exception,
        /// including a timeout, counts as dead.
        /// </summary>
        private bool TestProxy(string ip, int port)
        {
            try
            {
                WebClient wc = new WebClient();
                wc.Proxy = new WebProxy(ip, port);
                wc.DownloadString("http://ip-api.com/json");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Runs on a worker thread. It splits the stored "host:port". With no address or an
        /// unparsable port it reports "No proxy".
        /// </summary>
        private void CheckProxyAlive()
        {
            if (!string.IsNullOrEmpty(proxyInfo.ip))
            {
                string[] parts = proxyInfo.ip.Split(':');
                int port;
                if (parts.Length >= 2 && int.TryParse(parts[1], out port))
                {
                    bool alive = TestProxy(parts[0], port);
                    if (alive)
                    {
                        this.Invoke(new Action(() =>
                        {
                            txtProxyResult.Text = "Alive";
                            txtProxyResult.Enabled = true;
                            txtProxyResult.BackColor = Color.FromArgb(0, 192, 0);
                        }));
                    }
                    else
                    {
                        this.Invoke(new Action(() =>
                        {
                            txtProxyResult.Text = "Dead";
                            txtProxyResult.Enabled = true;
                            txtProxyResult.BackColor = Color.FromArgb(255, 128, 128);
                        }));
                    }
                    return;
                }
            }
            this.Invoke(new Action(() =>
            {
                txtProxyResult.Text = "No proxy";
                txtProxyResult.Enabled = true;
            }));
        }

        /// <summary>
        /// The result box stays disabled until CheckProxyAlive re-enables it with a verdict.
        /// </summary>
        private void btnCheckProxy_Click(object sender, EventArgs e)
        {
            txtProxyResult.Text = "Checking...";
            txtProxyResult.Enabled = false;
            Thread t = new Thread(new ThreadStart(this.CheckProxyAlive));
            t.Start();
        }

        /// <summary>
        /// A timeout below 1 blocks turning auto change on. Any toggle otherwise restarts countDown
        /// from the timeout box.
        /// </summary>
        private void checkBoxAutoReconnect_CheckedChanged(object sender, EventArgs e)
        {
            if (this.numTimeout.Value < 1)
            {
                if (this.checkBoxAutoReconnect.Checked)
                {
                    this.SetStatus("Timeout must >= 1", true);
                    this.checkBoxAutoReconnect.Checked = false;
                    return;
                }
            }
            this.countDown = (int)this.numTimeout.Value;
        }

        /// <summary>
        /// Disposes the timer and stops the relay, so no tick or listener outlives the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            if (disposing)
            {
                if (itemTimer != null)
                {
                    itemTimer.Dispose();
                }
                this.forwarder.Stop();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Lays out two rows: key, region, Connect and switch on top, and status, countdown,
        /// timeout, check result, local port, auto change and Check below. numTimeout is limited to
        /// 10000 to 60000 and numPort to 0 to 100000.
        /// </summary>
        private void InitializeComponent()
        {
            this.checkBoxSelect = new System.Windows.Forms.CheckBox();
            this.lblName = new Sunny.UI.UILabel();
            this.txtIP = new Sunny.UI.UITextBox();
            this.lblProxy = new Sunny.UI.UILabel();
            this.comboBoxProxy = new Sunny.UI.UIComboBox();
            this.lblStatus = new Sunny.UI.UILabel();
            this.lblCountDown = new Sunny.UI.UILabel();
            this.btnConnect = new Sunny.UI.UIButton();
            this.switchProxy = new Sunny.UI.UISwitch();
            this.panelSeparator = new Sunny.UI.UIPanel();
            this.numPort = new System.Windows.Forms.NumericUpDown();
            this.numTimeout = new System.Windows.Forms.NumericUpDown();
            this.checkBoxAutoReconnect = new System.Windows.Forms.CheckBox();
            this.btnCheckProxy = new System.Windows.Forms.Button();
            this.txtProxyResult = new System.Windows.Forms.TextBox();
            this.lblPortLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeout)).BeginInit();
            this.SuspendLayout();
            // checkBoxSelect
            this.checkBoxSelect.AutoSize = true;
            this.checkBoxSelect.Location = new System.Drawing.Point(4, 10);
            this.checkBoxSelect.Name = "checkBoxSelect";
            this.checkBoxSelect.Size = new System.Drawing.Size(15, 14);
            this.checkBoxSelect.TabIndex = 0;
            this.checkBoxSelect.UseVisualStyleBackColor = true;
            // lblName
            this.lblName.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.lblName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.lblName.Location = new System.Drawing.Point(22, 7);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(30, 20);
            this.lblName.TabIndex = 1;
            this.lblName.Text = "IP";
            // txtIP
            this.txtIP.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtIP.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.txtIP.Location = new System.Drawing.Point(55, 4);
            this.txtIP.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.txtIP.MinimumSize = new System.Drawing.Size(1, 16);
            this.txtIP.Name = "txtIP";
            this.txtIP.Padding = new System.Windows.Forms.Padding(5);
            this.txtIP.Size = new System.Drawing.Size(280, 24);
            this.txtIP.TabIndex = 2;
            this.txtIP.Watermark = "";
            // lblProxy
            this.lblProxy.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.lblProxy.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.lblProxy.Location = new System.Drawing.Point(342, 7);
            this.lblProxy.Name = "lblProxy";
            this.lblProxy.Size = new System.Drawing.Size(42, 20);
            this.lblProxy.TabIndex = 3;
            this.lblProxy.Text = "Proxy";
            // comboBoxProxy
            this.comboBoxProxy.DataSource = null;
            this.comboBoxProxy.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.comboBoxProxy.Location = new System.Drawing.Point(386, 4);
            this.comboBoxProxy.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.comboBoxProxy.MinimumSize = new System.Drawing.Size(63, 0);
            this.comboBoxProxy.Name = "comboBoxProxy";
            this.comboBoxProxy.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            this.comboBoxProxy.Size = new System.Drawing.Size(140, 24);
            this.comboBoxProxy.TabIndex = 4;
            // btnConnect
            this.btnConnect.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnConnect.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.btnConnect.Location = new System.Drawing.Point(534, 3);
            this.btnConnect.MinimumSize = new System.Drawing.Size(1, 1);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(90, 26);
            this.btnConnect.TabIndex = 10;
            this.btnConnect.Text = "Connect";
            this.btnConnect.TipsFont = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // switchProxy
            this.switchProxy.ActiveText = "ON";
            this.switchProxy.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.switchProxy.InActiveColor = System.Drawing.Color.Brown;
            this.switchProxy.InActiveText = "OFF";
            this.switchProxy.Location = new System.Drawing.Point(632, 5);
            this.switchProxy.MinimumSize = new System.Drawing.Size(1, 1);
            this.switchProxy.Name = "switchProxy";
            this.switchProxy.Size = new System.Drawing.Size(65, 22);
            this.switchProxy.TabIndex = 11;
            this.switchProxy.Text = "switchProxy";
            this.switchProxy.ValueChanged += new Sunny.UI.UISwitch.OnValueChanged(this.switchProxy_ValueChanged);
            // lblStatus
            this.lblStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.lblStatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.lblStatus.Location = new System.Drawing.Point(4, 34);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(120, 20);
            this.lblStatus.TabIndex = 7;
            this.lblStatus.Text = "Status";
            // lblCountDown
            this.lblCountDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.lblCountDown.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.lblCountDown.Location = new System.Drawing.Point(128, 34);
            this.lblCountDown.Name = "lblCountDown";
            this.lblCountDown.Size = new System.Drawing.Size(45, 20);
            this.lblCountDown.TabIndex = 8;
            this.lblCountDown.Text = "";
            // numTimeout
            this.numTimeout.Location = new System.Drawing.Point(178, 35);
            this.numTimeout.Maximum = new decimal(new int[] { 60000, 0, 0, 0 });
            this.numTimeout.Minimum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.numTimeout.Name = "numTimeout";
            this.numTimeout.Size = new System.Drawing.Size(60, 20);
            this.numTimeout.TabIndex = 17;
            this.numTimeout.Value = new decimal(new int[] { 10000, 0, 0, 0 });
            // txtProxyResult
            this.txtProxyResult.Location = new System.Drawing.Point(244, 35);
            this.txtProxyResult.Name = "txtProxyResult";
            this.txtProxyResult.ReadOnly = true;
            this.txtProxyResult.Size = new System.Drawing.Size(160, 20);
            this.txtProxyResult.TabIndex = 20;
            // lblPortLabel
            this.lblPortLabel.AutoSize = true;
            this.lblPortLabel.Location = new System.Drawing.Point(410, 38);
            this.lblPortLabel.Name = "lblPortLabel";
            this.lblPortLabel.Size = new System.Drawing.Size(62, 13);
            this.lblPortLabel.TabIndex = 21;
            this.lblPortLabel.Text = "Local Port:";
            // numPort
            this.numPort.Location = new System.Drawing.Point(476, 35);
            this.numPort.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.numPort.Name = "numPort";
            this.numPort.Size = new System.Drawing.Size(60, 20);
            this.numPort.TabIndex = 16;
            this.numPort.ValueChanged += new System.EventHandler(this.numPort_ValueChanged);
            // checkBoxAutoReconnect
            this.checkBoxAutoReconnect.AutoSize = true;
            this.checkBoxAutoReconnect.Location = new System.Drawing.Point(544, 37);
            this.checkBoxAutoReconnect.Name = "checkBoxAutoReconnect";
            this.checkBoxAutoReconnect.Size = new System.Drawing.Size(105, 17);
            this.checkBoxAutoReconnect.TabIndex = 18;
            this.checkBoxAutoReconnect.Text = "Auto Change IP";
            this.checkBoxAutoReconnect.UseVisualStyleBackColor = true;
            this.checkBoxAutoReconnect.CheckedChanged += new System.EventHandler(this.checkBoxAutoReconnect_CheckedChanged);
            // btnCheckProxy
            this.btnCheckProxy.Location = new System.Drawing.Point(652, 33);
            this.btnCheckProxy.Name = "btnCheckProxy";
            this.btnCheckProxy.Size = new System.Drawing.Size(55, 23);
            this.btnCheckProxy.TabIndex = 19;
            this.btnCheckProxy.Text = "Check";
            this.btnCheckProxy.UseVisualStyleBackColor = true;
            this.btnCheckProxy.Click += new System.EventHandler(this.btnCheckProxy_Click);
            // panelSeparator
            this.panelSeparator.FillColor = System.Drawing.Color.Silver;
            this.panelSeparator.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.panelSeparator.Location = new System.Drawing.Point(0, 58);
            this.panelSeparator.Margin = new System.Windows.Forms.Padding(0);
            this.panelSeparator.MinimumSize = new System.Drawing.Size(1, 1);
            this.panelSeparator.Name = "panelSeparator";
            this.panelSeparator.Size = new System.Drawing.Size(920, 3);
            this.panelSeparator.TabIndex = 12;
            this.panelSeparator.Text = null;
            // ProxyItemControl
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Controls.Add(this.lblPortLabel);
            this.Controls.Add(this.txtProxyResult);
            this.Controls.Add(this.btnCheckProxy);
            this.Controls.Add(this.checkBoxAutoReconnect);
            this.Controls.Add(this.numTimeout);
            this.Controls.Add(this.numPort);
            this.Controls.Add(this.panelSeparator);
            this.Controls.Add(this.switchProxy);
            this.Controls.Add(this.btnConnect);
            this.Controls.Add(this.lblCountDown);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.comboBoxProxy);
            this.Controls.Add(this.lblProxy);
            this.Controls.Add(this.txtIP);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.checkBoxSelect);
            this.Name = "ProxyItemControl";
            this.Size = new System.Drawing.Size(910, 62);
            this.Load += new System.EventHandler(this.ProxyItemControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeout)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox checkBoxSelect;
        private UILabel lblName;
        private UITextBox txtIP;
        private UILabel lblProxy;
        private UIComboBox comboBoxProxy;
        private UILabel lblStatus;
        private UILabel lblCountDown;
        private UIButton btnConnect;
        private UISwitch switchProxy;
        private UIPanel panelSeparator;
        private System.Windows.Forms.NumericUpDown numPort;
        private System.Windows.Forms.NumericUpDown numTimeout;
        private System.Windows.Forms.CheckBox checkBoxAutoReconnect;
        private System.Windows.Forms.Button btnCheckProxy;
        private System.Windows.Forms.TextBox txtProxyResult;
        private System.Windows.Forms.Label lblPortLabel;
    }
}
