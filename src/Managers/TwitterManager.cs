/*
 * Shares a score to the Twitter app through an Android send intent, optionally with an image file
 * attached. The intent is launched only when an installed activity from the Twitter package can
 * handle it.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Java.IO;

namespace Managers
{
	public class TwitterManager
	{
		private Activity _activity;
		private string TWITTER_TEXT = "I scored {0} points and achieved the {1} belt playing #FingaNinja www.fensanex.com/finga-ninja";

		public TwitterManager(Activity activity) {
			_activity = activity;
		}
		
		/// <summary>
		/// tempFileName must not be null, because its length is read. An empty name sends the text
		/// without an attachment. Returns false when no matching app is found.
		/// </summary>
		public bool Tweet(int points, string beltName, string tempFileName) {
			Intent intent = new Intent(Android.Content.Intent.ActionSend);
			intent.PutExtra(Android.Content.Intent.ExtraText, string.Format(TWITTER_TEXT, points.ToString(), beltName));
			
			if (tempFileName.Length > 0) {
				intent.PutExtra(Android.Content.Intent.ExtraStream, Android.Net.Uri.FromFile(new Java.IO.File(tempFileName)));
			}
			// The image type is set even when nothing is attached, so the query below matches apps
			// that accept image shares.
			intent.SetType("image/jpeg");
			IList<ResolveInfo> resInfo = _activity.PackageManager.QueryIntentActivities(intent, (PackageInfoFlags.MatchDefaultOnly));
			foreach (ResolveInfo resolveInfo in resInfo) {
				// The first resolved activity whose package begins with the Twitter prefix becomes
				// the explicit target of the intent, bypassing the chooser.
				if (resolveInfo.ActivityInfo.PackageName.StartsWith("com.twitter.android")) {
					intent.SetClassName(resolveInfo.ActivityInfo.PackageName, resolveInfo.ActivityInfo.Name);
					_activity.StartActivity(intent);
					return true;
				}
			}
			return false;
		}
	}
}
