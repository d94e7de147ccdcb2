// Stand-in for the privacy-policy text server the PrivacyPolicy popup downloads from. A small local
// HTTP server reached through the http_proxy setting: it answers the policy address
// (/privacy_policy.txt) with a policy text and any other address (the connection probe) with a
// short page. Usage: PolicyServer [port], default 8099.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

public static class Program
{
	const string PolicyPath = "/privacy_policy.txt";

	const string PolicyText =
		"Privacy Policy\r\n\r\n" +
		"This game collects no personal information that identifies you. Your progress, coins and settings are stored only on your device.\r\n\r\n" +
		"The game may show advertisements and offer in-app purchases. Ad and payment providers may process technical data, such as your device type and an advertising identifier, under their own privacy policies.\r\n\r\n" +
		"Anonymous usage statistics, such as which screens are opened, help us improve the game. You can reset your advertising identifier or limit ad tracking in your device settings at any time.\r\n\r\n" +
		"We may update this policy; the current version is always shown in the game. If you have questions about your privacy, contact us through the store page of the game.";

	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 8099;
		TcpListener listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Console.WriteLine("Policy server listening on 127.0.0.1:" + port);
		while (true)
		{
			using (TcpClient client = listener.AcceptTcpClient())
			{
				try
				{
					Serve(client.GetStream());
				}
				catch (IOException e)
				{
					Console.WriteLine("connection error: " + e.Message);
				}
			}
		}
	}

	static void Serve(NetworkStream stream)
	{
		StreamReader reader = new StreamReader(stream, Encoding.ASCII);
		string requestLine = reader.ReadLine();
		if (string.IsNullOrEmpty(requestLine))
		{
			return;
		}
		// The headers are read to their blank line and not used.
		string header = reader.ReadLine();
		while (!string.IsNullOrEmpty(header))
		{
			header = reader.ReadLine();
		}

		// A proxy request names the absolute URL; a direct one only the path.
		string[] parts = requestLine.Split(' ');
		string target = parts.Length > 1 ? parts[1] : "/";
		Uri uri;
		string path = Uri.TryCreate(target, UriKind.Absolute, out uri) ? uri.AbsolutePath : target;
		bool policy = path == PolicyPath;

		byte[] body = Encoding.UTF8.GetBytes(policy ? PolicyText : "OK");
		string head = "HTTP/1.1 200 OK\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
		byte[] headBytes = Encoding.ASCII.GetBytes(head);
		stream.Write(headBytes, 0, headBytes.Length);
		stream.Write(body, 0, body.Length);
		stream.Flush();
		Console.WriteLine(requestLine + " -> " + (policy ? "privacy policy" : "200 OK"));
	}
}
