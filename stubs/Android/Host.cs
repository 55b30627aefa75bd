// Stand-in for the Android host's own knowledge of this app and device: the app's resource table
// (Resource.Designer.cs), its manifest, its assets and layouts as copied beside the program, the
// installed apps (from the ANDROID_INSTALLED_ACTIVITIES setting) and the shared storage folder
// (ANDROID_EXTERNAL_STORAGE). Not part of Android's API; the other stand-in files use it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Android.Runtime
{
	public static class ResourceIdManager
	{
		public static void UpdateIdValues() { }
	}

	internal static class Host
	{
		internal static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

		internal static string AppPath(params string[] parts) => Path.Combine(new[] { AppContext.BaseDirectory }.Concat(parts).ToArray());

		static readonly Lazy<XElement> Manifest = new Lazy<XElement>(() => XElement.Load(AppPath("Properties", "AndroidManifest.xml")));
		internal static string PackageName => (string)Manifest.Value.Attribute("package");
		internal static string VersionName => (string)Manifest.Value.Attribute(AndroidNs + "versionName");
		internal static int VersionCode => (int)Manifest.Value.Attribute(AndroidNs + "versionCode");

		/// <summary>
		/// The app's generated Resource class, found once among the loaded assemblies.
		/// </summary>
		static Type _resourceTable;
		static Type ResourceTable => _resourceTable ??= AppDomain.CurrentDomain.GetAssemblies()
			.Where(a => a != typeof(Host).Assembly)
			.SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
			.First(t => t.Name == "Resource" && t.GetNestedType("Layout") != null);

		static Type ResourceClass(string type) =>
			ResourceTable.GetNestedType(char.ToUpperInvariant(type[0]) + type.Substring(1));

		internal static int GetId(string type, string name)
		{
			FieldInfo field = ResourceClass(type)?.GetField(name);
			return field == null ? 0 : (int)field.GetRawConstantValue();
		}

		internal static string GetName(string type, int id) =>
			ResourceClass(type).GetFields().First(f => (int)f.GetRawConstantValue() == id).Name;

		/// <summary>
		/// ANDROID_INSTALLED_ACTIVITIES lists installed activities, separated by ';', each as
		/// package/activity=action or package/activity=action:scheme.
		/// </summary>
		internal static IEnumerable<(string Package, string Name, string Action, string Scheme)> InstalledActivities =>
			(System.Environment.GetEnvironmentVariable("ANDROID_INSTALLED_ACTIVITIES") ?? string.Empty)
			.Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
			.Select(entry =>
			{
				string[] nameAndFilter = entry.Split('=', 2);
				string[] component = nameAndFilter[0].Split('/', 2);
				string[] filter = nameAndFilter[1].Split(':', 2);
				string name = component[1].StartsWith(".") ? component[0] + component[1] : component[1];
				return (component[0], name, filter[0], filter.Length > 1 ? filter[1] : null);
			});

		internal static string ExternalStorage =>
			System.Environment.GetEnvironmentVariable("ANDROID_EXTERNAL_STORAGE") ??
			Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile), "AndroidStorage");
	}
}

namespace Android
{
	public static class Resource
	{
		public static class Id
		{
			public const int Content = 16908290;
		}
	}
}
