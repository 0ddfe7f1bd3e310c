using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Telerik.TestStudio.Analytics.Tests
{
	/// <summary>
	/// Stands in for the analytics collect service: records the form fields of every hit posted to
	/// http://127.0.0.1:port/collect.
	/// </summary>
	internal sealed class HitReceiver : IDisposable
	{
		private readonly HttpListener listener = new HttpListener();
		private readonly List<IDictionary<string, string>> hits = new List<IDictionary<string, string>>();

		public HitReceiver()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			var port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			Url = "http://127.0.0.1:" + port + "/collect";
			listener.Prefixes.Add(Url + "/");
			listener.Start();
			new Thread(Receive) { IsBackground = true }.Start();
		}

		public string Url { get; }

		public IList<IDictionary<string, string>> Hits
		{
			get { lock (hits) return hits.ToList(); }
		}

		/// <summary>
		/// Waits until no hit has come for a quiet spell (at most ten seconds in all).
		/// </summary>
		public IList<IDictionary<string, string>> WaitForQuiet(int quietMilliseconds = 700)
		{
			var deadline = DateTime.UtcNow.AddSeconds(10);
			var count = -1;
			while (DateTime.UtcNow < deadline)
			{
				var now = Hits.Count;
				if (now == count)
					break;
				count = now;
				Thread.Sleep(quietMilliseconds);
			}
			return Hits;
		}

		public void Dispose()
		{
			listener.Close();
		}

		private void Receive()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}

				string body;
				using (var reader = new StreamReader(context.Request.InputStream))
					body = reader.ReadToEnd();
				var fields = body.Split('&').Select(p => p.Split('='))
					.ToDictionary(p => Uri.UnescapeDataString(p[0].Replace('+', ' ')), p => Uri.UnescapeDataString(p[1].Replace('+', ' ')));
				lock (hits)
					hits.Add(fields);
				context.Response.StatusCode = 200;
				context.Response.Close();
			}
		}
	}
}
