// Stand-in for the ad server: serves the files under its own folder by the request's path,
// whatever the host name, also when the request comes to it as an HTTP proxy.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public static class AdServer
{
	static void Main(string[] args)
	{
		int port = Start(args.Length > 0 ? int.Parse(args[0]) : 8080);
		Console.WriteLine("Ad server on http://127.0.0.1:" + port);
		Thread.Sleep(Timeout.Infinite);
	}

	// Port 0 takes a free port; the port listened on is returned.
	public static int Start(int port)
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Task.Run(async () =>
		{
			while (true)
			{
				TcpClient client = await listener.AcceptTcpClientAsync();
				_ = Task.Run(() => Serve(client));
			}
		});
		return ((IPEndPoint)listener.LocalEndpoint).Port;
	}

	static void Serve(TcpClient client)
	{
		using (client)
		using (NetworkStream stream = client.GetStream())
		{
			StreamReader reader = new StreamReader(stream);
			string[] requestLine = (reader.ReadLine() ?? "").Split(' ');
			while (!string.IsNullOrEmpty(reader.ReadLine()))
			{
			}
			// A proxy request names the whole URL; only its path counts.
			string path = requestLine.Length > 1 ? new Uri(new Uri("http://localhost"), requestLine[1]).AbsolutePath : "/";
			string file = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, Uri.UnescapeDataString(path).TrimStart('/')));
			bool found = file.StartsWith(AppContext.BaseDirectory) && File.Exists(file);
			byte[] body = found ? File.ReadAllBytes(file) : Encoding.UTF8.GetBytes("Not found");
			string type = file.EndsWith(".json") ? "application/json" : file.EndsWith(".png") ? "image/png" : "text/plain";
			byte[] head = Encoding.ASCII.GetBytes((found ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") + "\r\nContent-Type: " + type + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
			stream.Write(head);
			stream.Write(body);
		}
	}
}
