using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, as Unity does, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh game as a player starts it: its own game server stand-in (a new process, so a new
/// player) and the host example driving the game, with helpers to find and tap what is on screen.
/// </summary>
public class GameSession : IDisposable
{
	private Process m_server;
	public GameHost host;

	public GameSession()
	{
		int port = freePort();
		ProcessStartInfo start = new ProcessStartInfo("dotnet", typeof(GameServer.Program).Assembly.Location);
		start.Environment["GAME_SERVER_PORT"] = port.ToString();
		start.RedirectStandardOutput = true;
		m_server = Process.Start(start);
		m_server.StandardOutput.ReadLine();
		m_server.StandardOutput.BaseStream.CopyToAsync(Stream.Null);
		System.Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + port);
		Engine.reset();
		// the game's service (with its request queue and store) is a static, which outlives a session
		typeof(ServiceLayer).GetField("s_service", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		string dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dataPath);
		host = new GameHost(dataPath);
		host.m_frameMilliseconds = 5;
	}

	private static int freePort()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	public Game game
	{
		get { return host.game; }
	}

	public string screen
	{
		get { return host.screen(); }
	}

	public bool shows(string p_text)
	{
		return find(p_text) != null;
	}

	/// <summary>Steps frames until the screen shows the text; fails the test when it never does.</summary>
	public void waitFor(string p_text, int p_maxFrames = 600)
	{
		for (int i = 0; i < p_maxFrames && !shows(p_text); i++)
		{
			host.wait(1);
		}
		Assert.True(shows(p_text), "the screen never showed \"" + p_text + "\":\n" + screen);
	}

	/// <summary>Taps the middle of the last (topmost) thing drawn with that text or image name.</summary>
	public void tap(string p_text)
	{
		GUIDrawn drawn = find(p_text);
		Assert.True(drawn != null, "nothing on screen shows \"" + p_text + "\":\n" + screen);
		host.tap(drawn.rect.x + drawn.rect.width / 2, drawn.rect.y + drawn.rect.height / 2);
	}

	private GUIDrawn find(string p_text)
	{
		GUIDrawn found = null;
		foreach (GUIDrawn drawn in host.drawn)
		{
			if (drawn.text == p_text)
			{
				found = drawn;
			}
		}
		return found;
	}

	/// <summary>From the splash to the first screen after login: logs in as a new guest and touches to start.</summary>
	public void login()
	{
		waitFor(Localization.getString("TXT_BUTTON_LOGIN"));
		tap(Localization.getString("TXT_BUTTON_LOGIN"));
		waitFor(Localization.getString("TXT_LABEL_TOUCHTOSTART"), 1500);
		host.tap(480, 300);
		host.wait(60);
	}

	public void Dispose()
	{
		try
		{
			m_server.Kill();
		}
		catch (InvalidOperationException)
		{
		}
		m_server.Dispose();
	}
}
