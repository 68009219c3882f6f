// Stand-in for the package's update server: a small working replacement, reached as an HTTP proxy (http_proxy).
// It answers the About window's version request with "ok" when the version sent is its newest, else with its newest.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

public static class UpdateServer
{
	/// <summary>Usage: UpdateServer NEWEST [PORT]. Prints the address to give as http_proxy.</summary>
	public static void Main(string[] args)
	{
		TcpListener listener = Start(args[0], args.Length > 1 ? int.Parse(args[1]) : 8080);
		Console.WriteLine("http_proxy=http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
		Thread.Sleep(Timeout.Infinite);
	}

	public static TcpListener Start(string newest, int port)
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Thread thread = new Thread(() => Serve(listener, newest));
		thread.IsBackground = true;
		thread.Start();
		return listener;
	}

	static void Serve(TcpListener listener, string newest)
	{
		while (true)
		{
			TcpClient accepted;
			try { accepted = listener.AcceptTcpClient(); }
			catch (SocketException) { return; }
			using (TcpClient client = accepted)
			using (NetworkStream stream = client.GetStream())
			{
				StreamReader reader = new StreamReader(stream);
				string request = reader.ReadLine() ?? "";
				while (!string.IsNullOrEmpty(reader.ReadLine())) { }
				Match version = Regex.Match(request, @"[?&]vers=([^& ]*)");
				string sent = version.Success ? Uri.UnescapeDataString(version.Groups[1].Value) : "";
				byte[] body = Encoding.UTF8.GetBytes(sent == newest ? "ok" : newest);
				byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
				stream.Write(head, 0, head.Length);
				stream.Write(body, 0, body.Length);
			}
		}
	}
}
