// Stand-in for the Android device and for the part of Mono.Android that the sample app and the
// ad SDK stand-in call. It is not Android: it inflates the app's layout files into plain view
// objects, keeps the activity back stack and runs posted work when the device runner or a test
// pumps the main thread's queue. Nothing is drawn.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android
{
	/// <summary>
	/// The device: it launches the app, keeps the back stack and runs the main thread's queue.
	/// </summary>
	public static class Device
	{
		internal static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
		static readonly List<Activity> stack = new List<Activity> ();
		static readonly ConcurrentQueue<Action> mainQueue = new ConcurrentQueue<Action> ();
		internal static XElement Manifest;

		public static string LastToast { get; internal set; }

		public static Activity Top => stack.LastOrDefault ();

		public static IEnumerable<(string Id, View View)> Views => Top.views;

		/// <summary>
		/// Starts the app's activity marked MainLauncher on an empty back stack.
		/// </summary>
		public static void Launch (Assembly app)
		{
			stack.Clear ();
			mainQueue.Clear ();
			LastToast = null;
			Manifest = XElement.Load (Path.Combine (AppContext.BaseDirectory, "Properties", "AndroidManifest.xml"));
			Start (new Intent (null, app.GetTypes ().Single (t => t.GetCustomAttribute<ActivityAttribute> ()?.MainLauncher == true)));
			Pump ();
		}

		public static View Find (string id) => Top?.views.Find (v => v.Id == id).View;

		/// <summary>
		/// Taps a view that is shown; false when the screen shows none with that id.
		/// </summary>
		public static bool Tap (string id)
		{
			var view = Shown (id);
			view?.PerformClick ();
			Pump ();
			return view != null;
		}

		/// <summary>
		/// Types text into a field that is shown; false when the screen shows none with that id.
		/// </summary>
		public static bool Enter (string id, string text)
		{
			if (Shown (id) is not TextView view)
				return false;
			view.Text = text;
			return true;
		}

		public static void Back ()
		{
			Top.Finish ();
			Pump ();
		}

		/// <summary>
		/// Runs what was posted to the main thread, as its looper does between events.
		/// </summary>
		public static void Pump ()
		{
			while (mainQueue.TryDequeue (out var action))
				action ();
		}

		static View Shown (string id) => Find (id) is { Visibility: ViewStates.Visible } view ? view : null;

		internal static void Post (Action action) => mainQueue.Enqueue (action);

		internal static void Start (Intent intent)
		{
			var activity = (Activity) Activator.CreateInstance (intent.Component);
			activity.Intent = intent;
			stack.Add (activity);
			activity.OnCreate (null);
			activity.OnResume ();
		}

		internal static void Finish (Activity activity)
		{
			bool wasTop = activity == Top;
			stack.Remove (activity);
			activity.OnDestroy ();
			if (wasTop)
				Top?.OnResume ();
		}
	}
}

namespace Android.App
{
	[AttributeUsage (AttributeTargets.Class)]
	public class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public bool MainLauncher { get; set; }
		public string Icon { get; set; }
	}

	public class Activity : Context
	{
		internal readonly List<(string Id, View View)> views = new List<(string Id, View View)> ();

		public Intent Intent { get; set; }

		protected internal virtual void OnCreate (Bundle savedInstanceState) { }
		protected internal virtual void OnResume () { }
		protected internal virtual void OnDestroy () { }

		// Nothing is drawn, so there is no title bar to take away.
		public bool RequestWindowFeature (WindowFeatures featureId) => true;

		/// <summary>
		/// Inflates the layout file that the app's Resource.Layout constant names: a view for each
		/// element with an id, typed by the element's name, with its android:text.
		/// </summary>
		public void SetContentView (int layoutResID)
		{
			var resource = GetType ().Assembly.GetType (GetType ().Assembly.GetCustomAttribute<ResourceDesignerAttribute> ().FullName);
			int Value (string kind, string name) => (int) resource.GetNestedType (kind).GetField (name).GetValue (null);
			string layout = resource.GetNestedType ("Layout").GetFields ().Single (f => Value ("Layout", f.Name) == layoutResID).Name;
			views.Clear ();
			foreach (var element in XElement.Load (Path.Combine (AppContext.BaseDirectory, "Resources", "layout", layout + ".axml")).DescendantsAndSelf ()) {
				string id = ((string) element.Attribute (Device.AndroidNs + "id"))?.Replace ("@+id/", "");
				if (id == null)
					continue;
				var view = (View) Activator.CreateInstance (typeof (View).Assembly.GetType ("Android.Widget." + element.Name.LocalName, true));
				view.Id = Value ("Id", id);
				if (view is TextView text)
					text.Text = (string) element.Attribute (Device.AndroidNs + "text") ?? "";
				views.Add ((id, view));
			}
		}

		public View FindViewById (int id) => views.Find (v => v.View.Id == id).View;

		public T FindViewById<T> (int id) where T : View => (T) FindViewById (id);

		public void StartActivity (Intent intent) => Device.Start (intent);

		public void Finish () => Device.Finish (this);

		public void RunOnUiThread (Action action) => Device.Post (action);
	}
}

namespace Android.Content
{
	public class Context
	{
		public string PackageName => (string) Device.Manifest.Attribute ("package");

		public PackageManager PackageManager => new PackageManager ();
	}

	public class Intent
	{
		readonly Dictionary<string, bool> extras = new Dictionary<string, bool> ();

		public Intent (Context packageContext, Type type)
		{
			Component = type;
		}

		internal Type Component { get; }

		public Intent PutExtra (string name, bool value)
		{
			extras [name] = value;
			return this;
		}

		public bool GetBooleanExtra (string name, bool defaultValue) => extras.TryGetValue (name, out bool value) ? value : defaultValue;
	}
}

namespace Android.Content.PM
{
	public class PackageManager
	{
		// The device holds this app alone, so its manifest answers.
		public PackageInfo GetPackageInfo (string packageName, int flags)
		{
			if (packageName != (string) Device.Manifest.Attribute ("package"))
				throw new ArgumentException ("Package " + packageName + " is not installed");
			return new PackageInfo { VersionCode = (int) Device.Manifest.Attribute (Device.AndroidNs + "versionCode") };
		}
	}

	public class PackageInfo
	{
		public int VersionCode { get; set; }
	}
}

namespace Android.OS
{
	public class Bundle { }
}

namespace Android.Runtime
{
	[AttributeUsage (AttributeTargets.Assembly)]
	public class ResourceDesignerAttribute : Attribute
	{
		public ResourceDesignerAttribute (string fullName)
		{
			FullName = fullName;
		}

		public string FullName { get; }
		public bool IsApplication { get; set; }
	}
}

namespace Android.Graphics
{
	public struct Color
	{
		public static Color Black => new Color ();
	}
}

namespace Android.Util
{
	public static class Log
	{
		public static int Debug (string tag, string msg)
		{
			Console.WriteLine ("D/" + tag + ": " + msg);
			return 0;
		}

		public static int Debug (string tag, string format, params object[] args) => Debug (tag, string.Format (format, args));
	}
}

namespace Android.Views
{
	public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

	public enum WindowFeatures { NoTitle = 1 }

	public class View : Java.Lang.Object
	{
		IOnClickListener onClickListener;

		public interface IOnClickListener
		{
			void OnClick (View v);
		}

		public event EventHandler Click;

		public int Id { get; set; }
		public ViewStates Visibility { get; set; }
		public bool Focusable { get; set; }
		public bool FocusableInTouchMode { get; set; }

		public void SetOnClickListener (IOnClickListener l) => onClickListener = l;

		public virtual bool PerformClick ()
		{
			onClickListener?.OnClick (this);
			Click?.Invoke (this, EventArgs.Empty);
			return true;
		}
	}
}

namespace Android.Widget
{
	public enum ToastLength { Short = 0 }

	public class TextView : View
	{
		public string Text { get; set; }

		// Nothing is drawn, so the colour changes nothing here.
		public void SetTextColor (Android.Graphics.Color color) { }
	}

	public class Button : TextView { }

	public class EditText : TextView { }

	public class CompoundButton : Button
	{
		IOnCheckedChangeListener listener;
		bool isChecked;

		public interface IOnCheckedChangeListener
		{
			void OnCheckedChanged (CompoundButton buttonView, bool isChecked);
		}

		public bool Checked {
			get => isChecked;
			set {
				if (isChecked == value)
					return;
				isChecked = value;
				listener?.OnCheckedChanged (this, value);
			}
		}

		public void SetOnCheckedChangeListener (IOnCheckedChangeListener listener) => this.listener = listener;

		// A tap toggles the check before the click listeners run, as on Android.
		public override bool PerformClick ()
		{
			Checked = !Checked;
			return base.PerformClick ();
		}
	}

	public class CheckBox : CompoundButton { }

	public class Toast
	{
		string text;

		public static Toast MakeText (Context context, string text, ToastLength duration) => new Toast { text = text };

		public void Show ()
		{
			Console.WriteLine ("Toast: " + text);
			Device.LastToast = text;
		}
	}
}

namespace Java.Lang
{
	public class Object { }
}
