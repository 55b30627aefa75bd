// Stand-in for Android's Android.App, Android.Content (with .PM and .Res), Android.OS, Android.Util,
// Android.Net and Android.Hardware: only the members the game calls. The device is a 480 x 800 px
// screen at density 1.5 with no system bars; intents resolve against the installed activities that
// Host reads from the environment, and every started intent is printed on standard output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.App
{
	[AttributeUsage(AttributeTargets.Class)]
	public class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public string Theme { get; set; }
		public bool MainLauncher { get; set; }
		public string Icon { get; set; }
	}

	public class Activity : Context
	{
		FrameLayout _content;

		public Window Window { get; } = new Window();

		protected virtual void OnCreate(Bundle savedInstanceState)
		{
			_content = new FrameLayout(this) { Id = Android.Resource.Id.Content };
		}

		protected virtual void OnResume() { }

		public virtual void OnConfigurationChanged(Configuration newConfig) { }

		public void SetContentView(View view)
		{
			if (view != null) _content.AddView(view);
		}

		public T FindViewById<T>(int id) where T : View => _content.FindViewById<T>(id);
	}
}

namespace Android.Content
{
	public class Context
	{
		public const string SensorService = "sensor";

		public Resources Resources { get; } = new Resources();
		public AssetManager Assets { get; } = new AssetManager();
		public PackageManager PackageManager { get; } = new PackageManager();
		public string PackageName => Host.PackageName;

		public object GetSystemService(string name) => name == SensorService ? new Android.Hardware.SensorManager() : null;

		/// <summary>
		/// Starts the activity named by the intent's class, or else the first installed one that
		/// handles it; prints the intent, or throws ActivityNotFoundException.
		/// </summary>
		public void StartActivity(Intent intent)
		{
			ResolveInfo target = PackageManager.QueryIntentActivities(intent, 0)
				.FirstOrDefault(r => intent.ClassName == null || (r.ActivityInfo.PackageName == intent.PackageName && r.ActivityInfo.Name == intent.ClassName));
			if (target == null) throw new ActivityNotFoundException("No Activity found to handle " + intent);
			Console.WriteLine("startActivity: " + intent + " -> " + target.ActivityInfo.PackageName + "/" + target.ActivityInfo.Name);
		}
	}

	public class ActivityNotFoundException : Exception
	{
		public ActivityNotFoundException(string message) : base(message) { }
	}

	public class Intent
	{
		public const string ActionView = "android.intent.action.VIEW";
		public const string ActionSend = "android.intent.action.SEND";
		public const string ExtraText = "android.intent.extra.TEXT";
		public const string ExtraStream = "android.intent.extra.STREAM";

		internal string Action { get; }
		internal Android.Net.Uri Data { get; private set; }
		internal string Type { get; private set; }
		internal string PackageName { get; private set; }
		internal string ClassName { get; private set; }
		internal IDictionary<string, object> Extras { get; } = new SortedDictionary<string, object>();

		public Intent(string action) { Action = action; }

		public Intent PutExtra(string name, string value) { Extras[name] = value; return this; }
		public Intent PutExtra(string name, Android.Net.Uri value) { Extras[name] = value; return this; }
		public Intent SetType(string type) { Type = type; return this; }
		public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
		public Intent SetClassName(string packageName, string className) { PackageName = packageName; ClassName = className; return this; }

		public override string ToString() =>
			"Intent { act=" + Action + (Data != null ? " dat=" + Data : "") + (Type != null ? " typ=" + Type : "") +
			(Extras.Count > 0 ? " extras={" + string.Join(", ", Extras.Select(e => e.Key + "=" + e.Value)) + "}" : "") +
			(ClassName != null ? " cmp=" + PackageName + "/" + ClassName : "") + " }";
	}
}

namespace Android.Content.PM
{
	[Flags]
	public enum PackageInfoFlags
	{
		Signatures = 0x40,
		MatchDefaultOnly = 0x10000
	}

	public class PackageManager
	{
		public class NameNotFoundException : Java.Lang.Exception
		{
			public NameNotFoundException(string name) : base(name) { }
		}

		/// <summary>
		/// The installed activities whose action matches the intent's and whose scheme matches its
		/// data's (or that take no data when it has none).
		/// </summary>
		public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags) =>
			Host.InstalledActivities
				.Where(a => a.Action == intent.Action && a.Scheme == intent.Data?.Scheme)
				.Select(a => new ResolveInfo { ActivityInfo = new ActivityInfo { PackageName = a.Package, Name = a.Name } })
				.ToList();

		/// <summary>
		/// Only this app's own package is known. Nothing here signs it, so it has no signatures.
		/// </summary>
		public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
		{
			if (packageName != Host.PackageName) throw new NameNotFoundException(packageName);
			return new PackageInfo { VersionName = Host.VersionName, VersionCode = Host.VersionCode, Signatures = new Signature[0] };
		}
	}

	public class PackageInfo
	{
		public string VersionName { get; set; }
		public int VersionCode { get; set; }
		public Signature[] Signatures { get; set; }
	}

	public class Signature
	{
		public byte[] ToByteArray() => new byte[0];
	}

	public class ResolveInfo
	{
		public ActivityInfo ActivityInfo { get; set; }
	}

	public class ActivityInfo
	{
		public string PackageName { get; set; }
		public string Name { get; set; }
	}
}

namespace Android.Content.Res
{
	public class Configuration { }

	/// <summary>
	/// The app's assets, as copied beside the program from src/Assets.
	/// </summary>
	public class AssetManager
	{
		internal string GetPath(string fileName) => Host.AppPath("Assets", fileName);
	}

	public class Resources
	{
		public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics { WidthPixels = 480, HeightPixels = 800, Density = 1.5f, DensityDpi = 240 };

		/// <summary>
		/// Looks a name up in the app's resource table. The system ("android") has no resources
		/// here, so no navigation or status bar exists: 0.
		/// </summary>
		public int GetIdentifier(string name, string defType, string defPackage) =>
			defPackage == "android" ? 0 : Host.GetId(defType, name);

		public bool GetBoolean(int id) => throw new Java.Lang.RuntimeException("Resource ID #0x" + id.ToString("x") + " has no value here");

		public int GetDimensionPixelSize(int id) => throw new Java.Lang.RuntimeException("Resource ID #0x" + id.ToString("x") + " has no value here");
	}
}

namespace Android.Util
{
	public class DisplayMetrics
	{
		public int WidthPixels { get; set; }
		public int HeightPixels { get; set; }
		public float Density { get; set; }
		public int DensityDpi { get; set; }
	}

	public enum Base64Flags { Default = 0 }

	public static class Base64
	{
		public static string EncodeToString(byte[] input, Base64Flags flags) => Convert.ToBase64String(input) + "\n";
	}
}

namespace Android.OS
{
	public class Bundle { }

	public static class Environment
	{
		public const string DirectoryPictures = "Pictures";

		public static Java.IO.File GetExternalStoragePublicDirectory(string type) => new Java.IO.File(Host.ExternalStorage, type);
	}
}

namespace Android.Net
{
	public class Uri
	{
		readonly string _uri;

		Uri(string uri) { _uri = uri; }

		public string Scheme => _uri.Contains(':') ? _uri.Substring(0, _uri.IndexOf(':')) : null;

		public static Uri Parse(string uriString) => new Uri(uriString);

		public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file.AbsolutePath);

		public override string ToString() => _uri;
	}
}

namespace Android.Hardware
{
	public enum SensorType { Accelerometer = 1 }

	public class Sensor
	{
		public float Resolution { get; }
		public float Power { get; }
		public float MaximumRange { get; }
	}

	/// <summary>
	/// This device has no sensors.
	/// </summary>
	public class SensorManager
	{
		public Sensor GetDefaultSensor(SensorType type) => null;
	}
}
