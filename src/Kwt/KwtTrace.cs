/*
 * Writes per-class diagnostic lines through System.Diagnostics.Trace and tags each one with a
 * "class.method" category. The static constructor creates one shared TraceSwitch and adds a text
 * listener on a trace file before any instance exists. If that file can't be created, the failure
 * goes to MessageHandler and tracing goes on with whatever listeners remain. Log, Path and Debug
 * write only when the switch is at Verbose, while Error and both TraceThrowable overloads always
 * write.
 */
using System;
using System.Diagnostics;
using System.IO;


namespace Kwt
{
    class KwtTrace
    {

        /// <summary>
        /// Shared by every instance, so a SetLevel call changes the filtering for all classes at
        /// once.
        /// </summary>
        private static TraceSwitch traceSwitch;

        private string clazz;

        static KwtTrace()
        {
            traceSwitch = new TraceSwitch("KwtTraceSwitch", "KW Translator");
            try
            {
                TextWriterTraceListener generalTrace = new TextWriterTraceListener(File.Create(Utils.CreateTracePath("KwtTrace.txt")));
                Trace.Listeners.Add(generalTrace);
            }
            catch (Exception exc)
            {
                // The switch is already assigned at this point, so instances still filter
                // correctly even when the file listener is missing.
                MessageHandler.Message("KwtTrace : " + exc.Message);
            }
        }

        private KwtTrace(string pClazz)
        {
            this.clazz = pClazz;
        }
        public static KwtTrace GetInstance(string clazz)
        {
            return new KwtTrace(clazz);
        }

        public void Log(string meth, string msg)
        {
            if (traceSwitch.TraceVerbose)
            {
                Trace.WriteLine(msg, clazz + "." + meth);
            }
        }

        public void TraceThrowable(string meth, Exception exc)
        {
            if (exc == null)
            {
                this.Error(meth, "Exception = null");
                return;
            }
            this.TraceThrowable(meth, exc.Message, exc);
        }

        public void TraceThrowable(string meth, string msg, Exception exc)
        {
            string source = clazz + "." + meth;
            // The current call stack is written before the message and exception, so the trace
            // shows where TraceThrowable was called from, not only where the exception arose.
            Trace.WriteLine("StackTrace." + Environment.StackTrace, source);
            Trace.WriteLine(msg + "." + exc, source);
        }

        public void Path(String meth, string msg)
        {
            if (traceSwitch.TraceVerbose)
            {
                Trace.WriteLine(msg, clazz + "." + meth);
            }
        }

        public void Debug(string meth, string msg)
        {
            if (traceSwitch.TraceVerbose)
            {
                Trace.WriteLine(msg, clazz + "." + meth);
            }
        }

        public void Error(string meth, string msg)
        {
            Trace.WriteLine(msg, clazz + "." + meth);
        }

        public static void SetLevel(TraceLevel level)
        {
            traceSwitch.Level = level;
        }

    }
}
