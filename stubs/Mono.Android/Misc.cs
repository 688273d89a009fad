// Stand-ins for small parts of Mono.Android: resource ids, the log, and the distance between two fixes.
using System;

namespace Android.Runtime
{
	public static class Extensions
	{
		/// <summary>
		/// A type that doesn't match gives null here, where Mono.Android's JavaCast throws.
		/// </summary>
		public static TResult JavaCast<TResult> (this Java.Lang.Object instance) where TResult : class => instance as TResult;
	}

	[AttributeUsage (AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
	public class GeneratedEnumAttribute : Attribute { }

	public static class ResourceIdManager
	{
		// one application assembly holds every resource: there are no library ids to renumber
		public static void UpdateIdValues () { }
	}
}

namespace Android.Util
{
	public static class Log
	{
		/// <summary>
		/// All levels go to standard error and return 0, where Android's Log writes to logcat and
		/// returns the bytes written.
		/// </summary>
		static int Escribir (string nivel, string tag, string msg) { Console.Error.WriteLine (nivel + "/" + tag + ": " + msg); return 0; }
		public static int Error (string tag, string msg) => Escribir ("E", tag, msg);
		public static int Error (string tag, string format, params object[] args) => Escribir ("E", tag, string.Format (format, args));
		public static int Info (string tag, string msg) => Escribir ("I", tag, msg);
		public static int Debug (string tag, string msg) => Escribir ("D", tag, msg);
		public static int Verbose (string tag, string msg) => Escribir ("V", tag, msg);
	}
}

namespace Android.Provider
{
	public static class Settings
	{
		public static class Secure
		{
			public const string AndroidId = "android_id";
			public static string GetString (Android.Content.ContentResolver resolver, string name) => name == AndroidId ? Android.Telephony.TelephonyManager.Imei : null;
		}
		public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";
	}

	public static class MediaStore
	{
		public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
		public const string ExtraOutput = "output";
	}
}

namespace Android.Telephony
{
	public class TelephonyManager : Java.Lang.Object
	{
		// the device's IMEI
		public static string Imei = "356938035643809";
		public string DeviceId => Imei;
	}
}

namespace Android.Util
{
	public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2 }

	public static class TypedValue
	{
		public static float ApplyDimension (ComplexUnitType unit, float value, DisplayMetrics metrics) => unit == ComplexUnitType.Px ? value : value * metrics.Density;
	}
}

namespace Android.Content.Res
{
	public class ColorStateList : Java.Lang.Object { }
}
namespace Android.Database { public class SQLException : Exception { } }
namespace Android.Database.Sqlite { public class SQLiteException : Android.Database.SQLException { } }
