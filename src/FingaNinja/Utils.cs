/*
 * Provides static helpers for an XNA-style game running on Android: random ranges, value and angle
 * conversion, rectangle and point tests, scaling from a base design resolution to the device
 * through Game1.DeviceScale, time formatting, Bezier flattening, button construction, device info
 * strings, and bitmap and file output. The drawing and layout helpers multiply base coordinates by
 * DeviceScale. For heights they use the X factor unless told otherwise, so shapes keep their
 * proportions on screens with a different aspect ratio. Besides its public settings fields, the
 * class keeps a shared Random and the point list that bezier fills through recursive_bezier.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using System.IO;
using Android.Graphics;
using Android.Views;
using Android.Hardware;
using Android.App;
using Android.Net;
using Android.Util;
using Java.IO;
using Java.Security;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

namespace FingaNinja
{
public static class Utils
{
	/// <summary>
	/// Working list that recursive_bezier appends to; bezier must replace it before each
	/// subdivision starts.
	/// </summary>
	private static IList<Vector2> bezierPoints;
	
	public static float BUTTON_PULSE_SCALE_UP_MULT = 1.07f;
	public static float BUTTON_PULSE_SCALE_UP_DURATION = 0.8f;
	public static float BUTTON_PULSE_SCALE_DOWN_DURATION = 0.5f;
		
	static readonly DateTime Jan1St1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
	/// <summary>
	/// One shared generator, so calls made close together in time do not repeat the same seeded
	/// sequence.
	/// </summary>
	private static Random randomInstance = new Random();
	
	public static string TIME_FORMAT = "{0:D2}:{1:D2}";
	public static string BAR_TYPE_STATUS = "status_bar_height";
	public static string BAR_TYPE_NAVIGATION = "navigation_bar_height";
	
	public const string RESOURCE_TYPE_DRAWABLE = "drawable";
	public const string RESOURCE_TYPE_LAYOUT = "layout";
	public const string RESOURCE_TYPE_ID = "id";
	
	public static long GetCurrentMillis()
	{
		// Milliseconds since the Unix epoch in UTC, so time zone changes do not affect it.
		return (long)((DateTime.UtcNow - Jan1St1970).TotalMilliseconds);
	}

	public static bool GetRandomBoolean()
	{
		// GetRandomRangeInt(0, 1) returns 0 or 1 with equal odds, because the upper bound is made
		// inclusive.
		return GetRandomRangeInt(0, 1) == 0;
	}
	
	public static int GetRandomRangeInt(int min, int max)
	{
		// Random.Next excludes its upper bound, so adding 1 makes max reachable: (3, 5) yields 3,
		// 4 or 5.
		return randomInstance.Next(min, max + 1);
	}
	
	public static double GetRandomRangeDouble(double min, double max)
	{
		// NextDouble is in [0, 1), so the result lies in [min, max) before any rounding.
		return randomInstance.NextDouble() * (max - min) + min;
	}
	
	public static double GetRandomRangeDoubleRounded(double min, double max, int decPlaces)
	{
		// Rounding can lift a value just under max up to max itself, for example 4.996 to 5.00
		// with two places.
		return Math.Round(Utils.GetRandomRangeDouble(min, max), decPlaces);
	}
	
	public static float GetRandomRangeFloat(float min, float max)
	{
		return (float) GetRandomRangeDouble(min, max);
	}

	public static int GetScaledValueInt(int val, int min, int max, int scaledMin, int scaledMax)
	{
		// Math.Round defaults to round-half-to-even, so a scaled 2.5 becomes 2 and 3.5 becomes 4.
		return (int) Math.Round(Utils.GetScaledValueFloat(val, min, max, scaledMin, scaledMax));
	}
	
	public static float GetScaledValueFloat(float val, float min, float max, float scaledMin, float scaledMax)
	{
		// Clamps val first, so the output never leaves the range from scaledMin to scaledMax.
		if(val < min) val = min;
		if(val > max) val = max;
		// With val 5, min 0 and max 10, dist is 0.5, so scaledMin 100 and scaledMax 200 give 150;
		// when max equals min, the divisor is max instead of a zero width.
		float dist = (val - min) / (((max == min) ? max : max - min));
		
		return scaledMin + (scaledMax - scaledMin) * dist;
	}
	
	public static float GetMidpoint(float min, float max)
	{
		return min + (max - min) / 2;
	}
	
	public static float GetYRelativeToBottomOfScreen(float offset)
	{
		// Algebraically the result is BASE_DEVICE_HEIGHT minus offset times X over Y scale. With a
		// height of 800, offset 100, X scale 1.5 and Y scale 1.2, that is 675, which after Y
		// scaling sits 150 device pixels above the bottom.
		float ypos1 = (Game1.BASE_DEVICE_HEIGHT - offset) * Game1.DeviceScale.Y;
		float ypos2 = offset * Game1.DeviceScale.Y - offset * Game1.DeviceScale.X;
		return (ypos1 + ypos2) / Game1.DeviceScale.Y;
	}
	
	public static float GetCorrectlyScaledHeight(float height)
	{
		// Divides out the Y scale that drawing will apply and puts in the X scale, so a height
		// scales like widths do.
		return height * Game1.DeviceScale.X / Game1.DeviceScale.Y;
	}
	
	public static int GetRandomXInRectangle(Rectangle rect) 
	{
		// Because the random upper bound is inclusive, the right edge X + Width can be returned as
		// well.
		return Utils.GetRandomRangeInt(rect.X, rect.X + rect.Width);
	}
	
	public static int GetRandomYInRectangle(Rectangle rect) 
	{
		return Utils.GetRandomRangeInt(rect.Y, rect.Y + rect.Height);
	}
	
	public static Rectangle GetRectangleInt(float x, float y, float width, float height) 
	{
		return new Rectangle((int) Math.Round(x), (int) Math.Round(y), (int) Math.Round(width), (int) Math.Round(height));
	}
	
	public static bool CheckForCollision(Drawing.Sprite sprite1, Drawing.Sprite sprite2)
	{
		return Utils.CheckForCollision(sprite1.CollisionRectX1, sprite1.CollisionRectY1, sprite1.CollisionRectX2, sprite1.CollisionRectY2,
			sprite2.CollisionRectX1, sprite2.CollisionRectY1, sprite2.CollisionRectX2, sprite2.CollisionRectY2);
	}
	
	public static bool CheckForCollision(float r1x1, float r1y1, float r1x2, float r1y2, float r2x1, float r2y1, float r2x2, float r2y2)
	{
		// Axis-aligned overlap test on corner coordinates; the comparisons are inclusive, so
		// rectangles that only touch edges count as colliding.
		return (r2x1 <= r1x2 && r1x1 <= r2x2 && r2y1 <= r1y2 && r1y1 <= r2y2);
	}
	
	public static bool IsPointInRectangle(Microsoft.Xna.Framework.Point pt, Rectangle rect)
	{
		return Utils.IsPointInRectangle(pt.X, pt.Y, rect);
	}
	
	public static bool IsPointInRectangle(float x, float y, Rectangle rect)
	{
		return Utils.IsPointInRectangle(x, y, rect.X, rect.Y, rect.X + rect.Width, rect.Y + rect.Height);
	}
	
	public static bool IsPointInRectangle(float x, float y, float x1, float y1, float x2, float y2)
	{
		// Edges are inclusive, matching CheckForCollision.
		return (x >= x1 && x <= x2 && y >= y1 && y <= y2);
	}
	
	public static bool IsPositionOnScreen(float x, float y)
	{
		// Tests base design coordinates, not device pixels.
		return x >= 0 && x <= Game1.BASE_DEVICE_WIDTH && y >= 0 && y <= Game1.BASE_DEVICE_HEIGHT;
	}
	
	public static string ZeroPadNumber(long num, int digits)
	{
		string str = string.Empty;
		// When digits is no more than the number's length, the loop adds nothing: 42 with 5 digits
		// gives "00042", with 1 digit gives "42".
		int numZeroAdd = digits - Convert.ToString(num).Length;
		for(int i=0; i<numZeroAdd; ++i) str += "0";
		return str + num;
	}
	
	public static string MillisToMinsAndSecs(long millis, string format)
	{
		TimeSpan timeSpan = TimeSpan.FromMilliseconds(millis);
		// Uses TimeSpan.Minutes, the 0–59 component, so hours are not included: 3,725,000 ms
		// (1:02:05) gives "02:05" with TIME_FORMAT.
		return string.Format(format, timeSpan.Minutes, timeSpan.Seconds);
	}
	
	public static string MillisToHoursAndMins(long millis)
	{
		TimeSpan timeSpan = TimeSpan.FromMilliseconds(millis);
		// Folds days back into hours, so 90,000,000 ms gives "25:00"; minutes are padded to two
		// digits but hours are not.
		return (timeSpan.Hours + (timeSpan.Days * 24)) + ":" + ((timeSpan.Minutes < 10) ? "0" + timeSpan.Minutes : timeSpan.Minutes.ToString());

	}
	
	public static double DegreesToRadians(double angle) {
		return Math.PI * (angle / 180);
	}
	
	public static float DegreesToRadians(float angle) {
		return (float) (Math.PI * (angle / 180));
	}
	
	public static double RadiansToDegrees(double angle) {
		return angle * (180 / Math.PI);
	}
	
	public static float RadiansToDegrees(float angle) {
		return (float) (angle * (180 / Math.PI));
	}
	
	public static float AdjustAngleButKeepWithinBounds_Radians(float angleRadians, float adjustmentRadians) {
		// Converts to degrees, wraps, and converts back, so the radian result is kept in 0 to 2π.
		return Utils.DegreesToRadians(Utils.AdjustAngleButKeepWithinBounds_Degrees(Utils.RadiansToDegrees(angleRadians), Utils.RadiansToDegrees(adjustmentRadians)));
	}
	
	public static float AdjustAngleButKeepWithinBounds_Degrees(float angleDegrees, float adjustmentDegrees) {
		angleDegrees += adjustmentDegrees;
		// Only one wrap is applied: 350 plus 20 gives 10. The result stays in 0 to 360 only when
		// the raw sum is above -360 and no more than 720, and exactly 360 is kept as is.
		if(angleDegrees > 360) angleDegrees -= 360;
		else if(angleDegrees < 0) angleDegrees += 360;
		return angleDegrees;
	}
	
	public static Vector2 GetPointOnCircleEdge_Radians(float xCenter, float yCenter, float angleRadians, float radius) {
		return Utils.GetPointOnCircleEdge_Degrees(xCenter, yCenter, Utils.RadiansToDegrees(angleRadians), radius);
	}
	
	public static Vector2 GetPointOnCircleEdge_Degrees(float xCenter, float yCenter, float angleDegrees, float radius) {
		// Turning the angle back by 90 degrees makes 0 point straight up and makes angles grow
		// clockwise on a y-down screen: 0 gives (cx, cy − r) and 90 gives (cx + r, cy).
		angleDegrees = Utils.AdjustAngleButKeepWithinBounds_Degrees(angleDegrees, -90);
		float angleRadians = Utils.DegreesToRadians(angleDegrees);
		float xCoord = (float) (xCenter + Math.Cos(angleRadians) * radius);
		// The vertical radius is corrected like other heights, so after device scaling the circle
		// is round instead of stretched.
		float yCoord = (float) (yCenter + Math.Sin(angleRadians) * Utils.GetCorrectlyScaledHeight(radius));
		return new Vector2(xCoord, yCoord);
	}
	
	public static float GetAngleOfLineBetweenTwoPoints(float x1, float y1, float x2, float y2, bool clockfaceAngles) {
		float xDiff = x2 - x1;
		
		// In clockface mode the added 90 degrees matches GetPointOnCircleEdge: a point straight
		// above gives atan2(−1, 0) + π/2 = 0. Otherwise y is flipped for the usual
		// counterclockwise convention. The result is not normalised, so clockface values range
		// from just above −π/2 to 3π/2.
		return (float) Math.Atan2(clockfaceAngles ? y2 - y1 : y1 - y2, xDiff) + (clockfaceAngles ? Utils.DegreesToRadians(90) : 0);
	}
	
	public static double GetDistanceBetweenPoints(Vector2 p1, Vector2 p2)
	{
		float xDiff = p2.X - p1.X;
		float yDiff = p2.Y - p1.Y;
		
		return Math.Sqrt(xDiff * xDiff + yDiff * yDiff);
	}
	
	public static double GetDistanceBetweenPoints(XElement x1, XElement x2)
	{
		try
		{
			// The int casts throw when an x or y attribute is missing or is not an integer; the
			// catch then reports a distance of 0.
			return Utils.GetDistanceBetweenPoints(new Vector2((int) x1.Attribute("x"), (int) x1.Attribute("y")), new Vector2((int) x2.Attribute("x"), (int) x2.Attribute("y")));
		}
		catch(Exception ex)
		{
			return 0;
		}
	}
	
	public static Vector2 GetVecFromXElement(XElement x)
	{
		try
		{
			// Any missing or non-integer x or y attribute produces the origin instead of an
			// exception.
			return new Vector2((int) x.Attribute("x"), (int) x.Attribute("y"));
		}
		catch(Exception ex)
		{
			return new Vector2(0, 0);
		}
	}
	
	public static Texture2D GetSemiTransparentOverlay(GraphicsDevice graphicsDevice, int r, int g, int b, int a)
	{
		// Each call creates a new 1x1 texture; drawing it stretched over a rectangle gives a flat
		// tinted overlay.
		Texture2D pixel = new Texture2D(graphicsDevice, 1, 1, false, SurfaceFormat.Color);
		// FromNonPremultiplied multiplies r, g and b by a/255 to match premultiplied-alpha
		// blending.
		Microsoft.Xna.Framework.Color[] pixelColors = new Microsoft.Xna.Framework.Color[1] { Microsoft.Xna.Framework.Color.FromNonPremultiplied(r, g, b, a) };
		pixel.SetData<Microsoft.Xna.Framework.Color>(pixelColors);
		return pixel;
	}
	
	static void recursive_bezier(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4)
	{
		
	    // De Casteljau split at t = 0.5: the midpoints of the control polygon give the two halves,
	    // and x1234, y1234 is the point on the curve.
	    double x12   = (x1 + x2) / 2;
	    double y12   = (y1 + y2) / 2;
	    double x23   = (x2 + x3) / 2;
	    double y23   = (y2 + y3) / 2;
	    double x34   = (x3 + x4) / 2;
	    double y34   = (y3 + y4) / 2;
	    double x123  = (x12 + x23) / 2;
	    double y123  = (y12 + y23) / 2;
	    double x234  = (x23 + x34) / 2;
	    double y234  = (y23 + y34) / 2;
	    double x1234 = (x123 + x234) / 2;
	    double y1234 = (y123 + y234) / 2;

	    // Try to approximate the full cubic curve by a single straight line
	    double dx = x4-x1;
	    double dy = y4-y1;
	    
	    double d2 = Math.Abs(((x2 - x4) * dy - (y2 - y4) * dx));
	    double d3 = Math.Abs(((x3 - x4) * dy - (y3 - y4) * dx));
	
	    // The curve is flat enough when the control points' combined distance from the chord is
	    // under half the chord length; squaring both sides avoids a square root. With no chord
	    // (start and end coincide) it is flat only when all four points coincide. Only the split
	    // midpoint is added, so the end points come from the caller.
	    if((d2 + d3)*(d2 + d3) < 0.25 * (dx*dx + dy*dy) || (x1 == x2 && y1 == y2 && x3 == x4 && y3 == y4 && x1 == x4 && y1 == y4)) {
            bezierPoints.Add(new Vector2((float) x1234, (float) y1234));
            return;
	    }
		
		// The first half is recursed into before the second, so points are appended in curve order
		// from start to end.
		recursive_bezier(x1, y1, x12, y12, x123, y123, x1234, y1234);
	    recursive_bezier(x1234, y1234, x234, y234, x34, y34, x4, y4);
	}
	
	public static IList<Vector2> bezier(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4) {
		// A new list is made for each call, so a list returned earlier is not changed by later
		// calls.
		bezierPoints = new List<Vector2>();
		bezierPoints.Add(new Vector2((float) x1, (float) y1));
		recursive_bezier(x1, y1, x2, y2, x3, y3, x4, y4);
		bezierPoints.Add(new Vector2((float) x4, (float) y4));
		return bezierPoints;
	}
	
	public static Components.Button GetButton(Texture2D texture, float x, float y, int w, int h, bool center)
	{
		Components.Button btn = Utils.GetButton(texture, x, y, w, h);
		// Moving the origin to the centre makes x and y the button's centre rather than its
		// top-left corner.
		if(center) btn.Origin = new Vector2(w / 2f, h / 2f);
		return btn;
	}
	
	public static Components.Button GetButton(Texture2D texture, float x, float y, int w, int h)
	{
		Components.Button btn = Utils.GetButton(texture, w, h);
		btn.X = x;
		btn.Y = y;
		
		return btn;
	}
	
	public static Components.Button GetButton(Texture2D texture, int w, int h)
	{
		Components.Button btn = new Components.Button(texture, w, h);
		btn.Origin = new Vector2(0, 0);
		return btn;
	}
	
	public static Android.Net.Uri GetUriByResourceId(Context context, int resourceId) {
		return Android.Net.Uri.Parse("android.resource://" + context.PackageName + "/" + resourceId);
	}
	
	public static int GetBarHeight(string barType) {
		int barHeightResId = Game.Activity.Resources.GetIdentifier(barType, "dimen", "android");
		// GetIdentifier returns 0 when the dimension does not exist, so a missing bar reports a
		// height of 0.
		if(barHeightResId > 0) {
			return Game.Activity.Resources.GetDimensionPixelSize(barHeightResId);
		}
		
		return 0;
	}
	
	public static string GetVersionInfo() {
		Android.Content.PM.PackageInfo pInfo = Game.Activity.PackageManager.GetPackageInfo(Game.Activity.PackageName, 0);
		// The build number is appended only when VersionCode is above 1.
		return "Version " + pInfo.VersionName + ((pInfo.VersionCode > 1) ? " [" + pInfo.VersionCode + "]" : string.Empty);
	}
	
	public static string GetDisplayInfo() {
		DisplayMetrics metrics = Game.Activity.Resources.DisplayMetrics;
		var info = "Resolution: " + metrics.WidthPixels + "x" + metrics.HeightPixels + "\n";
		info += "Status Bar Height: " + Utils.GetBarHeight(Utils.BAR_TYPE_STATUS) + "px\n";
		info += "Navigation Bar Height: " + Utils.GetBarHeight(Utils.BAR_TYPE_NAVIGATION) + "px\n";
		info += "Density: " + metrics.Density + ", DPI: " + metrics.DensityDpi;
		return info;
	}
	
	public static string GetMemoryInfo() {
		string info = string.Empty;
		try
		{
		Java.Lang.Runtime runtime = Java.Lang.Runtime.GetRuntime();
		long usedMemInBytes = (runtime.TotalMemory() - runtime.FreeMemory());
		// Divides bytes by 1,048,576 to get MiB, rounded to two places: 52,428,800 used bytes show
		// as 50.
		info = (float) Math.Round((double) usedMemInBytes / 1048576L, 2) + " / " + (float) Math.Round((double) runtime.TotalMemory()/1048576L, 2) + " [" + (float) Math.Round((double) runtime.FreeMemory()/1048576L, 2) + " free]";
		}
		catch(Exception ex)
		{
			info = "!ERROR!";
		}
		return info;
	}
	
	public static string GetAccelerometerInfo() {
		SensorManager sensorMgr= (SensorManager) Game.Activity.GetSystemService(Context.SensorService);
		Sensor accelerometerSrv =  sensorMgr.GetDefaultSensor(Android.Hardware.SensorType.Accelerometer);
		return "Accelerometer res: " + accelerometerSrv.Resolution + ", power: " + accelerometerSrv.Power + ", maxRange: " + accelerometerSrv.MaximumRange;
	}

	public static void WriteExceptionToFile(string caughtIn, Exception e)
	{
		Utils.WriteTextLineToFile("Exception caught in " + caughtIn + "\n\n" + e + "\n" + e.StackTrace);
	}
	
	// NOTE: USE FOR DEBUG PURPOSES ONLY
	public static void WriteTextLineToFile(string txt)
	{
		// The folder sits under the public Pictures directory; it is created on first use.
		Java.IO.File sdCard = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures);
		Java.IO.File dir = new Java.IO.File(sdCard.AbsolutePath, "FingaNinja_DEBUG");
		if(!dir.Exists()) dir.Mkdirs();
		
		DateTime now = DateTime.Now;
		// The file name is stamped to the second and the writer appends, so lines written within
		// the same second share one file.
		using(StreamWriter logWriter = new StreamWriter(System.IO.Path.Combine(dir.AbsolutePath, now.ToString("dd-MM-yy_H-mm-ss") + ".txt"), true))
		{
		    logWriter.WriteLine(txt);
		}
	}
	
	public static void DrawRectangle(SpriteBatch spriteBatch, Rectangle rect, Microsoft.Xna.Framework.Color color)
	{
		DrawRectangle(spriteBatch, rect, color, false);
	}
	
	public static void DrawRectangle(SpriteBatch spriteBatch, Rectangle rect, Microsoft.Xna.Framework.Color color, bool scaleHeight)
	{
		Drawing.Primitives2D.DrawRectangle(spriteBatch, Utils.GetScaledRectangle(rect, scaleHeight), color);
	}
	
	public static void FillRectangle(SpriteBatch spriteBatch, Rectangle rect, Microsoft.Xna.Framework.Color color)
	{
		FillRectangle(spriteBatch, rect, color, false);
	}
	
	public static void FillRectangle(SpriteBatch spriteBatch, Rectangle rect, Microsoft.Xna.Framework.Color color, bool scaleHeight)
	{
		// Stretches the single-pixel texture over the scaled rectangle and tints it with color.
		spriteBatch.Draw(Game1.GetTexture(Game1.TEXTURE_SINGLE_PIXEL), Utils.GetScaledRectangle(rect, scaleHeight), color);
	}
		
	public static Rectangle GetScaledRectangle(float x, float y, float width, float height, bool scaleHeight)
	{
		
		return GetScaledRectangle(Utils.GetRectangleInt(x, y, width, height), scaleHeight);
	}
	
	public static Rectangle GetScaledRectangle(Rectangle rect, bool scaleHeight)
	{
		
		// Height is scaled by the X factor unless scaleHeight is set. With X scale 1.5 and Y scale
		// 1.2, a 100x100 square becomes 150x150 rather than 150x120.
		return Utils.GetRectangleInt(rect.X * Game1.DeviceScale.X, rect.Y * Game1.DeviceScale.Y, rect.Width * Game1.DeviceScale.X, rect.Height * ((scaleHeight) ? Game1.DeviceScale.Y : Game1.DeviceScale.X));
	}
	
	public static Vector2 GetScaledVector(float x, float y)
	{
		
		return new Vector2(x * Game1.DeviceScale.X, y * Game1.DeviceScale.Y);
	}
	
	public static View GetViewFromLayout(Context context, int layoutId, ViewGroup root, bool attachToRoot)
	{
		return LayoutInflater.From(context).Inflate(layoutId, root, attachToRoot);
	}
	
	public static Bitmap GetBitmapFromView(View view) 
	{
		
	    // CreateBitmap rejects zero width or height, so the view must already be laid out.
	    Bitmap returnedBitmap = Bitmap.CreateBitmap(view.Width, view.Height, Bitmap.Config.Argb8888);
	    Canvas canvas = new Canvas(returnedBitmap);
	
	    // Clearing to transparent and drawing the background before the view keeps areas without a
	    // background see-through.
	    canvas.DrawColor(Android.Graphics.Color.Transparent);
	    Android.Graphics.Drawables.Drawable bgDrawable = view.Background;
	    if(bgDrawable != null) {
	        bgDrawable.Draw(canvas);
	    }
	    view.Draw(canvas);
	
	    return returnedBitmap;
	}
	
	public static Bitmap GetBitmapFromTexture(Rectangle bounds, Texture2D texture) {
		Microsoft.Xna.Framework.Color[] data = new Microsoft.Xna.Framework.Color[bounds.Width * bounds.Height];
		// GetData fills data row by row, so pixel (x, y) is at index y * Width + x.
		texture.GetData<Microsoft.Xna.Framework.Color>(0, bounds, data, 0, bounds.Width * bounds.Height);
		Bitmap bmp = Bitmap.CreateBitmap(bounds.Width, bounds.Height, Bitmap.Config.Argb8888);
		
		for(int x=0; x<bounds.Width; ++x) {

	        for(int y=0; y<bounds.Height; ++y) {
	        	Microsoft.Xna.Framework.Color col = data[y * bounds.Width + x];
	            bmp.SetPixel(x, y, new Android.Graphics.Color(col.R, col.G, col.B, col.A));
	        }
	    }
	    
	    return bmp;
	}
	
	public static byte[] GetByteArrayFromBitmap(Bitmap bitmap, Bitmap.CompressFormat compressFormat, int imageQuality) {
		MemoryStream stream = new MemoryStream();
        // Lossless formats such as PNG ignore imageQuality.
        bitmap.Compress(compressFormat, imageQuality, stream);
        return stream.ToArray();
	}
	
	public static string CreateImage(string dirName, string fileName, byte[] bmpData) {	
		string storageDir = System.IO.Path.Combine(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures).AbsolutePath, dirName);
		if (!Directory.Exists(storageDir)) Directory.CreateDirectory(storageDir);
		
		
		fileName = System.IO.Path.Combine(storageDir, fileName);
		// File.Create overwrites an existing file of the same name; the full path is returned for
		// the caller.
		using(FileStream fs = System.IO.File.Create(fileName)) {
			fs.Write(bmpData, 0, bmpData.Length);
		}
		
		return fileName;
	}
	
	public static void ScaleView(View view) 
	{
		if(view is ViewGroup) {
			ViewGroup vg = (ViewGroup) view;
			for(int i=0; i<vg.ChildCount; ++i) 
			{
				// Children are scaled before the view's own parameters, and each call multiplies
				// the values again, so a view tree must be scaled only once.
				Utils.ScaleView(vg.GetChildAt(i));
			}
		}
		
		if(view.LayoutParameters != null) {
			if(view.LayoutParameters is ViewGroup.MarginLayoutParams) {
				ViewGroup.MarginLayoutParams mlp = (ViewGroup.MarginLayoutParams) view.LayoutParameters;
				mlp.LeftMargin = (int) Math.Round(mlp.LeftMargin * Game1.DeviceScale.X);
				mlp.TopMargin = (int) Math.Round(mlp.TopMargin * Game1.DeviceScale.Y);
			}
			
			// Only positive sizes are scaled; MATCH_PARENT and WRAP_CONTENT are negative constants
			// and must stay unchanged. Height uses the X factor, like GetScaledRectangle by
			// default.
			if(view.LayoutParameters.Width > 0) view.LayoutParameters.Width = (int) Math.Round(view.LayoutParameters.Width * Game1.DeviceScale.X);
			if(view.LayoutParameters.Height > 0) view.LayoutParameters.Height = (int) Math.Round(view.LayoutParameters.Height * Game1.DeviceScale.X);
		}
	}
	
	public static Rectangle GetViewBounds(View view) 
	{
		Rectangle rect = new Rectangle();
		if(view.LayoutParameters != null) 
		{
			if(view.LayoutParameters is ViewGroup.MarginLayoutParams) 
			{
				ViewGroup.MarginLayoutParams mlp = (ViewGroup.MarginLayoutParams) view.LayoutParameters;
				rect.X = mlp.LeftMargin;
				rect.Y = mlp.TopMargin;
			}
			// Width and Height are copied as is, so they can be the negative MATCH_PARENT or
			// WRAP_CONTENT values rather than pixels.
			rect.Width = view.LayoutParameters.Width;
			rect.Height = view.LayoutParameters.Height;
		}
		return rect;
	}
	
	public static int GetResourceIdFromName(Context context, string resourceType, string resourceName) {
		int ind = resourceName.IndexOf(".");
		// Drops everything from the first dot, so "Icon.png" becomes "Icon"; a dot at index 0 is
		// left in place.
		if(ind > 0) resourceName = resourceName.Substring(0, ind);
		// Drawable names are lowercased to match Android's resource naming; GetIdentifier returns
		// 0 when no match exists.
		if(resourceType.Equals(Utils.RESOURCE_TYPE_DRAWABLE)) resourceName = resourceName.ToLower();
		return context.Resources.GetIdentifier(resourceName, resourceType, context.PackageName); 
	}
	
	// Computes the application key hash, optionally writing it to file; used to configure the Facebook app
	public static void OutputAppHashKey(Android.App.Activity mainActivity, bool outputToFile)
	{
		try {
			string hashKey = string.Empty;
            PackageInfo info = mainActivity.PackageManager.GetPackageInfo("com.fensanex.finganinja", PackageInfoFlags.Signatures);
            foreach (Android.Content.PM.Signature signature in info.Signatures)
            {
                // Java's "SHA" digest is SHA-1. A new digest is made per signature, so hashes do
                // not mix, and hashKey keeps only the last signature's value.
                MessageDigest md = MessageDigest.GetInstance("SHA");
                md.Update(signature.ToByteArray());
                hashKey = "KeyHash:" + Base64.EncodeToString(md.Digest(), Base64Flags.Default);
                if(outputToFile)
                {
                	Utils.WriteTextLineToFile(hashKey);
                }
            }
		} catch (PackageManager.NameNotFoundException e) {
			e.PrintStackTrace();
		} catch (NoSuchAlgorithmException e) {
			e.PrintStackTrace();
		}
	}
	
}
}
