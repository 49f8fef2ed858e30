using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace Kwt {

	/// <summary>
	/// Main program for KWTranslator GUI
	/// </summary>
	internal static class Program {
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		private static void Main() {
			// Registered before the form runs so exceptions on any thread are traced, even ones
			// that end the process.
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler (Handler);
			Application.EnableVisualStyles ();
			Application.SetCompatibleTextRenderingDefault (false);
			Application.Run (new FormKwt ());
		}

		/// <summary>
		/// handle unhandld exceptions
		/// </summary>
		private static void Handler (object sender, UnhandledExceptionEventArgs args) {
			string methName = "Handler";
			KwtTrace trace = KwtTrace.GetInstance ("Program");
			// The runtime can pass non-Exception objects here; this cast would then throw inside
			// the handler.
			Exception e = (Exception)args.ExceptionObject;
			trace.Error (methName, "Unhandled Exception: "
						 + e.Message + Environment.NewLine
						 + "Runtime terminating: " + args.IsTerminating.ToString ()
						);
			trace.TraceThrowable (methName, e);
			// Flushed explicitly because the process may terminate right after this handler
			// returns and buffered trace output would be lost.
			Trace.Flush ();
		}
	}
}
