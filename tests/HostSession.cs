using System;
using GameServerStandIn;
using NL2DHost;
using UnityEngine;

// A host run for tests: the scene from host/scene.txt, the start frames, and the host's command interpreter.
public class HostSession : IDisposable
{
	public GameServer Server;
	public string Url;
	public HostShell Shell;

	public HostSession(bool startServer = true)
	{
		PlayerLoop.Reset();
		if (startServer) { Server = new GameServer(); Url = Server.Start(); }
		try { Shell = new HostShell(Url); }
		catch { Server?.Stop(); throw; }
	}

	public string Run(string line) { return Shell.Execute(line); }

	// Replies come over real HTTP: poll (up to 15 s) rather than wait a fixed time.
	public bool WaitFor(Func<bool> cond)
	{
		for (int i = 0; i < 150 && !cond(); i++) Run("wait 0.1");
		return cond();
	}

	public T Get<T>(string path) where T : Component
	{
		var go = Shell.Find(path);
		return go != null ? go.GetComponent<T>() : null;
	}

	public void Dispose() { Server?.Stop(); }
}
