using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// The example's scene, loaded once with its own persistent data folder and the stand-in server on
/// a free port. The tests share the engine's static state, so they run in this one collection.
/// </summary>
public class Scene
{
	public Scene()
	{
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid()));
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Program.Start(port);
		GameServer.serverUrl = PLog.logServer = "http://127.0.0.1:" + port;
		Example.LoadScene();
		PlayerLoop.Frame(1f / 30);
	}

	public static GameObject Find(string path) { return GameObject.Find(path); }
	public static string Label(string path) { return Find(path).GetComponent<UILabel>().text; }
	public static bool Open(string id) { return PanelManager.S.Get(id) != null; }
	public static BaseData Base { get { return UserData.Instance.baseData; } }

	/// <summary>A message from the native side, sent to the object that holds NativeCallBack.</summary>
	public static void Native(string method, string message) { Find("GameApp").SendMessage(method, message); }

	public static void Frames(int count, float seconds)
	{
		for (int i = 0; i < count; i++) PlayerLoop.Frame(seconds);
	}

	/// <summary>Runs frames that take no game time until done, for at most five seconds.</summary>
	public static void Until(Func<bool> done)
	{
		for (int i = 0; i < 500 && !done(); i++) {
			Thread.Sleep(10);
			PlayerLoop.Frame(0);
		}
		Assert.True(done());
	}

	public static List<string> AndroidCalls(Action action)
	{
		int before = AndroidJavaObject.calls.Count;
		action();
		return AndroidJavaObject.calls.Skip(before).ToList();
	}

	/// <summary>The decoded lines of every log file waiting in PLog's folder.</summary>
	public static string Logs()
	{
		return string.Join("\n", Directory.GetFiles(PLog.logPath).SelectMany(File.ReadAllLines)
			.Select(line => Encoding.UTF8.GetString(Convert.FromBase64String(line))));
	}
}

/// <summary>Collects what is printed while it is open.</summary>
public class Printed : IDisposable
{
	private readonly TextWriter before = Console.Out;
	private readonly StringWriter writer = new StringWriter();
	private readonly TextWriter synchronized;

	public Printed()
	{
		synchronized = TextWriter.Synchronized(writer);
		Console.SetOut(synchronized);
	}

	public string Text { get { lock (synchronized) return writer.ToString(); } }
	public void Dispose() { Console.SetOut(before); }
}

[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<Scene> { }
