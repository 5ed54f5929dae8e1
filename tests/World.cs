/*
 * Shared test scaffolding: WorldTest resets Host and Kit before each test and resets Host again
 * afterwards, and Loopback serves local HTTP replies and records the requests it gets. Parallel
 * runs are disabled because every test works on the same static world and configuration.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Every test starts from a reset world: no objects, time 0, no input, empty preferences.</summary>
public abstract class WorldTest : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this reset runs before every test.
	/// </summary>
	protected WorldTest() { Host.Reset(); Kit.Reset(); }
	/// <summary>
	/// Virtual so subclasses can restore their own static settings first and then call this.
	/// </summary>
	public virtual void Dispose() { Host.Reset(); }
}

/// <summary>An HTTP listener on 127.0.0.1 that answers every request with one reply and keeps what it received.</summary>
public sealed class Loopback : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	/// <summary>
	/// Written by the server thread; adds are done under a lock on the list.
	/// </summary>
	public readonly List<(string method, string path, Dictionary<string, string> headers, string body)> requests = new();
	public string Url { get; }
	/// <summary>
	/// Read again for each request, so a change applies to every later reply.
	/// </summary>
	public string Reply = "";

	public Loopback(string reply = "")
	{
		Reply = reply;
		for (int attempt = 0; ; attempt++)
		{
			// Binding a TcpListener to port 0 gets a free port from the system; the probe is
			// stopped before the HttpListener takes that port.
			int port = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0) is var probe ? Start(probe) : 0;
			try
			{
				listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
				listener.Start();
				Url = "http://127.0.0.1:" + port + "/";
				break;
			}
			catch (HttpListenerException) when (attempt < 5) { listener.Prefixes.Clear(); }
		}
		// A background thread does not keep the test process alive after the run.
		new Thread(Serve) { IsBackground = true }.Start();
	}

	static int Start(System.Net.Sockets.TcpListener probe)
	{
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	void Serve()
	{
		while (listener.IsListening)
		{
			try
			{
				HttpListenerContext ctx = listener.GetContext();
				// The body is read in full before the request is recorded, so tests see complete
				// bodies.
				string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
				var headers = new Dictionary<string, string>();
				foreach (string k in ctx.Request.Headers.AllKeys) headers[k] = ctx.Request.Headers[k];
				lock (requests) requests.Add((ctx.Request.HttpMethod, ctx.Request.Url.AbsolutePath, headers, body));
				byte[] bytes = Encoding.UTF8.GetBytes(Reply);
				ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
				ctx.Response.Close();
			}
			catch (Exception) { if (!listener.IsListening) return; }
		}
	}

	/// <summary>
	/// Errors from stopping are ignored so disposal cannot fail a test.
	/// </summary>
	public void Dispose() { try { listener.Stop(); } catch { } }

	/// <summary>A URL on this machine where nothing listens.</summary>
	public static string Closed() => "http://127.0.0.1:" + Start(new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0)) + "/";
}
