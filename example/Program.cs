using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// dotnet run --project example [prefs-file]: starts the game, then reads commands from standard input, one a
// line (wait SECONDS, tap X Y, tapui X Y, swipe X1 Y1 X2 Y2, press BUTTON, quit), with a status line after each.
// The engine seeds Random differently on each launch.
Scenes.Start(args.Length > 0 ? args[0] : null, Environment.TickCount);
Console.WriteLine("headline: " + Scenes.Headline.GetComponent<Text>().text + " | marker: " + Scenes.Marker.bestHigh.text + " " + Scenes.Marker.highscore.text);
Status();
string line;
while ((line = Console.ReadLine()) != null)
{
	string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (a.Length == 0)
	{
		continue;
	}
	string command = a[0];
	int arity = command switch { "quit" => 0, "wait" or "press" => 1, "tap" or "tapui" => 2, "swipe" => 4, _ => -1 };
	float[] n = a.Skip(1).Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : float.NaN).ToArray();
	if (arity < 0)
	{
		Console.WriteLine("unknown command: " + line);
		continue;
	}
	if (a.Length != arity + 1 || command != "press" && n.Any(float.IsNaN))
	{
		Console.WriteLine("usage: wait SECONDS | tap X Y | tapui X Y | swipe X1 Y1 X2 Y2 | press BUTTON | quit");
		continue;
	}
	if (command == "quit")
	{
		break;
	}
	if (command == "wait")
	{
		Host.Run(n[0]);
	}
	else if (command == "tap" || command == "tapui")
	{
		Scenes.Tap(n[0], n[1], command == "tapui");
	}
	else if (command == "swipe")
	{
		Scenes.Swipe(n[0], n[1], n[2], n[3]);
	}
	else
	{
		Button b = Scenes.Button(a[1]);
		if (!b)
		{
			Console.WriteLine("no active button named " + a[1]);
		}
		else if (!b.interactable)
		{
			Console.WriteLine(a[1] + " is not interactable");
		}
		else
		{
			b.onClick.Invoke();
		}
	}
	Status();
}
// The engine saves the prefs when the player quits.
PlayerPrefs.Save();

static void Status()
{
	Monster m = Monster.instance;
	string panels = string.Join(",", Scenes.Panels.Where(p => p.activeInHierarchy).Select(p => p.name));
	Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "> time {0:0.00} floor {1} health {2} coins {3} (bank {4}) side {5} dead {6} best {7} crown {8} panels {9}",
		Time.time, m.m_LastCachedFloor, m.m_Health, m.m_Coins, PlayerPrefs.GetInt("Coins", 0), m.side, m.m_Dead, PlayerPrefs.GetInt("MaxScore", 0), m.m_Crown.gameObject.activeSelf, panels)
		+ " sound " + (Scenes.Music.mute ? "off" : "on"));
	PreviewManager pm = PreviewManager.instance;
	if (Scenes.Characters.activeInHierarchy)
	{
		Button b = new[] { pm.buy, pm.buyInApp, pm.play }.First(x => x.gameObject.activeSelf);
		Console.WriteLine("  character " + pm.text.text + " coins " + pm.coins.text + " count " + pm.monsters.text + " button " + b.name
			+ (b == pm.buy ? " " + pm.buyText.text : "") + (b.interactable ? "" : " (not interactable)"));
	}
}
