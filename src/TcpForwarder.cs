/*
 * Relays TCP connections from a loopback port to one host and port: Start opens the listener and
 * runs an accept loop on a thread of its own. For each client that loop connects upstream and
 * copies bytes both ways on two Pipe threads. The sockets of every pair sit in one list under its
 * own lock, so Stop can close them all, and closing the listener ends the accept loop.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ProxyHost
{
    // Relays a local port to a proxy's "host:port", both ways, one pair of threads per connection.
    public class TcpForwarder
    {
        private TcpListener listener;
        private List<TcpClient> connections = new List<TcpClient>();

        public void Start(int localPort, string target)
        {
            string[] parts = target.Split(':');
            // Loopback only, so only this machine reaches the relay.
            TcpListener listening = new TcpListener(IPAddress.Loopback, localPort);
            try
            {
                listening.Start();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Cannot listen on port " + localPort + ": " + ex.Message);
                return;
            }
            this.listener = listening;
            this.StartThread(() => this.Accept(listening, parts[0], int.Parse(parts[1])));
        }

        public void Stop()
        {
            if (this.listener != null)
            {
                this.listener.Stop();
                this.listener = null;
            }
            lock (this.connections)
            {
                foreach (TcpClient connection in this.connections)
                {
                    connection.Close();
                }
                this.connections.Clear();
            }
        }

        private void Accept(TcpListener listening, string host, int port)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listening.AcceptTcpClient();
                }
                catch (Exception)
                {
                    // Stop closed the listener.
                    return;
                }
                TcpClient server = new TcpClient();
                try
                {
                    server.Connect(host, port);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Cannot reach " + host + ":" + port + ": " + ex.Message);
                    client.Close();
                    continue;
                }
                // Both sockets are listed before their Pipe threads start, so a Stop from here on
                // closes them.
                lock (this.connections)
                {
                    this.connections.Add(client);
                    this.connections.Add(server);
                }
                this.StartThread(() => this.Pipe(client, server));
                // When one direction ends, its Pipe closes both sockets, which also ends the other
                // direction's copy.
                this.StartThread(() => this.Pipe(server, client));
            }
        }

        // Copies one way until either side closes, then closes both.
        private void Pipe(TcpClient from, TcpClient to)
        {
            try
            {
                from.GetStream().CopyTo(to.GetStream());
            }
            catch (Exception)
            {
            }
            // The second Pipe of a pair repeats this step; a second Close and a Remove of an
            // absent socket do nothing.
            from.Close();
            to.Close();
            lock (this.connections)
            {
                this.connections.Remove(from);
                this.connections.Remove(to);
            }
        }

        // Background threads, so that a relay does not keep the program alive once the form is closed.
        private void StartThread(ThreadStart start)
        {
            Thread thread = new Thread(start);
            thread.IsBackground = true;
            thread.Start();
        }
    }
}
