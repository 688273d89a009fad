// Stand-in for the Java side of Mono.Android (Java.Lang.Object and friends): plain .NET objects.
using System;

namespace Java.Lang
{
	public class Object : IDisposable
	{
		public IntPtr Handle => IntPtr.Zero;

		public virtual void Dispose () { }
	}
}
