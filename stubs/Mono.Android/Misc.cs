// Stand-ins for small parts of Mono.Android: resource ids, the log, and the distance between two fixes.
using System;

namespace Android.Runtime
{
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
		static int Escribir (string nivel, string tag, string msg) { Console.Error.WriteLine (nivel + "/" + tag + ": " + msg); return 0; }
		public static int Error (string tag, string msg) => Escribir ("E", tag, msg);
		public static int Warn (string tag, string msg) => Escribir ("W", tag, msg);
		public static int Info (string tag, string msg) => Escribir ("I", tag, msg);
		public static int Debug (string tag, string msg) => Escribir ("D", tag, msg);
		public static int Verbose (string tag, string msg) => Escribir ("V", tag, msg);
	}
}

namespace Android.Locations
{
	public class Location : Java.Lang.Object
	{
		// great-circle distance in metres, as Location.distanceBetween gives it
		public static void DistanceBetween (double startLatitude, double startLongitude, double endLatitude, double endLongitude, float[] results)
		{
			const double radio = 6371008.8;
			double f1 = startLatitude * Math.PI / 180, f2 = endLatitude * Math.PI / 180;
			double df = f2 - f1, dl = (endLongitude - startLongitude) * Math.PI / 180;
			double a = Math.Sin (df / 2) * Math.Sin (df / 2) + Math.Cos (f1) * Math.Cos (f2) * Math.Sin (dl / 2) * Math.Sin (dl / 2);
			results [0] = (float)(2 * radio * Math.Atan2 (Math.Sqrt (a), Math.Sqrt (1 - a)));
		}
	}
}

namespace Android.Widget { public class Toast : Java.Lang.Object { } }
namespace Android.OS { public class Bundle : Java.Lang.Object { } }
namespace Android.Provider { public static class Settings { } }
namespace Android.Database { public class SQLException : Exception { } }
namespace Android.Database.Sqlite { public class SQLiteException : Android.Database.SQLException { } }
