using System;
using System.Text;
using GameServerStandIn;
using NL2DHost;

// The start: server stand-in (unless --server URL), the scene from host/scene.txt, then typed commands from stdin.
string url = null;
int at = Array.IndexOf(args, "--server");
if (at >= 0 && at + 1 < args.Length) url = args[at + 1];
GameServer server = null;
if (url == null) { server = new GameServer(); url = server.Start(); }
Console.InputEncoding = Console.OutputEncoding = new UTF8Encoding(false);
try
{
	var shell = new HostShell(url);
	Console.WriteLine("server " + url + "; commands: wait SECONDS, click PATH, key NAME, print PATH, call PATH Component.Member [args], quit");
	string line;
	while (!shell.Quit && (line = Console.ReadLine()) != null)
	{
		var output = shell.Execute(line);
		if (output != "") Console.WriteLine(output);
	}
}
finally { server?.Stop(); }
