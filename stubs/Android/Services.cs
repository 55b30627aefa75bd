// Stand-ins for outside services the game calls: Google Mobile Ads (Android.Gms.Ads: an ad request
// is printed and nothing is loaded), the Facebook SDK's share dialog (Xamarin.Facebook: it fails
// unless the Facebook app is installed, and prints the share when presented) and Windows Phone's
// accelerometer (Microsoft.Devices.Sensors: there is no sensor, so no reading ever arrives).
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Microsoft.Xna.Framework;

namespace Android.Gms.Ads
{
	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	public class AdView : View
	{
		public AdView(Context context) : base(context) { }

		public AdSize AdSize { get; set; }
		public string AdUnitId { get; set; }

		public void LoadAd(AdRequest request)
		{
			Console.WriteLine("AdView.LoadAd: ad unit " + AdUnitId + " (no ad service here, nothing loaded)");
		}
	}
}

namespace Xamarin.Facebook
{
	public class FacebookException : Exception
	{
		public FacebookException(string message) : base(message) { }
	}

	public class FacebookDialog
	{
		readonly string _share;

		FacebookDialog(string share) { _share = share; }

		public PendingCall Present()
		{
			Console.WriteLine("Facebook share: " + _share);
			return new PendingCall();
		}

		public class PendingCall { }

		public class Builder
		{
			string _name, _link, _description, _picture;

			public Builder SetName(string name) { _name = name; return this; }
			public Builder SetLink(string link) { _link = link; return this; }
			public Builder SetDescription(string description) { _description = description; return this; }
			public Builder SetPicture(string picture) { _picture = picture; return this; }

			/// <summary>
			/// The share dialog needs the Facebook app.
			/// </summary>
			public FacebookDialog Build()
			{
				if (!Host.InstalledActivities.Any(a => a.Package == "com.facebook.katana"))
					throw new FacebookException("Unable to present the share dialog: the Facebook app is not installed");
				return new FacebookDialog("name=" + _name + ", link=" + _link + ", description=" + _description + ", picture=" + _picture);
			}
		}

		public class ShareDialogBuilder : Builder
		{
			public ShareDialogBuilder(Activity activity) { }
		}
	}
}

namespace Microsoft.Devices.Sensors
{
	public class AccelerometerReading
	{
		public Vector3 Acceleration { get; set; }
	}

	public class SensorReadingEventArgs<T> : EventArgs
	{
		public T SensorReading { get; set; }
	}

	public class Accelerometer
	{
		public event EventHandler<SensorReadingEventArgs<AccelerometerReading>> CurrentValueChanged;

		public void Start() { }
	}
}
