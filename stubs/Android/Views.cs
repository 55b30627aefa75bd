// Stand-in for Android's Android.Views, Android.Widget, Android.Graphics and
// Android.Graphics.Drawables: only the members the game calls. Views keep their tree, ids and
// layout params (sizes in px, there is no layout pass) and draw nothing; the layout inflater
// builds them from the app's Resources/layout/<name>.axml. Bitmap holds real ARGB pixels and
// writes real PNG files through StbImageWriteSharp.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using StbImageWriteSharp;

namespace Android.Views
{
	public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

	[Flags]
	public enum SystemUiFlags { Fullscreen = 4, HideNavigation = 2, ImmersiveSticky = 4096 }

	[Flags]
	public enum StatusBarVisibility { Visible = 0 }

	[Flags]
	public enum GravityFlags { Center = 17, Bottom = 80 }

	public class Window
	{
		public View DecorView { get; } = new View(null);
	}

	public class View
	{
		public View(Context context) { }

		public int Id { get; set; }
		public ViewStates Visibility { get; set; }
		public StatusBarVisibility SystemUiVisibility { get; set; }
		public ViewGroup.LayoutParams LayoutParameters { get; set; }
		int _backgroundResource;

		/// <summary>
		/// Always null here, even after SetBackgroundResource, which only keeps the id; on Android
		/// it returns the drawable that call set.
		/// </summary>
		public Drawable Background { get; }
		/// <summary>
		/// Width and Height come from the layout params, so match_parent gives -1 and wrap_content
		/// gives -2; Android reports the laid-out size instead, which is 0 before layout.
		/// </summary>
		public int Width => LayoutParameters?.Width ?? 0;
		public int Height => LayoutParameters?.Height ?? 0;

		public void SetBackgroundResource(int resId) { _backgroundResource = resId; }

		public virtual void Draw(Canvas canvas) { }

		public T FindViewById<T>(int id) where T : View => Find(id) as T;

		internal virtual View Find(int id) => Id == id ? this : null;
	}

	public class ViewGroup : View
	{
		readonly List<View> _children = new List<View>();

		public ViewGroup(Context context) : base(context) { }

		public int ChildCount => _children.Count;

		public View GetChildAt(int index) => _children[index];

		public void AddView(View child) { _children.Add(child); }

		internal override View Find(int id) => base.Find(id) ?? _children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);

		public class LayoutParams
		{
			public const int MatchParent = -1;
			public const int WrapContent = -2;

			public LayoutParams(int width, int height) { Width = width; Height = height; }

			public int Width { get; set; }
			public int Height { get; set; }
		}

		public class MarginLayoutParams : LayoutParams
		{
			public MarginLayoutParams(int width, int height) : base(width, height) { }

			public int LeftMargin { get; set; }
			public int TopMargin { get; set; }
		}
	}

	public class LayoutInflater
	{
		readonly Context _context;

		LayoutInflater(Context context) { _context = context; }

		public static LayoutInflater From(Context context) => new LayoutInflater(context);

		/// <summary>
		/// Builds the views of Resources/layout/&lt;name&gt;.axml: each element becomes the view
		/// class of its name, with its android:id and its size and margins in px.
		/// </summary>
		public View Inflate(int resource, ViewGroup root, bool attachToRoot)
		{
			View view = Build(XElement.Load(Host.AppPath("Resources", "layout", Host.GetName("layout", resource) + ".axml")));
			if (attachToRoot) root.AddView(view);
			// Always returns the inflated view; Android returns root instead when attachToRoot is
			// true.
			return view;
		}

		View Build(XElement element)
		{
			Type type = typeof(View).Assembly.GetType("Android.Widget." + element.Name.LocalName) ?? typeof(View).Assembly.GetType("Android.Views." + element.Name.LocalName);
			View view = (View)Activator.CreateInstance(type, _context);
			string id = (string)element.Attribute(Host.AndroidNs + "id");
			if (id != null) view.Id = Host.GetId("id", id.Substring(id.IndexOf('/') + 1));
			view.LayoutParameters = new ViewGroup.MarginLayoutParams(Size(element, "layout_width"), Size(element, "layout_height"))
			{
				LeftMargin = Size(element, "layout_marginLeft"),
				TopMargin = Size(element, "layout_marginTop")
			};
			foreach (XElement child in element.Elements()) ((ViewGroup)view).AddView(Build(child));
			return view;
		}

		static int Size(XElement element, string name)
		{
			string value = (string)element.Attribute(Host.AndroidNs + name) ?? "0px";
			if (value == "match_parent" || value == "fill_parent") return ViewGroup.LayoutParams.MatchParent;
			if (value == "wrap_content") return ViewGroup.LayoutParams.WrapContent;
			// Only px values parse; a dp or sp size makes int.Parse throw, where Android converts
			// it by the display density.
			return int.Parse(value.Replace("px", ""));
		}
	}
}

namespace Android.Widget
{
	using Android.Views;

	public class FrameLayout : ViewGroup
	{
		public FrameLayout(Context context) : base(context) { }
	}

	public class RelativeLayout : ViewGroup
	{
		public RelativeLayout(Context context) : base(context) { }

		GravityFlags _gravity;

		public void SetHorizontalGravity(GravityFlags gravity) { _gravity |= gravity; }
		public void SetVerticalGravity(GravityFlags gravity) { _gravity |= gravity; }
	}

	public class TextView : View
	{
		public TextView(Context context) : base(context) { }

		public string Text { get; set; }
		Color _textColor;

		public Typeface Typeface { get; set; }

		public void SetTextColor(Color color) { _textColor = color; }
	}

	public class ImageView : View
	{
		public ImageView(Context context) : base(context) { }

		int _imageResource;

		public void SetImageResource(int resId) { _imageResource = resId; }
	}
}

namespace Android.Graphics
{
	public struct Color
	{
		public static readonly Color Transparent = new Color(0, 0, 0, 0);

		public Color(int r, int g, int b) : this(r, g, b, 255) { }
		public Color(int r, int g, int b, int a) { R = (byte)r; G = (byte)g; B = (byte)b; A = (byte)a; }

		public byte R { get; }
		public byte G { get; }
		public byte B { get; }
		public byte A { get; }
	}

	public class Typeface
	{
		Typeface() { }

		/// <summary>
		/// Fails, as Android does, when the asset file is missing.
		/// </summary>
		public static Typeface CreateFromAsset(Android.Content.Res.AssetManager mgr, string path)
		{
			if (!File.Exists(mgr.GetPath(path))) throw new Java.Lang.RuntimeException("Font asset not found " + path);
			return new Typeface();
		}
	}

	public class Bitmap
	{
		readonly Color[] _pixels;

		Bitmap(int width, int height) { Width = width; Height = height; _pixels = new Color[width * height]; }

		public int Width { get; }
		public int Height { get; }

		public enum Config { Argb8888 }

		public enum CompressFormat { Png }

		public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap(width, height);

		public void SetPixel(int x, int y, Color color) { _pixels[y * Width + x] = color; }

		public bool Compress(CompressFormat format, int quality, Stream stream)
		{
			byte[] rgba = _pixels.SelectMany(p => new[] { p.R, p.G, p.B, p.A }).ToArray();
			new ImageWriter().WritePng(rgba, Width, Height, ColorComponents.RedGreenBlueAlpha, stream);
			return true;
		}
	}

	public class Canvas
	{
		readonly Bitmap _bitmap;

		public Canvas(Bitmap bitmap) { _bitmap = bitmap; }

		/// <summary>
		/// Overwrites every pixel; Android blends the color over the existing pixels (source-over),
		/// so a translucent color gives a different result there.
		/// </summary>
		public void DrawColor(Color color)
		{
			for (int y = 0; y < _bitmap.Height; y++)
				for (int x = 0; x < _bitmap.Width; x++) _bitmap.SetPixel(x, y, color);
		}
	}
}

namespace Android.Graphics.Drawables
{
	public class Drawable
	{
		public void Draw(Canvas canvas) { }
	}
}
