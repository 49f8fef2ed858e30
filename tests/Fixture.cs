using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Kwt.Tests
{
    /// <summary>
    /// Shared test fixture: one UI thread with a running message loop that owns the main window,
    /// packages written on disk, and answers to the program's modal dialogs.
    /// </summary>
    internal static class Fixture
    {
        private static Control marshal;
        private static FormKwt mainForm;

        /// <summary>
        /// Runs body on the UI thread, where the main window lives, and rethrows its failure.
        /// </summary>
        public static void Ui(Action body)
        {
            if (marshal == null)
            {
                var ready = new ManualResetEvent(false);
                var thread = new Thread(() =>
                {
                    marshal = new Control();
                    marshal.CreateControl();
                    var handle = marshal.Handle;
                    ready.Set();
                    Application.Run();
                });
                thread.IsBackground = true;
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                ready.WaitOne();
            }
            Exception failure = null;
            marshal.Invoke(new MethodInvoker(() =>
            {
                try { body(); }
                catch (Exception e) { failure = e; }
            }));
            if (failure != null)
            {
                throw new Exception(failure.Message, failure);
            }
        }

        /// <summary>The program's main window, built once on the UI thread.</summary>
        public static FormKwt MainForm
        {
            get
            {
                Ui(() =>
                {
                    if (mainForm == null)
                    {
                        mainForm = new FormKwt();
                        mainForm.Show();
                    }
                });
                return mainForm;
            }
        }

        /// <summary>
        /// Writes a package into a new folder: one document per format, each with a SRC_CURR and a
        /// DST_CURR phio holding one primary file. Returns the path of the .kxf file.
        /// </summary>
        public static string Package(params string[] formats)
        {
            string dir = Path.Combine(Path.GetTempPath(), "kwt-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var kxf = new StringBuilder();
            kxf.AppendLine("[GLOBAL]").AppendLine("INFOBJS=" + formats.Length).AppendLine("TITLE=Test package")
               .AppendLine("SRCLANGUAGE=EN").AppendLine("DSTLANGUAGE=DE").AppendLine("FILESIZE=00000000").AppendLine();
            kxf.AppendLine("[TRANS]").AppendLine("TRANSTYPE=GEN").AppendLine();
            for (int i = 1; i <= formats.Length; i++)
            {
                string format = formats[i - 1];
                string file = "doc" + i + "." + format.ToLowerInvariant();
                kxf.AppendLine("[" + i + "]").AppendLine("LOIO=LOIO" + i).AppendLine("CLASS=DOCU")
                   .AppendLine("IWB_TECH_NAME=TECH" + i).AppendLine("PROCESS=" + format).AppendLine("PROGRESS=UNCHANGED")
                   .AppendLine("MASTER=" + i).AppendLine("SEQNR1=0").AppendLine("SEQNR2=0").AppendLine("PHIO_COUNT=2");
                string[] roles = { "SRC_CURR", "DST_CURR" };
                for (int p = 1; p <= 2; p++)
                {
                    string phioPath = (p == 1 ? "EN\\" : "DE\\") + i;
                    Directory.CreateDirectory(Path.Combine(dir, p == 1 ? "EN" : "DE", i.ToString()));
                    File.WriteAllText(Path.Combine(dir, p == 1 ? "EN" : "DE", i.ToString(), file),
                        (p == 1 ? "Source text " : "Translation text ") + i);
                    kxf.AppendLine(p + "PHIO=PHIO" + i + p).AppendLine(p + "CLASS=DOCU").AppendLine(p + "DOCUMENT_FORMAT=" + format)
                       .AppendLine(p + "DESCRIPTION=" + (p == 1 ? "Document " : "Dokument ") + i).AppendLine(p + "STATE=UNCHANGED")
                       .AppendLine(p + "ROLE=" + roles[p - 1]).AppendLine(p + "PATH=" + phioPath).AppendLine(p + "FILE_COUNT=1")
                       .AppendLine(p + "FILE_NAME1=" + file).AppendLine(p + "FORMAT1=PRIM").AppendLine(p + "SHORT_NAME1=" + file);
                }
                kxf.AppendLine();
            }
            string path = Path.Combine(dir, "package.kxf");
            File.WriteAllText(path, kxf.ToString(), Encoding.Default);
            return path;
        }

        /// <summary>Writes a package, opens it as File > Open does and returns its path.</summary>
        public static string Open(params string[] formats)
        {
            string path = Package(formats);
            Ui(() => Translate.KwtOpen(path));
            return path;
        }

        /// <summary>The document nodes of the tree ModelProvider holds.</summary>
        public static List<KxfItem> Documents()
        {
            return ModelProvider.GetKxfItems().Single().GetChildren().Cast<KxfItem>().ToList();
        }

        /// <summary>The value of key in section of the package file, or null.</summary>
        public static string Entry(string kxfPath, string section, string key)
        {
            string current = null;
            foreach (string line in File.ReadAllLines(kxfPath, Encoding.Default))
            {
                if (line.StartsWith("[")) current = line.Trim('[', ']');
                else if (current == section && line.StartsWith(key + "=")) return line.Substring(key.Length + 1);
            }
            return null;
        }

        /// <summary>
        /// Runs body on the UI thread while each modal dialog that opens is handed, in order, to
        /// the next answer. Returns the texts of the dialogs (a message box's message, else the
        /// window title), so a test can tell which message was shown.
        /// </summary>
        public static List<string> Answering(Action body, params Action<Form>[] answers)
        {
            var seen = new List<string>();
            Ui(() =>
            {
                var handled = new HashSet<Form>();
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (!f.Modal || !f.Visible || handled.Contains(f)) continue;
                        handled.Add(f);
                        var field = f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                        seen.Add(field != null ? (string)field.GetValue(f) : f.Text);
                        Action<Form> answer = seen.Count <= answers.Length ? answers[seen.Count - 1] : Press(DialogResult.Cancel);
                        answer(f);
                    }
                };
                timer.Start();
                try { body(); }
                finally { timer.Stop(); timer.Dispose(); }
            });
            return seen;
        }

        /// <summary>An answer that closes the dialog with result.</summary>
        public static Action<Form> Press(DialogResult result)
        {
            return f => f.DialogResult = result;
        }

        /// <summary>An answer for a file dialog: types path as the file name and presses its OK button.</summary>
        public static Action<Form> Choose(string path)
        {
            return f =>
            {
                var controls = All(f).ToList();
                controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                controls.OfType<Button>().First(b => b == f.AcceptButton).PerformClick();
            };
        }

        private static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in All(c)) yield return child;
            }
        }
    }
}
