/*
 * Opens the user help and a web page through the shell, and plays a short status-bar animation.
 * KwtOnlineHelp picks the PDF help for the current UI language, using GetPath2Dir to find a
 * matching subdirectory under the application path and falling back to English; failures end in an
 * info dialog rather than an exception. KwtShow runs the animation on one shared BackgroundWorker,
 * so its status updates come from a worker thread.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Kwt
{

  internal class Help
  {
    private const string SAP_URL = "http://www.vendor.example/";
    private const string HELP_FILE = "KWTranslatorHelp.pdf";
    /// <summary>
    /// Relative to the application path; it is also quoted in the not-found message.
    /// </summary>
    private const string HELP_FILE_EN = "en\\KWTranslatorHelp.pdf";

    private static BackgroundWorker bw = null;



    /// <summary>
    /// Private constructor; every member is static.
    /// </summary>
    private Help () { }
      

    /// <summary>
    /// Example: with an English UI nl is en, and an existing en subdirectory gives
    /// APPL_PATH\en\KWTranslatorHelp.pdf. Without a subdirectory for nl the en one is used, and
    /// only when that is missing too are direct paths under APPL_PATH tried.
    /// </summary>
    public static void KwtOnlineHelp ()
    {
      const string c = "KwtOnlineHelp";
      string helpFile, lang;

      lang = "en";

      Translate.KwtTellStatus (NLS.Get ("HL_1"));

      string pathEn = Utils.FileConcatenate (KwtConst.APPL_PATH, HELP_FILE_EN);

      // determine preferred language
      string nl = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
      trace.Debug (c, "nl: " + nl);

      if (nl != null)
      {
        lang = nl;

        if (lang.Length > 2)
          lang = lang.Substring (0, 2);

        // compose path
        string pathNl = GetPath2Dir (lang);
        if (!string.IsNullOrEmpty (pathNl))
          helpFile = Utils.FileConcatenate(pathNl, HELP_FILE);
        else
        {
          string pathEnDir = GetPath2Dir ("en");
          if (!string.IsNullOrEmpty (pathEnDir))
            helpFile = Utils.FileConcatenate(pathEnDir, HELP_FILE);
          else
          {
            helpFile = Utils.FileConcatenate(Utils.FileConcatenate(KwtConst.APPL_PATH, nl), HELP_FILE);
            // When nl has two letters and its file is missing, helpFile keeps that path, which
            // leads to the not-found dialog below.
            if (!File.Exists (helpFile) && nl.Length > 2)
            {
              helpFile = Utils.FileConcatenate(Utils.FileConcatenate(KwtConst.APPL_PATH, nl.Substring (0, 2)), HELP_FILE);
              if (!File.Exists (helpFile))
                helpFile = pathEn;
            }
          }
        }
      }
      else
      {
        string p = GetPath2Dir (lang);
        if (!string.IsNullOrEmpty (p))
          helpFile = Utils.FileConcatenate(p, HELP_FILE);
        else
          helpFile = pathEn;
      }

      trace.Debug (c, "help location: " + helpFile);

      if (File.Exists (helpFile))
      {
        // Process.Start returns null when the shell reuses an existing viewer, so that result is
        // reported with a dialog; a start that fails shows its reason instead of ending the program.
        try
        {
          if (Utils.ShellStart (new ProcessStartInfo (helpFile)) == null)
            DialogFactory.OpenInfoDialog (NLS.Get ("HL_2"));
        }
        catch (Exception ex)
        {
          trace.TraceThrowable (c, ex);
          DialogFactory.OpenInfoDialog (ex.Message);
        }
      }
      else
      {
        DialogFactory.OpenInfoDialog (NLS.Get ("HL_3") + HELP_FILE_EN + "'");
      }
    }


    public static void KwtSapOnTheWorldWideWeb ()
    {
      Translate.KwtTellStatus (NLS.Get ("HL_9"));

      try
      {
        Utils.ShellStart (new ProcessStartInfo (SAP_URL));
      }
      catch (Exception ex)
      {
        trace.TraceThrowable ("KwtSapOnTheWorldWideWeb", ex);

        DialogFactory.OpenInfoDialog (NLS.Get ("HL_10"));
      }
    }


    public static void KwtShow ()
    {
      // A single worker is reused; a click while it is still busy is ignored, because
      // RunWorkerAsync would throw InvalidOperationException.
      if (bw == null)
      {
        bw = new BackgroundWorker();
        bw.DoWork += DoWork;
      }

      if (!bw.IsBusy)
        bw.RunWorkerAsync();
    }


    /// <summary>
    /// Shows growing prefixes of the HL_12 text 50 ms apart, stopping one character short of the
    /// full text: a 5-character text shows lengths 1 to 4 over about 200 ms. HL_13 then stays for
    /// one second before WELCOME returns.
    /// </summary>
    private static void DoWork (object sender, DoWorkEventArgs e)
    {
      int index;
      string str;

      str = NLS.Get ("HL_12");

      for (index = 1; index < str.Length; index++)
      {
        Translate.KwtTellStatus (str.Substring (0, index));
        Thread.Sleep (50);
      }

      Translate.KwtTellStatus (NLS.Get ("HL_13"));
      Thread.Sleep (1000);
      Translate.KwtTellStatus (NLS.Get ("WELCOME"));
    }


    /// <summary>
    /// Returns the full path of the first subdirectory of APPL_PATH matching dirName as a search
    /// pattern, or an empty string when the directory or any match is missing; the loop returns on
    /// its first element.
    /// </summary>
    public static string GetPath2Dir (string dirName)
    {
      if (System.IO.Directory.Exists (KwtConst.APPL_PATH))
      {
        string[] aStrDir = System.IO.Directory.GetDirectories (KwtConst.APPL_PATH, dirName);

        for (int i = 0; i < aStrDir.Length; i++)
        {
          return aStrDir[i];
        }
      }

      return string.Empty;
    }

    /// <summary>
    /// Initialized before any static method of the class runs, though declared last.
    /// </summary>
    private static readonly KwtTrace trace = KwtTrace.GetInstance("Help");
  }
}
