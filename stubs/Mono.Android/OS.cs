// Stand-in for Android.OS of Mono.Android: the UI thread with its message queue, handlers, bundles, power.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS
{
	// The app's one UI thread: every lifecycle call, input and posted message runs here, one at a time.
	public static class HiloUI
	{
		static readonly BlockingCollection<Action> cola = new BlockingCollection<Action> ();
		static Thread hilo;
		static int pendientes;
		static int demorados;
		// what the app threw on the UI thread (on a phone: "the app has stopped")
		public static readonly List<Exception> Fallos = new List<Exception> ();

		public static bool EsHiloUI => Thread.CurrentThread == hilo;

		public static void Iniciar ()
		{
			if (hilo != null) return;
			hilo = new Thread (() => {
				foreach (var accion in cola.GetConsumingEnumerable ()) {
					try { accion (); }
					catch (Exception e) { lock (Fallos) Fallos.Add (e); Console.Error.WriteLine ("E/AndroidRuntime: " + e); }
					finally { Interlocked.Decrement (ref pendientes); }
				}
			}) { IsBackground = true, Name = "main" };
			hilo.Start ();
		}

		public static void Publicar (Action accion)
		{
			Iniciar ();
			Interlocked.Increment (ref pendientes);
			cola.Add (accion);
		}

		public static void PublicarTras (Action accion, long milisegundos)
		{
			Interlocked.Increment (ref demorados);
			Timer reloj = null;
			reloj = new Timer (_ => { reloj.Dispose (); Publicar (accion); Interlocked.Decrement (ref demorados); }, null, Math.Max (0, milisegundos), Timeout.Infinite);
		}

		// runs on the UI thread and waits for it (the device's input)
		public static void Ejecutar (Action accion)
		{
			if (EsHiloUI) { accion (); return; }
			Exception error = null;
			using var hecho = new ManualResetEventSlim ();
			Publicar (() => { try { accion (); } catch (Exception e) { error = e; } finally { hecho.Set (); } });
			hecho.Wait ();
			if (error != null) throw new Exception ("La aplicación falló: " + error.Message, error);
		}

		// true when no message is waiting and none runs
		public static bool Ocioso => Volatile.Read (ref pendientes) == 0;

		public static bool HayDemorados => Volatile.Read (ref demorados) > 0;
	}

	public class Handler : Java.Lang.Object
	{
		public Handler () { }
		/// <summary>
		/// Runs the action on the UI thread whichever thread made the handler, where Android's
		/// Handler() posts to the looper of the thread that created it.
		/// </summary>
		public bool PostDelayed (Action action, long delayMillis) { HiloUI.PublicarTras (action, delayMillis); return true; }
	}

	public class BaseBundle : Java.Lang.Object
	{
		internal readonly Dictionary<string, object> valores = new Dictionary<string, object> ();
		public object Get (string key) => valores.TryGetValue (key, out object v) ? v : null;
		public void Remove (string key) => valores.Remove (key);
		public string GetString (string key) => Get (key)?.ToString ();
		public long GetLong (string key, long defaultValue = 0) => Get (key) is long v ? v : defaultValue;
		public bool GetBoolean (string key, bool defaultValue = false) => Get (key) is bool v ? v : defaultValue;
	}

	public class Bundle : BaseBundle
	{
		public Bundle () { }
	}

	[Flags]
	public enum WakeLockFlags { Partial = 1, ScreenDim = 6, ScreenBright = 10, Full = 26, AcquireCausesWakeup = 268435456 }

	public class PowerManager : Java.Lang.Object
	{
		public WakeLock NewWakeLock (WakeLockFlags levelAndFlags, string tag) => new WakeLock ();

		public class WakeLock : Java.Lang.Object
		{
			int retenido;
			public void Acquire () => retenido++;
			/// <summary>
			/// Releasing a lock that is not held is ignored here; Android's reference-counted
			/// WakeLock throws.
			/// </summary>
			public void Release () { if (retenido > 0) retenido--; }
			public bool IsHeld => retenido > 0;
		}
	}

	public static class StrictMode
	{
		/// <summary>
		/// The policy is dropped, so nothing is checked.
		/// </summary>
		public static void SetVmPolicy (VmPolicy policy) { }
		public sealed class VmPolicy : Java.Lang.Object { public class Builder : Java.Lang.Object { public VmPolicy Build () => new VmPolicy (); } }
	}

	public static class SystemClock
	{
		public static long ElapsedRealtime () => System.Environment.TickCount64;
	}

	public static class Environment
	{
		public static string DirectoryPictures = "Pictures";
		public static Java.IO.File ExternalStorageDirectory => new Java.IO.File (System.Environment.GetFolderPath (System.Environment.SpecialFolder.Personal, System.Environment.SpecialFolderOption.Create));
		public static Java.IO.File GetExternalStoragePublicDirectory (string type) => new Java.IO.File (ExternalStorageDirectory, type);
	}
}
