// Part of the server stand-ins: an HTTP server on 127.0.0.1, on a free port, that answers each
// request on a worker thread through its subclass until it is stopped.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Servers
{
	public abstract class LoopbackServer : IDisposable
	{
		readonly HttpListener listener = new HttpListener();
		readonly Thread loop;

		protected LoopbackServer()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			Url = "http://127.0.0.1:" + port + "/";
			listener.Prefixes.Add(Url);
			listener.Start();
			loop = new Thread(Serve) { IsBackground = true };
			loop.Start();
		}

		/// <summary>The server's address, ending in "/".</summary>
		public string Url { get; private set; }

		/// <summary>The answer to a request for the page (the path without its first "/"), with
		/// the fields of its query and form; null answers 404.</summary>
		protected abstract string Answer(string page, NameValueCollection fields);

		protected virtual string ContentType {
			get { return "text/plain; charset=utf-8"; }
		}

		void Serve()
		{
			while (listener.IsListening) {
				HttpListenerContext context;
				try {
					context = listener.GetContext();
				} catch (HttpListenerException) {
					return;
				} catch (ObjectDisposedException) {
					return;
				}
				ThreadPool.QueueUserWorkItem(state => Reply(context));
			}
		}

		void Reply(HttpListenerContext context)
		{
			using (HttpListenerResponse response = context.Response) {
				NameValueCollection fields = new NameValueCollection(context.Request.QueryString);
				if (context.Request.HasEntityBody)
					using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
						AddForm(fields, reader.ReadToEnd());
				string answer = Answer(context.Request.Url.AbsolutePath.TrimStart('/'), fields);
				if (answer == null) {
					response.StatusCode = 404;
					return;
				}
				byte[] body = Encoding.UTF8.GetBytes(answer);
				response.ContentType = ContentType;
				response.ContentLength64 = body.Length;
				response.OutputStream.Write(body, 0, body.Length);
			}
		}

		/// <summary>The fields of a form body, "name=value" pairs joined by "&amp;".</summary>
		static void AddForm(NameValueCollection fields, string form)
		{
			foreach (string pair in form.Split('&')) {
				if (pair.Length == 0)
					continue;
				int equals = pair.IndexOf('=');
				string name = equals < 0 ? pair : pair.Substring(0, equals);
				string value = equals < 0 ? string.Empty : pair.Substring(equals + 1);
				fields.Add(Uri.UnescapeDataString(name.Replace('+', ' ')), Uri.UnescapeDataString(value.Replace('+', ' ')));
			}
		}

		public void Dispose()
		{
			listener.Close();
		}
	}
}
