// Stand-in of Java.Lang.Object (Mono.Android binding): the root of every bound Java type.
// There is no Java VM here; Handle is a plain per-object number and JavaCast is a .NET cast.
using System;
using System.Threading;

namespace Java.Lang
{
	public partial class Object : IDisposable
	{
		static long lastHandle;

		public Object()
		{
			Handle = new IntPtr(Interlocked.Increment(ref lastHandle));
		}

		public IntPtr Handle { get; private set; }

		public T JavaCast<T>() where T : class
		{
			return (T)(object)this;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			Handle = IntPtr.Zero;
		}

		public static implicit operator Object(int value)
		{
			return new Integer(value);
		}
	}
}
