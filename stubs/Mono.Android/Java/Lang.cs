// Stand-in for the Android host (Mono.Android): java.lang as the app sees it. A Java object here is a
// plain .NET object; there is no Java VM behind it.
using System;
using Android.Runtime;

namespace Java.Lang
{
    /// <summary>
    /// Base of every host object. The handle is kept for the binding constructors the app declares;
    /// nothing reads it.
    /// </summary>
    public class Object : IJavaObject, IDisposable
    {
        public Object()
        {
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; private set; }

        /// <summary>
        /// True once Dispose ran.
        /// </summary>
        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            if (IsDisposed)
            {
                return;
            }

            Dispose(true);
            IsDisposed = true;
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases what the object holds; subclasses drop their listeners and children here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            Handle = IntPtr.Zero;
        }
    }

    public class Throwable : System.Exception
    {
        public Throwable()
        {
        }

        public Throwable(string message) : base(message)
        {
        }

        public Throwable(string message, System.Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Writes the exception and its stack to the standard error stream, as Java does.
        /// </summary>
        public void PrintStackTrace()
        {
            Console.Error.WriteLine(ToString());
        }
    }

    public class Exception : Throwable
    {
        public Exception()
        {
        }

        public Exception(string message) : base(message)
        {
        }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException()
        {
        }

        public RuntimeException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// A readable sequence of characters (java.lang.CharSequence).
    /// </summary>
    public interface ICharSequence
    {
        char CharAt(int index);

        int Length();

        ICharSequence SubSequenceFormatted(int start, int end);

        string ToString();
    }

    /// <summary>
    /// A Java string: an immutable character sequence.
    /// </summary>
    public sealed class String : Object, ICharSequence
    {
        private readonly string _value;

        public String(string value)
        {
            _value = value ?? string.Empty;
        }

        public char CharAt(int index) => _value[index];

        public int Length() => _value.Length;

        public ICharSequence SubSequenceFormatted(int start, int end) => new String(_value.Substring(start, end - start));

        public override string ToString() => _value;
    }

    public interface IRunnable
    {
        void Run();
    }

    /// <summary>
    /// A runnable that calls the action it was made with.
    /// </summary>
    public class Runnable : Object, IRunnable
    {
        private readonly Action _action;

        public Runnable(Action action)
        {
            _action = action;
        }

        public virtual void Run()
        {
            _action?.Invoke();
        }
    }

    /// <summary>
    /// A growable character buffer (java.lang.StringBuilder).
    /// </summary>
    public sealed class StringBuilder : Object, ICharSequence
    {
        private readonly System.Text.StringBuilder _builder;

        public StringBuilder(int capacity)
        {
            _builder = new System.Text.StringBuilder(capacity);
        }

        public StringBuilder Append(char c)
        {
            _builder.Append(c);
            return this;
        }

        public StringBuilder Append(string s)
        {
            _builder.Append(s);
            return this;
        }

        public char CharAt(int index) => _builder[index];

        public int Length() => _builder.Length;

        public ICharSequence SubSequenceFormatted(int start, int end) => new String(_builder.ToString(start, end - start));

        public override string ToString() => _builder.ToString();
    }
}
