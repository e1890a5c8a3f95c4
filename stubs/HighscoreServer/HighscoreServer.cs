// Stand-in for the game's online highscores server: listens on 127.0.0.1 at the port it is
// given, keeps the posted scores in memory and answers a mode's table best first.
//   GET /post?name=N&score=S&mode=M    stores the score, answers "OK"
//   GET /scores?mode=M                 one "name<TAB>score" line a score, best first
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;

public class HighscoreServer
{
	HttpListener m_Listener = new HttpListener();
	List<(int iMode, string szName, int iScore)> m_Scores = new List<(int, string, int)>();

	public static void Main(string[] args)
	{
		var iPort = args.Length > 0 ? int.Parse(args[0]) : 8080;
		new HighscoreServer().Start(iPort);
		Console.WriteLine("Highscore server listening on http://127.0.0.1:" + iPort + "/ (Ctrl+C stops it)");
		System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
	}

	public virtual void Start(int iPort)
	{
		m_Listener.Prefixes.Add("http://127.0.0.1:" + iPort + "/");
		m_Listener.Start();
		Task.Run(Serve);
	}

	async Task Serve()
	{
		while (m_Listener.IsListening)
		{
			var context = await m_Listener.GetContextAsync();
			var query = context.Request.QueryString;
			var iStatus = 200;
			var szAnswer = "";
			lock (m_Scores)
			{
				if (context.Request.Url.AbsolutePath == "/post" && int.TryParse(query["mode"], out var iMode) && int.TryParse(query["score"], out var iScore) && !string.IsNullOrEmpty(query["name"]))
				{
					m_Scores.Add((iMode, query["name"], iScore));
					szAnswer = "OK";
				}
				else if (context.Request.Url.AbsolutePath == "/scores" && int.TryParse(query["mode"], out iMode))
					szAnswer = string.Concat(m_Scores.Where(s => s.iMode == iMode).OrderByDescending(s => s.iScore).Select(s => s.szName + "\t" + s.iScore + "\n"));
				else
					iStatus = 400;
			}
			var data = Encoding.UTF8.GetBytes(szAnswer);
			context.Response.StatusCode = iStatus;
			context.Response.ContentType = "text/plain; charset=utf-8";
			context.Response.OutputStream.Write(data, 0, data.Length);
			context.Response.Close();
		}
	}
}
