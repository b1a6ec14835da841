// The start of the app on the Android stand-in; it replaces the Android system that would start the
// app on a phone. It loads the app assembly, starts the activity marked MainLauncher, prints the front
// screen (its views with their id names, types, texts and states; any dialog; toasts and other
// notices) and reads commands from standard input, typed or from a file or pipe, to act as the user:
//   tap NAME          tap a view by its id name or text, a dialog button or item, a snackbar action
//   hold NAME         long-tap a view or a list row
//   type NAME TEXT    type TEXT into a view (a number picker takes a value); NAME may be a text
//                     box's hint, "-" the only text box of a dialog, "in quotes" with spaces
//   done NAME         press the keyboard's Done key in a view
//   back / up         the Back key / the action bar's Up arrow
//   intent ACTION [KEY=VALUE ...]   an intent from another app (KEY="A VALUE" with spaces)
//   wait MS / show / quit
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Android.Content;
using Android.Host;

namespace AndroidHost
{
	public static class Program
	{
		static object shown;

		public static int Main(string[] args)
		{
			BlockingCollection<string> commands = new BlockingCollection<string>();
			SemaphoreSlim done = new SemaphoreSlim(0);
			AppHost.Start(typeof(Bravodex.Resource).Assembly);
			PrintNotices();
			Show();
			Thread reader = new Thread(() =>
			{
				string line;
				while ((line = Console.ReadLine()) != null)
				{
					commands.Add(line);
					done.Wait();
				}
				commands.CompleteAdding();
			}) { IsBackground = true };
			reader.Start();
			// The UI loop runs in bounded turns, so a screen that keeps posting does not keep the
			// next command waiting.
			while (!commands.IsCompleted)
			{
				AppHost.RunPending(50, 250);
				PrintNotices();
				if (!Equals(shown, Identity()))
					Show();
				if (!commands.TryTake(out string command, 50))
					continue;
				if (Console.IsInputRedirected)
					Console.WriteLine("> " + command);
				bool go = Execute(command.Trim());
				AppHost.RunPending(300, 2000);
				PrintNotices();
				if (!go || AppHost.Front == null)
					break;
				Show();
				done.Release();
			}
			Environment.Exit(0);
			return 0;
		}

		// Runs one command; false to quit.
		static bool Execute(string command)
		{
			string[] words = command.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			string verb = words.Length > 0 ? words[0].ToLowerInvariant() : "";
			string rest = words.Length > 1 ? words[1].Trim() : "";
			string problem = null;
			switch (verb)
			{
				case "":
				case "show":
					break;
				case "tap":
					problem = HostUser.Tap(rest);
					break;
				case "hold":
					problem = HostUser.Hold(rest);
					break;
				case "type":
					Match name = Word.Match(rest);
					int end = name.Index + name.Length;
					problem = HostUser.Type(Unquote(name.Value), end < rest.Length ? rest.Substring(end + 1) : "");
					break;
				case "done":
					problem = HostUser.Done(rest);
					break;
				case "back":
					HostUser.Back();
					break;
				case "up":
					problem = HostUser.Up();
					break;
				case "intent":
					string[] parts = Word.Matches(rest).Select(m => Unquote(m.Value)).ToArray();
					Intent intent = new Intent(parts.Length > 0 ? parts[0] : "");
					foreach (string part in parts.Skip(1))
					{
						string[] pair = part.Split('=', 2);
						intent.PutExtra(pair[0], pair.Length > 1 ? pair[1] : "");
					}
					AppHost.Deliver(intent);
					break;
				case "wait":
					int.TryParse(rest, out int millis);
					AppHost.RunPending(millis, millis);
					break;
				case "quit":
				case "exit":
					return false;
				default:
					problem = "commands: tap NAME, hold NAME, type NAME TEXT, done NAME, back, up, intent ACTION [KEY=VALUE ...], wait MS, show, quit";
					break;
			}
			if (problem != null)
				Console.WriteLine("! " + problem);
			return true;
		}

		// A word of a command: up to a space outside double quotes, so that "e.g. Kitchen wall" or
		// Device="Bravodex 030" is one word.
		static readonly Regex Word = new Regex("(?:\"[^\"]*\"|[^\\s\"])+");

		static string Unquote(string word)
		{
			return word.Replace("\"", "");
		}

		static object Identity()
		{
			return (AppHost.Front, AppHost.TopDialog, AppHost.Snackbar);
		}

		static void Show()
		{
			shown = Identity();
			Console.Write(ScreenPrinter.Describe());
		}

		static void PrintNotices()
		{
			foreach (string notice in AppHost.TakeNotices())
				Console.WriteLine("* " + notice);
		}
	}
}
