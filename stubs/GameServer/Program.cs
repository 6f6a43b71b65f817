// Stand-in for the game's HTTP server. It answers the paths of GameServerPath that the game's
// services call, in the {"jsonResponse":{"statusCode":...,"response":...}} shape the game parses,
// and keeps one player's state in memory while it runs. Every answer is worked out from the request
// and that state. It listens on 127.0.0.1 at the port of the setting GAME_SERVER_PORT (an
// environment variable, 8642 when unset). Plain: one player, no storage, no security.
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;

namespace GameServer;

public static class Program
{
	public const int DEFAULT_PORT = 8642;

	public static int Main(string[] args)
	{
		string setting = System.Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
		int port = string.IsNullOrEmpty(setting) ? DEFAULT_PORT : int.Parse(setting);
		string baseUrl = "http://127.0.0.1:" + port;

		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(baseUrl + "/");
		listener.Start();
		Console.WriteLine("game server stand-in listening on " + baseUrl);

		Api api = new Api(new State(), baseUrl);
		while (true)
		{
			HttpListenerContext context = listener.GetContext();
			try
			{
				serve(api, context);
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
				context.Response.StatusCode = 500;
				context.Response.Close();
			}
		}
	}

	/// <summary>
	/// One request at a time, so the state needs no locking.
	/// </summary>
	private static void serve(Api p_api, HttpListenerContext p_context)
	{
		HttpListenerRequest request = p_context.Request;
		Dictionary<string, string> fields = new Dictionary<string, string>();
		readFields(request.Url.Query, fields);
		if (request.HasEntityBody)
		{
			using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
				readFields(reader.ReadToEnd(), fields);
		}

		string path = request.Url.AbsolutePath;
		object reply = p_api.answer(path, new Request(fields));
		Console.WriteLine(request.HttpMethod + " " + path + " " + (null == reply ? "404" : "200"));

		HttpListenerResponse response = p_context.Response;
		if (null == reply)
		{
			response.StatusCode = 404;
			response.Close();
			return;
		}
		byte[] body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(reply));
		response.ContentType = "application/json; charset=utf-8";
		response.ContentLength64 = body.Length;
		response.OutputStream.Write(body, 0, body.Length);
		response.Close();
	}

	/// <summary>
	/// Reads URL-encoded name=value pairs, as a form post or a query string carries them.
	/// </summary>
	private static void readFields(string p_text, Dictionary<string, string> p_fields)
	{
		foreach (string pair in p_text.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			int at = pair.IndexOf('=');
			string name = at < 0 ? pair : pair.Substring(0, at);
			string value = at < 0 ? string.Empty : pair.Substring(at + 1);
			p_fields[WebUtility.UrlDecode(name)] = WebUtility.UrlDecode(value);
		}
	}
}

/// <summary>
/// The fields of one request. The game sends every value as text; "null" stands for a null value.
/// </summary>
public class Request
{
	private Dictionary<string, string> m_fields;

	public Request(Dictionary<string, string> p_fields)
	{
		m_fields = p_fields;
	}

	public string text(string p_name)
	{
		string value;
		if (!m_fields.TryGetValue(p_name, out value) || value == "null")
			return null;
		return value;
	}

	public int number(string p_name, int p_default = 0)
	{
		int value;
		return int.TryParse(text(p_name), out value) ? value : p_default;
	}

	/// <summary>
	/// "1", "true" and "True" count as true.
	/// </summary>
	public bool flag(string p_name)
	{
		string value = text(p_name);
		return value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
	}

	/// <summary>
	/// A comma-separated list of numbers, such as "3,7".
	/// </summary>
	public List<int> numbers(string p_name)
	{
		List<int> result = new List<int>();
		string value = text(p_name);
		if (null == value)
			return result;
		foreach (string part in value.Split(',', StringSplitOptions.RemoveEmptyEntries))
		{
			int number;
			if (int.TryParse(part.Trim(), out number))
				result.Add(number);
		}
		return result;
	}
}
