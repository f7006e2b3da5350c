using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using ProxyHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ProxyHost.Tests
{
    // The example's form, run on a UI thread of its own as the example's Main runs it.
    internal sealed class ExampleWindow : IDisposable
    {
        private Form form;

        public ExampleWindow(params string[] keys)
        {
            ManualResetEvent shown = new ManualResetEvent(false);
            // Application.Run blocks until the form closes, so it gets a thread of its own, a
            // background one so that an open form can't keep the test run alive.
            Thread thread = new Thread(() =>
            {
                this.form = ProxyHostExample.Program.CreateForm(keys);
                this.form.Shown += (sender, e) => shown.Set();
                Application.Run(this.form);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            // Shown comes after the form's handle exists, so Invoke works from here on.
            Assert.True(shown.WaitOne(30000), "the form was not shown");
        }

        public ProxyItemControl Row(int index)
        {
            return (ProxyItemControl)this.form.Controls[index];
        }

        public T OnUi<T>(Func<T> read)
        {
            return (T)this.form.Invoke(read);
        }

        // A control of a row, by its name in the row.
        public T Read<T>(int index, string name, Func<Control, T> read)
        {
            return this.OnUi(() => read(this.Row(index).Controls[name]));
        }

        public string Text(int index, string name)
        {
            return this.Read(index, name, control => control.Text);
        }

        public void Dispose()
        {
            // Closing the form ends Application.Run and, with it, the UI thread.
            this.form.Invoke(new Action(this.form.Close));
        }

        public static void WaitFor(Func<bool> condition, int seconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed.TotalSeconds < seconds, "not met within " + seconds + " s");
                Thread.Sleep(100);
            }
        }

        // The provider's stand-in on loopback, with the row's API address pointed at it.
        public static ProxyApi.Server StartApi(int port, int intervalSeconds, params string[] keys)
        {
            ProxyApi.Server server = new ProxyApi.Server(port, keys, intervalSeconds);
            server.Start();
            ApiHelper.svUrl = "http://127.0.0.1:" + port;
            return server;
        }
    }
}
