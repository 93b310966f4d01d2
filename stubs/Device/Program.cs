// Device runner: plays the phone for the sample app on the Android stand-in. It launches the app
// and reads one command a line from standard input: "tap ID", "type ID TEXT" (without TEXT it
// empties the field) or "back". After each it prints the screen; it ends at the end of input, or
// when back leaves no activity.
using System;
using System.Reflection;
using System.Threading;
using Android;
using Android.App;
using Android.Views;
using Android.Widget;

namespace DeviceRunner
{
	static class Program
	{
		static void Main ()
		{
			Device.Launch (typeof (PokktSample.MainActivity).Assembly);
			Settle ();
			string line;
			while (Device.Top != null && (line = Console.ReadLine ()) != null) {
				string[] words = line.Split (' ', 3, StringSplitOptions.RemoveEmptyEntries);
				bool shown = true;
				switch (words.Length > 0 ? words [0] : "") {
				case "back" when words.Length == 1:
					Device.Back ();
					break;
				case "tap" when words.Length == 2:
					shown = Device.Tap (words [1]);
					break;
				case "type" when words.Length > 1:
					shown = Device.Enter (words [1], words.Length == 3 ? words [2] : "");
					break;
				default:
					Console.WriteLine ("Commands: tap ID, type ID TEXT, back");
					break;
				}
				if (!shown)
					Console.WriteLine ("No view " + words [1] + " on the screen");
				Settle ();
			}
		}

		/// <summary>
		/// Waits, five seconds at most, until work that the app left on the thread pool is done,
		/// running what it posts to the main thread; then prints the top screen.
		/// </summary>
		static void Settle ()
		{
			var deadline = DateTime.Now.AddSeconds (5);
			int max, free;
			do {
				Device.Pump ();
				Thread.Sleep (1);
				ThreadPool.GetMaxThreads (out max, out _);
				ThreadPool.GetAvailableThreads (out free, out _);
			} while ((free < max || ThreadPool.PendingWorkItemCount > 0) && DateTime.Now < deadline);
			Device.Pump ();
			if (Device.Top == null)
				return;
			Console.WriteLine ("== " + Device.Top.GetType ().GetCustomAttribute<ActivityAttribute> ().Label);
			foreach (var (id, view) in Device.Views)
				Console.WriteLine ("  " + id + ": \"" + (view as TextView)?.Text + "\""
					+ ((view as CompoundButton)?.Checked == true ? " checked" : "")
					+ (view.Visibility != ViewStates.Visible ? " " + view.Visibility.ToString ().ToLower () : ""));
		}
	}
}
