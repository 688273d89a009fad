// Stand-ins for Android.Support.V4 (permissions, notifications, task stacks) and PushSharp.Client (GCM push):
// the device grants every permission; registration hands the app's push service an id, kept in the app's
// preferences; a push reaches its OnMessage.
using System;
using System.Linq;
using Android.App;
using Android.Content;

namespace Android.Support.V4.Content
{
	public static class ContextCompat
	{
		public static int CheckSelfPermission (Context context, string permission) => (int)Android.Content.PM.Permission.Granted;
	}
}

namespace Android.Support.V4.App
{
	public static class ActivityCompat
	{
		public interface IOnRequestPermissionsResultCallback { }

		public static void RequestPermissions (Activity activity, string[] permissions, int requestCode) =>
			Android.OS.HiloUI.Publicar (() => activity.OnRequestPermissionsResult (requestCode, permissions, permissions.Select (_ => Android.Content.PM.Permission.Granted).ToArray ()));
	}

	public class NotificationCompat
	{
		public class Builder : Java.Lang.Object
		{
			readonly Notification.Builder b;
			public Builder (Context context) { b = new Notification.Builder (context); }
			/// <summary>
			/// Auto-cancel, icon, sound, vibration, lights, time and priority are dropped, and only
			/// the intent, title and text reach the notification; Android's builder keeps them all.
			/// </summary>
			public Builder SetAutoCancel (bool autoCancel) => this;
			public Builder SetContentIntent (PendingIntent intent) { b.SetContentIntent (intent); return this; }
			public Builder SetContentTitle (string title) { b.SetContentTitle (title); return this; }
			public Builder SetContentText (string text) { b.SetContentText (text); return this; }
			public Builder SetSmallIcon (int icon) => this;
			public Builder SetSound (Android.Net.Uri sound) => this;
			public Builder SetVibrate (long[] pattern) => this;
			public Builder SetLights (int argb, int onMs, int offMs) => this;
			public Builder SetWhen (long when) => this;
			public Builder SetPriority (int pri) => this;
			public Notification Build () => b.Build ();
		}
	}

	public class TaskStackBuilder : Java.Lang.Object
	{
		Intent ultima;
		public static TaskStackBuilder Create (Context context) => new TaskStackBuilder ();
		public TaskStackBuilder AddParentStack (Java.Lang.Class sourceActivityClass) => this;
		public TaskStackBuilder AddNextIntent (Intent nextIntent) { ultima = nextIntent; return this; }
		/// <summary>
		/// Only the last added intent is kept and no parents are added, so the pending intent
		/// starts that one activity rather than a whole back stack as Android's does.
		/// </summary>
		public PendingIntent GetPendingIntent (int requestCode, int flags) => PendingIntent.GetActivity (null, requestCode, ultima, (PendingIntentFlags)flags);
	}
}

namespace PushSharp.Client
{
	public static class PushClient
	{
		// the registration id GCM would give this device
		public static string IdRegistro => "gcm-" + Android.Telephony.TelephonyManager.Imei;

		// kept, as GCMRegistrar keeps it, in the app's preferences: it outlives a restart
		static ISharedPreferences Registro (Context context) => context.GetSharedPreferences ("com.google.android.gcm", FileCreationMode.Private);

		public static void CheckDevice (Context context) { }
		public static void CheckManifest (Context context) { }
		public static bool IsRegistered (Context context) => GetRegistrationId (context) != "";
		public static string GetRegistrationId (Context context) => Registro (context).GetString ("regId", "");

		public static void Register (Context context, params string[] senderIds)
		{
			Registro (context).Edit ().PutString ("regId", IdRegistro).Commit ();
			var servicio = Servicio ();
			if (servicio != null) new System.Threading.Thread (() => servicio.Registrado (context, IdRegistro)).Start ();
		}

		// the app's push service, named by its PushHandlerBroadcastReceiverBase<T>
		internal static PushHandlerServiceBase Servicio ()
		{
			var app = Android.Content.Res.Resources.App;
			var receptor = app?.GetTypes ().FirstOrDefault (t => t.BaseType?.IsGenericType == true && t.BaseType.GetGenericTypeDefinition () == typeof (PushHandlerBroadcastReceiverBase<>));
			return receptor == null ? null : (PushHandlerServiceBase)Activator.CreateInstance (receptor.BaseType.GetGenericArguments () [0]);
		}

		// a GCM message reaching the device: the service's OnMessage runs on its worker thread
		public static void Entregar (string mensaje)
		{
			var servicio = Servicio ();
			if (servicio == null) return;
			var intent = new Intent ("com.google.android.c2dm.intent.RECEIVE").PutExtra ("message", mensaje);
			var hilo = new System.Threading.Thread (() => servicio.Mensaje (Android.App.Application.Context, intent));
			hilo.Start ();
			hilo.Join ();
		}
	}

	public class PushHandlerBroadcastReceiverBase<T> : BroadcastReceiver where T : PushHandlerServiceBase { }

	public abstract class PushHandlerServiceBase : IntentService
	{
		protected PushHandlerServiceBase (params string[] senderIds) { }
		protected abstract void OnMessage (Context context, Intent intent);
		protected abstract void OnError (Context context, string errorId);
		protected abstract void OnRegistered (Context context, string registrationId);
		protected abstract void OnUnRegistered (Context context, string registrationId);
		protected virtual bool OnRecoverableError (Context context, string errorId) => true;
		protected override void OnHandleIntent (Intent intent) => OnMessage (this, intent);
		internal void Mensaje (Context context, Intent intent) => OnMessage (context, intent);
		internal void Registrado (Context context, string id) => OnRegistered (context, id);
	}
}
