// Stand-in for the analytics proxy behind CustomAnalytics' url, on this machine: the game reaches it
// through the http_proxy setting. It answers POST .../logpage.php and .../logevent.php, prints each
// hit's fields on one line and replies with the hit's cookie, or a new one when none was sent.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Web;

public static class AnalyticsProxy
{
	public static void Main(string[] args)
	{
		Serve(args.Length > 0 ? int.Parse(args[0]) : 8765, Console.WriteLine);
		Console.WriteLine("Analytics proxy listening");
		Thread.Sleep(Timeout.Infinite);
	}

	/// <summary>Listens on the port until the listener is stopped; print gets one line a hit.</summary>
	public static HttpListener Serve(int port, Action<string> print)
	{
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://+:" + port + "/");
		listener.Start();
		new Thread(() =>
		{
			while (listener.IsListening)
			{
				try { Answer(listener.GetContext(), print); }
				catch (HttpListenerException) { }
				catch (ObjectDisposedException) { }
			}
		}) { IsBackground = true }.Start();
		return listener;
	}

	static void Answer(HttpListenerContext context, Action<string> print)
	{
		string page = context.Request.Url.AbsolutePath.Split('/').Last();
		if (context.Request.HttpMethod != "POST" || (page != "logpage.php" && page != "logevent.php"))
		{
			context.Response.StatusCode = 404;
			context.Response.Close();
			return;
		}
		var fields = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
		string cookie = string.IsNullOrEmpty(fields["cookie"]) ? Guid.NewGuid().ToString("N") : fields["cookie"];
		print(page + " " + string.Join(" ", fields.AllKeys.Select(k => k + "=" + fields[k])));
		context.Response.Close(System.Text.Encoding.UTF8.GetBytes(cookie), false);
	}
}
