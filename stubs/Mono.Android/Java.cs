// Stand-in for the Java side of Mono.Android (Java.Lang, Java.IO): plain .NET objects and files.
using System;
using System.Linq;

namespace Java.Lang
{
	/// <summary>
	/// Java objects are plain .NET classes here, and files act directly on the local file system
	/// through System.IO.
	/// </summary>
	public class Object : IDisposable
	{
		public virtual void Dispose () { }

		// what Xamarin's implicit conversions give: a Java object around a .NET value
		public static implicit operator Object (string valor) => valor == null ? null : new String (valor);
		public static implicit operator Object (int valor) => new Integer (valor);
		public static implicit operator Object (Object[] valores) => valores == null ? null : new JavaHolder (valores);
		public static explicit operator int (Object o) => o is Integer i ? i.IntValue () : Convert.ToInt32 (((JavaHolder)o).Instance);
	}

	public interface ICharSequence
	{
		int Length ();
		string ToString ();
	}

	public class String : Object, ICharSequence
	{
		readonly string valor;
		public String (string valor) { this.valor = valor ?? ""; }
		public int Length () => valor.Length;
		public override string ToString () => valor;
		public override bool Equals (object obj) => obj is String s && s.valor == valor;
		public override int GetHashCode () => valor.GetHashCode ();
	}

	public class Integer : Object
	{
		readonly int valor;
		public Integer (int valor) { this.valor = valor; }
		public static Integer ValueOf (int valor) => new Integer (valor);
		public int IntValue () => valor;
		public override string ToString () => valor.ToString ();
		public override bool Equals (object obj) => obj is Integer i && i.valor == valor;
		public override int GetHashCode () => valor;
	}

	public class Class : Object
	{
		public Type Tipo { get; }
		Class (Type tipo) { Tipo = tipo; }
		public static Class FromType (Type tipo) => new Class (tipo);
	}

	public class IllegalArgumentException : System.ArgumentException
	{
		public IllegalArgumentException (string message) : base (message) { }
	}

	// an object of .NET carried where Java expects one (adapters' GetItem, tags)
	public class JavaHolder : Object
	{
		public object Instance { get; }
		public JavaHolder (object instance) { Instance = instance; }
		public override string ToString () => Instance?.ToString ();
	}
}

namespace Java.IO
{
	public class File : Java.Lang.Object
	{
		readonly string ruta;
		public File (string path) { ruta = path; }
		public File (string parent, string child) { ruta = System.IO.Path.Combine (parent ?? "", child); }
		public File (File parent, string child) : this (parent?.ruta, child) { }
		public string AbsolutePath => System.IO.Path.GetFullPath (ruta);
		public string Path => ruta;
		public bool Exists () => System.IO.File.Exists (ruta) || System.IO.Directory.Exists (ruta);
		public bool Mkdirs () { if (Exists ()) return false; System.IO.Directory.CreateDirectory (ruta); return true; }
		/// <summary>
		/// Parents are created too; Java's mkdir fails when the parent is missing.
		/// </summary>
		public bool Mkdir () => Mkdirs ();
		/// <summary>
		/// Only files are deleted here; Java's delete also removes an empty directory.
		/// </summary>
		public bool Delete () { if (!System.IO.File.Exists (ruta)) return false; System.IO.File.Delete (ruta); return true; }
		public string[] List () => System.IO.Directory.Exists (ruta) ? System.IO.Directory.GetFileSystemEntries (ruta).Select (System.IO.Path.GetFileName).ToArray () : null;
		public bool CreateNewFile () { if (Exists ()) return false; System.IO.File.Create (ruta).Dispose (); return true; }
		public override string ToString () => ruta;
	}

	public class FileOutputStream : Java.Lang.Object
	{
		readonly System.IO.FileStream flujo;
		public FileOutputStream (File file) : this (file.Path) { }
		public FileOutputStream (string path) { flujo = new System.IO.FileStream (path, System.IO.FileMode.Create); }
		public void Write (byte[] buffer) => flujo.Write (buffer, 0, buffer.Length);
		public void Close () => flujo.Dispose ();
		public override void Dispose () => flujo.Dispose ();
	}
}
