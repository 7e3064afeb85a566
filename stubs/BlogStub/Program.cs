// Stand-in for the blog's web server (blog.example), which can't be reached here.
// Usage: BlogStub PORT FEED - listens on 127.0.0.1:PORT and answers every GET with the bytes
// of the file FEED. The window reaches it through http_proxy=http://127.0.0.1:PORT.
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace BlogStub
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Serve(listener, File.ReadAllBytes(args[1]));
        }

        public static void Serve(TcpListener listener, byte[] feed)
        {
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                using (NetworkStream stream = client.GetStream())
                {
                    StreamReader request = new StreamReader(stream, Encoding.ASCII);
                    while (!string.IsNullOrEmpty(request.ReadLine()))
                    {
                    }
                    byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/rss+xml\r\nContent-Length: "
                        + feed.Length + "\r\nConnection: close\r\n\r\n");
                    stream.Write(head, 0, head.Length);
                    stream.Write(feed, 0, feed.Length);
                }
            }
        }
    }
}
