/*
 * Checks the analytics hits the game sends and the cookie each reply sets. Each test runs
 * AnalyticsProxy on Game.Port, which records every hit it gets as one line of text. The tests then
 * match those lines by position and compare their cid and cookie fields, both within one run and
 * across two separate runs of the program.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

public class AnalyticsTests
{
	/// <summary>
	/// Returns the value after " name=" up to the next space, or "" when the field is absent,
	/// because a failed Match has an empty group. For example, "cid=42 t=event" gives "42" for
	/// "cid".
	/// </summary>
	static string Field(string hit, string name) => Regex.Match(hit, " " + name + "=(\\S*)").Groups[1].Value;

	[Fact]
	public void Level1PlaysItsBgmAndLogsThePageAndLoadEventWhoseReplyBecomesTheCookie()
	{
		List<string> hits = new List<string>();
		// Clearing the cookie first makes the first two hits go out with an empty cookie= field.
		CustomAnalytics.setCookie("");
		string shown, cookie;
		using (AnalyticsProxy.Serve(Game.Port, hits.Add))
		{
			shown = Game.Load();
			cookie = CustomAnalytics.getCookie();
			Game.Find<CustomAnalytics>().LogEvent("MaxScore", "OnLose", "Level-1", 3);
		}
		Assert.Contains("BGM sound plays", shown);
		Assert.Matches(@"^logpage\.php v=1 tid=UA-00000000-1 cid=\d+ t=pageview dh=www\.analytics-site\.example dp=Level-1 dt=Level-1 cookie=$", hits[0]);
		Assert.Matches(@"^logevent\.php v=1 tid=UA-00000000-1 cid=\d+ dh=www\.analytics-site\.example t=event ec=Scene ea=Load el=Level-1 cookie=$", hits[1]);
		Assert.NotEmpty(cookie);
		// The event logged after the load carries the cookie set by the load hits' reply.
		Assert.Contains(" ec=MaxScore ea=OnLose el=Level-1 ev=3 cookie=" + cookie + " ", hits[2]);
	}

	[Fact]
	public void AFailedHitClearsTheCookie()
	{
		Game.Load();
		CustomAnalytics.setCookie("stale");
		// No proxy is served in this test, so the hit gets no reply, and the following Play step
		// lets that failure clear the stored cookie.
		Game.Find<CustomAnalytics>().LogEvent("Scene", "Load", "Level-1");
		Game.Play("");
		Assert.Equal("", CustomAnalytics.getCookie());
	}

	[Fact]
	public void TheNextRunSendsTheSameUserIdAndTheCookieStoredByTheFirst()
	{
		List<string> hits = new List<string>();
		string folder = Directory.CreateTempSubdirectory().FullName;
		using (AnalyticsProxy.Serve(Game.Port, hits.Add))
			for (int run = 0; run < 2; run++)
			{
				// The child process inherits the http_proxy variable set in Game.ProxySetting.
				// Sharing one working folder lets the second run read what the first one stored.
				ProcessStartInfo info = new ProcessStartInfo("dotnet", typeof(Program).Assembly.Location) { WorkingDirectory = folder, RedirectStandardInput = true, RedirectStandardOutput = true };
				Process start = Process.Start(info);
				start.StandardInput.WriteLine("1");
				start.StandardInput.Close();
				// The output is read to the end before WaitForExit, so a full output pipe cannot
				// block the child.
				start.StandardOutput.ReadToEnd();
				start.WaitForExit();
			}
		// Two hits per run: the page view and the Load event.
		Assert.Equal(4, hits.Count);
		Assert.Equal(Field(hits[0], "cid"), Field(hits[2], "cid"));
		Assert.Empty(Field(hits[0], "cookie"));
		Assert.NotEmpty(Field(hits[2], "cookie"));
		Assert.Equal(Field(hits[2], "cookie"), Field(hits[3], "cookie"));
	}
}
