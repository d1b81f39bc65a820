// Stand-in for the IO server (a server that commands other machines, not rebuilt here). It listens
// on 127.0.0.1 at the port it is given; to every connection it sends its project file, then a line
// "END", and keeps the connection open until the client closes it. The native client stand-in
// (stubs/kxIOClient) reads the project and keeps the tag values.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace IOServerStandIn
{
    public class Server
    {
        readonly byte[] project;
        readonly List<Socket> clients = new List<Socket>();
        TcpListener listener;

        public Server(string projectFile)
        {
            project = Encoding.UTF8.GetBytes(File.ReadAllText(projectFile, Encoding.UTF8).TrimEnd() + "\nEND\n");
        }

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        /// <summary>Starts listening; port 0 takes a free port.</summary>
        public void Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        /// <summary>Stops listening and drops every session.</summary>
        public void Stop()
        {
            listener.Stop();
            lock (clients)
            {
                foreach (Socket client in clients)
                    client.Close();
                clients.Clear();
            }
        }

        void Accept()
        {
            try
            {
                for (;;)
                {
                    Socket client = listener.AcceptSocket();
                    lock (clients)
                        clients.Add(client);
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        void Serve(Socket client)
        {
            try
            {
                client.Send(project);
                byte[] buffer = new byte[256];
                while (client.Receive(buffer) > 0) { }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            lock (clients)
                clients.Remove(client);
            client.Close();
        }
    }

    static class Program
    {
        /// <summary>ioserver [port [project file]]: port 12380 and project.txt beside the program by default.</summary>
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 12380;
            string file = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "project.txt");
            Server server = new Server(file);
            server.Start(port);
            Console.WriteLine("IO server stand-in on 127.0.0.1:" + server.Port + ", project " + file);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
