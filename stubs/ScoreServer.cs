// Stand-in for the Scoreoid score server (https://api.scoreoid.com/v1/...), which can't be had
// here: kept in memory in this process, it answers in XML only the calls GameGUI sends, with the
// fields it sends and reads. UnityEngine.WWW hands it every request for its host.
using System.Collections.Generic;
using System.Linq;
using System.Security;

public static class ScoreServer
{
	public const string HostName = "api.scoreoid.com";
	static readonly Dictionary<string, string> players = new Dictionary<string, string>();
	static readonly List<KeyValuePair<string, int>> scores = new List<KeyValuePair<string, int>>();

	public static void Reset()
	{
		players.Clear();
		scores.Clear();
	}

	public static string Answer(string method, Dictionary<string, string> form)
	{
		string username = form.GetValueOrDefault("username");
		switch (method)
		{
			case "createPlayer":
				if (players.ContainsKey(username))
					return "<error>A player with that username already exists</error>";
				players[username] = form.GetValueOrDefault("score", "0");
				return "<success>The player has been created</success>";
			case "createScore":
				scores.Add(new KeyValuePair<string, int>(username, int.Parse(form["score"])));
				return "<success>The score has been saved</success>";
			case "getPlayer":
				if (!players.ContainsKey(username))
					return "<error>Player not found</error>";
				return "<player username=\"" + SecurityElement.Escape(username) + "\" score=\"" + SecurityElement.Escape(players[username]) + "\"/>";
			case "getBestScores":
				var best = scores.OrderByDescending(s => s.Value).Take(int.Parse(form["limit"]));
				return "<scores>" + string.Concat(best.Select(s => "<player username=\"" + SecurityElement.Escape(s.Key) + "\"><score score=\"" + s.Value + "\"/></player>")) + "</scores>";
		}
		return "<error>Unknown method " + SecurityElement.Escape(method) + "</error>";
	}
}
