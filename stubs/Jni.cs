// Stand-in for the Android JVM bridge of the Play Games plugin (Google.Developers.JavaObjWrapper)
// and the Google API types it uses: "creating" a Java object hands out a new handle and keeps the
// class name and arguments.
using System;
using System.Threading;

namespace Google.Developers
{
    public class JavaObjWrapper
    {
        private static long lastHandle;

        protected JavaObjWrapper()
        {
        }

        public JavaObjWrapper(IntPtr ptr)
        {
            RawObject = ptr;
        }

        public IntPtr RawObject { get; private set; }
        public string ClassName { get; private set; }
        public object[] Args { get; private set; }

        public void CreateInstance(string className, params object[] args)
        {
            ClassName = className;
            Args = args;
            RawObject = new IntPtr(Interlocked.Increment(ref lastHandle));
        }
    }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public interface Result
    {
    }

    public class GoogleApiClient
    {
    }
}
