// Stand-ins for text-to-speech, text, graphics, media, web views and URIs of Mono.Android. Speech and web pages
// are recorded, not played or fetched; bitmaps are blank images of their size.
using System;
using System.Collections.Generic;
using System.IO;

namespace Android.Speech.Tts
{
	/// <summary>
	/// Speech initialisation always reports success, and bitmaps decoded from files and resources
	/// get fixed sizes. Colors are parsed from hex strings.
	/// </summary>
	public enum OperationResult { Success = 0, Error = -1 }
	public enum QueueMode { Flush = 0, Add = 1 }

	public class TextToSpeech : Java.Lang.Object
	{
		// everything said aloud, for the device to print
		public static readonly List<string> Dichos = new List<string> ();

		public TextToSpeech (Android.Content.Context context, IOnInitListener listener)
		{
			Android.OS.HiloUI.Publicar (() => listener?.OnInit (OperationResult.Success));
		}
		/// <summary>
		/// The queue mode is ignored; on Android, Flush drops what is still waiting to be spoken.
		/// </summary>
		public OperationResult Speak (string text, QueueMode queueMode, IDictionary<string, string> @params) { lock (Dichos) Dichos.Add (text); return OperationResult.Success; }

		public interface IOnInitListener { void OnInit (OperationResult status); }
	}
}

namespace Android.Text
{
	[Flags]
	public enum InputTypes { ClassText = 1, ClassNumber = 2, ClassPhone = 3, TextVariationPassword = 128, NumberFlagDecimal = 8192, TextFlagMultiLine = 131072 }

	public interface IEditable : Java.Lang.ICharSequence { }
	public interface ISpanned : Java.Lang.ICharSequence { }

	public class Editable : Java.Lang.String, IEditable
	{
		public Editable (string texto) : base (texto) { }
	}

	class Spanned : Java.Lang.String, ISpanned
	{
		public Spanned (string texto) : base (texto) { }
	}

	public class TextChangedEventArgs : EventArgs
	{
		public TextChangedEventArgs (string text, int start, int before, int after) { Text = text; Start = start; BeforeCount = before; AfterCount = after; }
		public IEnumerable<char> Text { get; }
		public int Start { get; }
		public int BeforeCount { get; }
		public int AfterCount { get; }
	}

	public class AfterTextChangedEventArgs : EventArgs
	{
		public AfterTextChangedEventArgs (IEditable editable) { Editable = editable; }
		public IEditable Editable { get; }
	}

	/// <summary>
	/// Only br and closing p become line breaks; other tags stay in the text, while Android drops
	/// them and keeps their styling as spans.
	/// </summary>
	public static class Html
	{
		// the text a TextView would show for that HTML
		public static ISpanned FromHtml (string source) => new Spanned (System.Net.WebUtility.HtmlDecode (System.Text.RegularExpressions.Regex.Replace (source ?? "", "<br\\s*/?>", "\n").Replace ("</p>", "\n")).Trim ());
	}
}

namespace Android.Net
{
	public class Uri : Java.Lang.Object
	{
		readonly string texto;
		Uri (string texto) { this.texto = texto; }
		public static Uri Parse (string uriString) => new Uri (uriString);
		public static Uri FromFile (Java.IO.File file) => new Uri ("file://" + file.AbsolutePath);
		/// <summary>
		/// The path of a non-file URI keeps its percent escapes here; Android's Path decodes them.
		/// </summary>
		public string Path => texto.StartsWith ("file://") ? texto.Substring (7) : new System.Uri (texto).AbsolutePath;
		public override string ToString () => texto;
	}
}

namespace Android.Media
{
	public enum RingtoneType { Ringtone = 1, Notification = 2, Alarm = 4, All = 7 }

	public static class RingtoneManager
	{
		/// <summary>
		/// Always the notification sound, whatever the type; Android gives a separate default for
		/// ringtones and alarms.
		/// </summary>
		public static Android.Net.Uri GetDefaultUri (RingtoneType type) => Android.Net.Uri.Parse ("content://settings/system/notification_sound");
	}
}

namespace Android.Webkit
{
	public class WebSettings : Java.Lang.Object
	{
		public bool JavaScriptEnabled { get; set; }
	}

	public class WebViewClient : Java.Lang.Object { }

	// records the URL it is given and fetches nothing (a renderer is not rebuilt)
	public class WebView : Android.Widget.FrameLayout
	{
		public WebView (Android.Content.Context context, Android.Views.IAttributeSet attrs) : base (context) { }
		public WebSettings Settings { get; } = new WebSettings ();
		public string Url { get; private set; }
		public void LoadUrl (string url) => Url = url;
		public void SetWebViewClient (WebViewClient client) { }
	}
}

namespace Android.Graphics
{
	public struct Color
	{
		public byte A, R, G, B;
		public Color (int r, int g, int b) : this (r, g, b, 255) { }
		public Color (int r, int g, int b, int a) { R = (byte)r; G = (byte)g; B = (byte)b; A = (byte)a; }
		public static Color Argb (int a, int r, int g, int b) => new Color (r, g, b, a);
		public static Color ParseColor (string colorString)
		{
			var h = colorString.TrimStart ('#');
			uint v = Convert.ToUInt32 (h, 16);
			return h.Length == 6 ? new Color ((int)(v >> 16) & 255, (int)(v >> 8) & 255, (int)v & 255) : new Color ((int)(v >> 16) & 255, (int)(v >> 8) & 255, (int)v & 255, (int)(v >> 24));
		}
		public int ToArgb () => A << 24 | R << 16 | G << 8 | B;
		public static implicit operator int (Color c) => c.ToArgb ();
		public static Color White => new Color (255, 255, 255);
		public static Color Black => new Color (0, 0, 0);
		public static Color Red => new Color (255, 0, 0);
		public static Color Blue => new Color (0, 0, 255);
		public static Color DarkCyan => new Color (0, 139, 139);
		public static Color Transparent => new Color (0, 0, 0, 0);
	}

	public class Bitmap : Java.Lang.Object
	{
		public enum CompressFormat { Jpeg = 0, Png = 1, Webp = 2 }
		public sealed class Config { public static readonly Config Argb8888 = new Config (); }

		public int Width { get; private set; }
		public int Height { get; private set; }

		public static Bitmap CreateBitmap (int width, int height, Config config) => new Bitmap { Width = width, Height = height };

		// a blank image of the bitmap's size: the smallest valid file of that format
		public bool Compress (CompressFormat format, int quality, Stream stream)
		{
			// WebP is written as JPEG, and the quality is ignored.
			var datos = format == CompressFormat.Png ? Imagen.Png (Width, Height) : Imagen.Jpeg (Width, Height);
			stream.Write (datos, 0, datos.Length);
			stream.Flush ();
			return true;
		}
	}

	// the blank images the camera and bitmaps write
	public static class Imagen
	{
		public static byte[] Jpeg (int ancho, int alto) => Convert.FromBase64String ("/9j/4AAQSkZJRgABAQAAAQABAAD/2wBDABALDA4MChAODQ4SERATGCgaGBYWGDEjJR0oOjM9PDkzODdASFxOQERXRTc4UG1RV19iZ2hnPk1xeXBkeFxlZ2P/wAALCAAIAAgBAREA/8QAHwAAAQUBAQEBAQEAAAAAAAAAAAECAwQFBgcICQoL/8QAtRAAAgEDAwIEAwUFBAQAAAF9AQIDAAQRBRIhMUEGE1FhByJxFDKBkaEII0KxwRVS0fAkM2JyggkKFhcYGRolJicoKSo0NTY3ODk6Q0RFRkdISUpTVFVWV1hZWmNkZWZnaGlqc3R1dnd4eXqDhIWGh4iJipKTlJWWl5iZmqKjpKWmp6ipqrKztLW2t7i5usLDxMXGx8jJytLT1NXW19jZ2uHi4+Tl5ufo6erx8vP09fb3+Pn6/9oACAEBAAA/APQK/9k=");
		public static byte[] Png (int ancho, int alto) => Convert.FromBase64String ("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==");
	}

	public static class BitmapFactory
	{
		public class Options : Java.Lang.Object
		{
			public bool InJustDecodeBounds { get; set; }
			public int InSampleSize { get; set; } = 1;
			public int OutHeight { get; set; }
			public int OutWidth { get; set; }
		}

		public static Bitmap DecodeFile (string pathName, Options opts)
		{
			if (!File.Exists (pathName)) return null;
			if (opts != null) { opts.OutWidth = 640; opts.OutHeight = 480; if (opts.InJustDecodeBounds) return null; }
			// Any sample size divides the size here; Android rounds it down to a power of two.
			int escala = Math.Max (1, opts?.InSampleSize ?? 1);
			return Bitmap.CreateBitmap (640 / escala, 480 / escala, Bitmap.Config.Argb8888);
		}
		public static Bitmap DecodeResource (Android.Content.Res.Resources res, int id) => Bitmap.CreateBitmap (128, 128, Bitmap.Config.Argb8888);
		public static Bitmap DecodeResource (Android.Content.Res.Resources res, int id, Options opts)
		{
			if (opts != null) { opts.OutWidth = 128; opts.OutHeight = 128; if (opts.InJustDecodeBounds) return null; }
			return DecodeResource (res, id);
		}
	}

	public class Canvas : Java.Lang.Object
	{
		public void DrawPath (Path path, Paint paint) { }
	}

	public class Paint : Java.Lang.Object
	{
		public enum Style { Fill, Stroke, FillAndStroke }
		public Paint () { }
		public Color Color { get; set; }
		public bool AntiAlias { get; set; }
		public void SetStyle (Style style) { }
	}

	public class Path : Java.Lang.Object
	{
		// the strokes drawn, as points
		public readonly List<(float x, float y)> Puntos = new List<(float, float)> ();
		public void MoveTo (float x, float y) => Puntos.Add ((x, y));
		public void LineTo (float x, float y) => Puntos.Add ((x, y));
	}
}

namespace Android.Graphics.Drawables
{
	public class Drawable : Java.Lang.Object { }
}
