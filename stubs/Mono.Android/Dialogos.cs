// Stand-in for the dialogs and notifications of Android.App: they record what they show, for the device to print
// and press.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;

namespace Android.App
{
	/// <summary>
	/// A dialog counts as shown while it is in the shared list; Show adds it once, and Dismiss
	/// raises its event only when it removes it.
	/// </summary>
	public class Dialog : Java.Lang.Object, IDialogInterface
	{
		// the dialogs on screen, oldest first
		public static readonly List<Dialog> Abiertos = new List<Dialog> ();

		public Dialog (Context context) { Context = context; }

		public Context Context { get; }
		public string Titulo { get; protected set; }
		public View Contenido { get; private set; }
		public bool Cancelable { get; private set; } = true;
		public bool IsShowing { get { lock (Abiertos) return Abiertos.Contains (this); } }
		public event EventHandler DismissEvent;
		public event EventHandler CancelEvent;

		public void SetTitle (string title) => Titulo = title;
		public void SetCancelable (bool flag) => Cancelable = flag;
		public void SetContentView (View view) => Contenido = view;
		public View FindViewById (int id) => Contenido?.FindViewById (id);
		public T FindViewById<T> (int id) where T : View => (T)FindViewById (id);
		public virtual void Show () { lock (Abiertos) if (!Abiertos.Contains (this)) Abiertos.Add (this); }
		public virtual void Dismiss () { bool estaba; lock (Abiertos) estaba = Abiertos.Remove (this); if (estaba) DismissEvent?.Invoke (this, EventArgs.Empty); }
		public void Cancel () { CancelEvent?.Invoke (this, EventArgs.Empty); Dismiss (); }
	}

	public enum DialogButtonType { Positive = -1, Negative = -2, Neutral = -3 }

	public class AlertDialog : Dialog
	{
		// the buttons as the dialog shows them: text and what a press does
		public readonly List<(string texto, Action accion)> Botones = new List<(string, Action)> ();
		public string Mensaje { get; protected set; }

		protected AlertDialog (Context context) : base (context) { }

		public void SetMessage (string message) => Mensaje = message;
		void Boton (DialogButtonType tipo, string texto, EventHandler<DialogClickEventArgs> handler)
		{
			// Buttons are matched by text here, so one type can hold several buttons and equal
			// texts replace each other; Android keeps one button per positive, negative and
			// neutral slot.
			Botones.RemoveAll (b => b.texto == texto);
			Botones.Add ((texto, () => { handler?.Invoke (this, new DialogClickEventArgs ((int)tipo)); Dismiss (); }));
		}
		public void SetButton (string text, EventHandler<DialogClickEventArgs> handler) => Boton (DialogButtonType.Positive, text, handler);
		public void SetButton2 (string text, EventHandler<DialogClickEventArgs> handler) => Boton (DialogButtonType.Negative, text, handler);

		// presses the button with that text
		public bool Pulsar (string texto)
		{
			var b = Botones.FirstOrDefault (x => x.texto == texto);
			if (b.accion != null) { b.accion (); return true; }
			return false;
		}

		public class Builder : Java.Lang.Object
		{
			readonly AlertDialog d;
			public Builder (Context context) { d = new AlertDialog (context); }
			public Builder SetTitle (string title) { d.Titulo = title; return this; }
			public Builder SetMessage (string message) { d.Mensaje = message; return this; }
			public Builder SetView (View view) { d.SetContentView (view); return this; }
			public Builder SetPositiveButton (string text, EventHandler<DialogClickEventArgs> handler) { d.Boton (DialogButtonType.Positive, text, handler); return this; }
			public Builder SetNegativeButton (string text, EventHandler<DialogClickEventArgs> handler) { d.Boton (DialogButtonType.Negative, text, handler); return this; }
			public AlertDialog Create () => d;
			public AlertDialog Show () { d.Show (); return d; }
		}
	}

	public class ProgressDialog : AlertDialog
	{
		public ProgressDialog (Context context) : base (context) { }
		public bool Indeterminate { get; set; }
		public static ProgressDialog Show (Context context, string title, string message, bool indeterminate) => Show (context, title, message, indeterminate, false);
		public static ProgressDialog Show (Context context, string title, string message, bool indeterminate, bool cancelable)
		{
			var p = new ProgressDialog (context);
			p.SetTitle (title);
			p.SetMessage (message);
			p.SetCancelable (cancelable);
			p.Show ();
			return p;
		}
	}

	public class Notification : Java.Lang.Object
	{
		public string Titulo { get; internal set; }
		public string Texto { get; internal set; }
		public PendingIntent Intencion { get; internal set; }

		public class Builder : Java.Lang.Object
		{
			readonly Notification n = new Notification ();
			public Builder (Context context) { }
			public Builder SetContentTitle (string title) { n.Titulo = title; return this; }
			public Builder SetContentText (string text) { n.Texto = text; return this; }
			public Builder SetContentIntent (PendingIntent intent) { n.Intencion = intent; return this; }
			public Notification Build () => n;
		}
	}

	public enum NotificationPriority { Min = -2, Low = -1, Default = 0, High = 1, Max = 2 }

	public class NotificationManager : Java.Lang.Object
	{
		// the notifications in the status bar, by id
		public static readonly Dictionary<int, Notification> Mostradas = new Dictionary<int, Notification> ();
		public void Notify (int id, Notification notification) { lock (Mostradas) Mostradas [id] = notification; }
		public void Cancel (int id) { lock (Mostradas) Mostradas.Remove (id); }
	}

	[Flags]
	public enum PendingIntentFlags { UpdateCurrent = 134217728, OneShot = 1073741824, CancelCurrent = 268435456 }

	public class PendingIntent : Java.Lang.Object
	{
		public Intent Intent { get; private set; }
		/// <summary>
		/// Request code and flags are ignored, and every call gives a new object; Android uses them
		/// to match and update an existing pending intent.
		/// </summary>
		public static PendingIntent GetActivity (Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent { Intent = intent };
	}
}
