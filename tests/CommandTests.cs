/*
 * Runs the package and menu commands by calling Translate directly, usually inside
 * Fixture.Answering, which hands each dialog a command shows to the next answer in order and
 * returns the dialogs' texts for comparison. Each test then checks the package entries read with
 * Fixture.Entry, the files on disk and the KxfItem nodes of the tree. Helpers gathers what the
 * tests share: lookups of the first document and its files, a combined state check, writing plain
 * and executable files, swapping PATH, polling with a time limit, choosing files in Mono's file
 * dialog and putting back the settings a quit writes. Several tests replace external programs with
 * small shell scripts that log what they are given or wait for a marker file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Kwt.Tests
{
    /// <summary>
    /// The package and menu commands, each through the Translate call FormKwt makes, checked in the
    /// package file and in ModelProvider's tree.
    /// </summary>
    public class CommandTests
    {
        [Fact]
        public void MarksWriteTheStateAndTheTreeIconFollows()
        {
            string path = Fixture.Open("XML");
            KxfItem document = Helpers.Document();

            // Marking in progress shows one question, TR_10, answered Yes; a second dialog would
            // make the returned list longer and fail the equality.
            Assert.Equal(new[] { NLS.Get("TR_10") }, Fixture.Answering(() => Assert.True(Translate.KwtMarkInProgress(document)), Helpers.Yes));
            Helpers.AssertState(path, "MODIFIED", "MODIFIED", "INPROGRESS");
            // The empty list proves completing shows no dialog at all.
            Assert.Empty(Fixture.Answering(() => Assert.True(Translate.KwtMarkCompleted(document))));
            Helpers.AssertState(path, "COMPLETE", "MODIFIED", "COMPLETED");
            // Going back to be translated asks TR_16 and resets both PROGRESS and the phio STATE
            // to UNCHANGED.
            Assert.Equal(new[] { NLS.Get("TR_16") }, Fixture.Answering(() => Assert.True(Translate.KwtMarkToBeTranslated(document)), Helpers.Yes));
            Helpers.AssertState(path, "UNCHANGED", "UNCHANGED", "TOBETRANSLATED");
        }

        [Fact]
        public void CopyPutsTheDescriptionOnTheClipboard()
        {
            Fixture.Open("XML");
            string copied = null;
            Fixture.Ui(() =>
            {
                // A different text is put on the clipboard first, so the TECH1 read back can only
                // come from the copy command; both clipboard calls run in Fixture.Ui because
                // Windows Forms clipboard access needs an STA thread.
                Clipboard.SetText("-");
                Translate.KwtEditCopy(Helpers.Document());
                copied = Clipboard.GetText();
            });
            Assert.Equal("TECH1", copied);
        }

        [Fact]
        public void AssignCopiesTheTranslatedFileThenInsertsComponentsOneByOne()
        {
            string path = Fixture.Open("XML");
            string dir = Path.GetDirectoryName(path);
            string translated = Helpers.Write(Path.Combine(dir, "in", "translated.xml"), "Assigned");
            string extra = Helpers.Write(Path.Combine(dir, "in", "extra.txt"), "Extra");
            // Stopped beforehand so that the Enabled check at the end shows the command started it
            // again; the null-conditional call covers a timer not yet created.
            Translate.refreshTimer?.Stop();

            // The answers are used in order: the translated file is chosen, the following question
            // is confirmed, extra.txt is chosen as a component, the question naming it is
            // confirmed, and the next file dialog is cancelled.
            var shown = Fixture.Answering(() => Assert.True(Translate.KwtAssignTranslatedFile(Helpers.Document())),
                Fixture.Choose(translated), Helpers.Yes, Fixture.Choose(extra), Helpers.Yes, Fixture.Press(DialogResult.Cancel));

            // shown holds every dialog, file dialogs included, so shown[3] is the question
            // answered by the second Yes: TR_05, the full path of extra.txt, TR_07, "1." and
            // TR_04.
            Assert.Equal(NLS.Get("TR_05") + extra + NLS.Get("TR_07") + "1.\n" + NLS.Get("TR_04"), shown[3]);
            // The assigned file takes the name of the existing translation doc1.xml in DE/1, while
            // the inserted component keeps its own name.
            Assert.Equal("Assigned", File.ReadAllText(Path.Combine(dir, "DE", "1", "doc1.xml")));
            Assert.Equal("Extra", File.ReadAllText(Path.Combine(dir, "DE", "1", "extra.txt")));
            Assert.Equal(new[] { "doc1.xml PRIMARY", "extra.txt INVISIBLE" }, Helpers.Files());
            // Keys starting with 2 belong to the DST_CURR phio: FILE_COUNT becomes 2, the first
            // file stays PRIM and FILE_NAME2 is the inserted component.
            Assert.Equal(new[] { "2", "PRIM", "extra.txt" }, new[] { "2FILE_COUNT", "2FORMAT1", "2FILE_NAME2" }.Select(k => Fixture.Entry(path, "1", k)));
            Helpers.AssertState(path, "MODIFIED_C_UNCHANGED_T", "MODIFIED", "INPROGRESS");
            // The cancelled insert ends the loop, and the refresh timer runs again.
            Assert.True(Translate.refreshTimer.Enabled);
        }

        [Fact]
        public void ComponentsAreInsertedMarkedReplacedDeletedAndAllReplaced()
        {
            string path = Fixture.Open("XML");
            string dir = Path.GetDirectoryName(path), dst = Path.Combine(dir, "DE", "1");
            string b = Helpers.Write(Path.Combine(dir, "in", "b.xml"), "B"), c = Helpers.Write(Path.Combine(dir, "in", "c.xml"), "C");
            Helpers.Write(Path.Combine(dir, "all", "d.xml"), "D");
            Helpers.Write(Path.Combine(dir, "all", "e.txt"), "E");

            // Inserting b.xml adds it as a further file of the first document; doc1.xml stays
            // primary until the next step.
            Fixture.Answering(() => Translate.KwtInsertComponent(Helpers.Document()), Fixture.Choose(b));
            // Marking b.xml primary demotes doc1.xml to INVISIBLE and puts b.xml first in the
            // tree.
            Fixture.Ui(() => Assert.True(Translate.KwtMarkComponentAsPrimary(Helpers.File("b.xml"))));
            Assert.Equal(new[] { "b.xml PRIMARY", "doc1.xml INVISIBLE" }, Helpers.Files());
            // Replacing takes the chosen file's name, so c.xml stands where b.xml was.
            Fixture.Answering(() => Assert.True(Translate.KwtReplaceComponent(Helpers.File("b.xml"))), Fixture.Choose(c));
            // Deleting asks TR_60 first and goes ahead on Yes.
            Assert.Equal(new[] { NLS.Get("TR_60") }, Fixture.Answering(() => Assert.True(Translate.KwtDeleteComponent(Helpers.File("doc1.xml"))), Helpers.Yes));
            Assert.Equal(new[] { "c.xml PRIMARY" }, Helpers.Files());
            Assert.Equal(new[] { "c.xml" }, Directory.GetFiles(dst).Select(Path.GetFileName));
            // Replaced and deleted files are moved into a BAK folder under the translation folder
            // rather than removed; they are sorted because GetFiles gives no fixed order.
            Assert.Equal(new[] { "b.xml", "doc1.xml" }, Directory.GetFiles(Path.Combine(dst, "BAK")).Select(Path.GetFileName).OrderBy(n => n));

            // Replace All opens a multi-select dialog in the folder set here, so Pick finds d.xml
            // and e.txt there.
            Helpers.StartIn(Path.Combine(dir, "all"));
            Fixture.Answering(() => Assert.True(Translate.KwtReplaceAllComponents(Helpers.Document())), Helpers.Pick("d.xml", "e.txt"));
            Assert.Equal(new[] { "d.xml PRIMARY", "e.txt INVISIBLE" }, Helpers.Files());
            // The file list is rebuilt from the picked files only: the first becomes PRIM, the
            // second has an empty FORMAT, and c.xml is gone.
            Assert.Equal(new[] { "2", "d.xml", "PRIM", "e.txt", "" },
                new[] { "2FILE_COUNT", "2FILE_NAME1", "2FORMAT1", "2FILE_NAME2", "2FORMAT2" }.Select(k => Fixture.Entry(path, "1", k)));
            Assert.Equal("MODIFIED_C_UNCHANGED_T", Fixture.Entry(path, "1", "PROGRESS"));
        }

        [Fact]
        public void RefreshNoticesAClosedEditorAndUpdatesTheTreeOnTheUiThread()
        {
            string path = Fixture.Open("XML");
            string translation = Path.Combine(Path.GetDirectoryName(path), "DE", "1", "doc1.xml");
            TreeView tree = Fixture.MainForm.Controls.OfType<TreeView>().Single();
            // The translation file becomes a shell script, so KwtTranslate starts it as the editor
            // and the document shows OPENED for as long as the script runs.
            Helpers.ScriptEditor(translation);
            Fixture.Ui(() => Assert.True(Translate.KwtTranslate(Helpers.Document())));
            Assert.Equal("OPENED", Helpers.Document().GetImage());

            // Lets the script append its line and end, so the refresh finds the editor closed and
            // the file changed.
            Helpers.CloseScriptEditor(translation);
            // As the refresh timer does, off the UI thread.
            var refresh = new Thread(Translate.KwtRefresh);
            refresh.Start();
            refresh.Join();

            Helpers.AssertState(path, "MODIFIED_C_UNCHANGED_T", "MODIFIED", "INPROGRESS");
            // Reading ImageKey through Fixture.Ui checks that the icon change made while
            // refreshing on another thread reached the tree control.
            Fixture.Ui(() => Assert.Equal("INPROGRESS", tree.Nodes[0].Nodes[0].ImageKey));
        }

        [Fact]
        public void HelpHandsTheShippedHelpFileAndTheWebAddressToXdgOpen()
        {
            // A fresh temp folder with a fake xdg-open that appends its first argument to a log
            // shows what the help commands open without starting any viewer.
            string bin = Path.Combine(Path.GetTempPath(), "kwt-" + Guid.NewGuid().ToString("N"));
            string log = Path.Combine(bin, "opened");
            Directory.CreateDirectory(bin);
            Helpers.Executable(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" >> '" + log + "'\n");
            string help = Path.Combine(KwtConst.APPL_PATH, "en", "KWTranslatorHelp.pdf");

            // The fake folder goes first on PATH just for these two calls; Assert.Empty shows
            // neither command brings up a dialog.
            Helpers.WithPath(bin + ":" + Environment.GetEnvironmentVariable("PATH"), () =>
                Assert.Empty(Fixture.Answering(() => { Help.KwtOnlineHelp(); Help.KwtSapOnTheWorldWideWeb(); })));

            // The started processes can finish after the commands return, so the test polls until
            // both lines are logged, about ten seconds at most.
            Helpers.WaitFor(() => File.Exists(log) && File.ReadAllLines(log).Length == 2);
            // Ordering by StartsWith("/") puts the web address (false) before the absolute help
            // path (true), whatever order they were logged in.
            Assert.Equal(new[] { "http://www.vendor.example/", help }, File.ReadAllLines(log).OrderBy(l => l.StartsWith("/")));
            string pdf = File.ReadAllText(help);
            // The shipped help file must be a whole PDF, from its header to its final %%EOF line.
            Assert.StartsWith("%PDF-1.4", pdf);
            Assert.EndsWith("%%EOF\n", pdf);
        }

        [Fact]
        public void ExitWritesTheSettingsAndTheNextStartOffersTheRecentPackage()
        {
            string path = Fixture.Open("XML");
            FormKwt main = Fixture.MainForm;
            Helpers.KeepSettings(() =>
            {
                bool stay = true;
                // stay starts true, so only a Quit that returns false passes the Assert.False.
                Fixture.Ui(() => stay = Translate.Quit(Keys.None));

                Assert.False(stay);
                // After quitting no documents are loaded, so GetDocuments gives null.
                Assert.Null(Translate.GetDocuments());
                Assert.Equal(path, WinRegistry.Get("LastFile1", ""));
                Assert.All(new[] { "SessionNumber", "UserID", "InterfaceLanguage", "TimerInterval", "Trace" }, k => Assert.NotEqual("", WinRegistry.Get(k, "")));
                string closing = File.ReadAllLines(Path.Combine(Path.GetDirectoryName(path), "Protocol.txt")).Last();
                // The protocol's last line is MH_1, a number and MH_2; MH_2 is escaped so its
                // characters match literally in the pattern.
                Assert.Matches("^" + NLS.Get("MH_1") + @" \d+ " + System.Text.RegularExpressions.Regex.Escape(NLS.Get("MH_2")) + "$", closing);

                // The next start reads the settings and lists the package in the File menu.
                Helpers.ClearRecentFiles();
                // The recent list was cleared just before, so the menu entry can only come from
                // the settings read here.
                Translate.KwtGetRegistrySettings();
                Fixture.Ui(() =>
                {
                    // A second FormKwt builds its File menu from those settings; clicking the
                    // entry whose text is the package path opens the package again.
                    using (var next = new FormKwt())
                    {
                        var fileMenu = (ToolStripMenuItem)next.MainMenuStrip.Items[0];
                        fileMenu.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == path).PerformClick();
                    }
                    // The static form field is set back to the fixture's main window, so later
                    // calls work against it and not the disposed second window.
                    typeof(FormKwt).GetField("form", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, main);
                });
                Assert.Equal("TECH1", Helpers.Document().GetDescription());
                Assert.NotNull(Translate.GetDocuments());
            });
        }
    }

    /// <summary>Small helpers of the command and rule tests.</summary>
    internal static class Helpers
    {
        public static readonly Action<Form> Yes = Fixture.Press(DialogResult.Yes);
        public static readonly Action<Form> Ok = Fixture.Press(DialogResult.OK);

        public static KxfItem Document(int index = 0)
        {
            return Fixture.Documents()[index];
        }

        /// <summary>
        /// Single throws when no file or more than one carries that text, which fails the test.
        /// </summary>
        public static KxfItem File(string name)
        {
            return Document().GetChildren().Cast<KxfItem>().Single(f => f.GetText() == name);
        }

        /// <summary>The first document's files as "name icon".</summary>
        public static string[] Files()
        {
            return Document().GetChildren().Cast<KxfItem>().Select(f => f.GetText() + " " + f.GetImage()).ToArray();
        }

        /// <summary>PROGRESS of the first document, STATE of its DST_CURR phio and its tree icon.</summary>
        public static void AssertState(string path, string progress, string state, string icon)
        {
            // All three values go into one array, so a failure message shows every one of them.
            Assert.Equal(new[] { progress, state, icon }, new[] { Fixture.Entry(path, "1", "PROGRESS"), Fixture.Entry(path, "1", "2STATE"), Document().GetImage() });
        }

        public static string Write(string path, string text)
        {
            // Missing folders are created first, so tests can write into new folders such as in or
            // all.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            System.IO.File.WriteAllText(path, text);
            return path;
        }

        public static void Executable(string path, string script)
        {
            Write(path, script);
            // chmod runs directly without a shell, and the wait makes sure the execute bit is set
            // before anything starts the script.
            using (var chmod = Process.Start(new ProcessStartInfo("chmod", "+x \"" + path + "\"") { UseShellExecute = false }))
            {
                chmod.WaitForExit();
            }
        }

        /// <summary>
        /// Makes the translation file of a shell document a script, so that the shell start runs it as
        /// the editor: it waits for the translator (CloseScriptEditor), saves and ends.
        /// </summary>
        public static void ScriptEditor(string translation)
        {
            // The script checks for the .done marker up to 300 times, 0.1 s apart (about 30 s),
            // then appends "saved" to its own file and deletes the marker.
            Executable(translation, "#!/bin/sh\nfor i in $(seq 300); do [ -e '" + translation + ".done' ] && break; sleep 0.1; done\n"
                + "echo saved >> '" + translation + "'\nrm '" + translation + ".done'\n");
        }

        public static void CloseScriptEditor(string translation)
        {
            System.IO.File.WriteAllText(translation + ".done", "");
            // The marker's removal shows the script has saved; the extra 200 ms gives the process
            // time to end.
            WaitFor(() => !System.IO.File.Exists(translation + ".done"));
            Thread.Sleep(200);
        }

        public static void WaitFor(Func<bool> condition)
        {
            // Polls at most 100 times, 100 ms apart, about ten seconds; on timeout it returns
            // without failing, so the assertion that follows reports the failure.
            for (int i = 0; i < 100 && !condition(); i++)
            {
                Thread.Sleep(100);
            }
        }

        public static void WithPath(string path, Action body)
        {
            // PATH is process-wide, so it is put back in finally even when body throws.
            string old = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", path);
            try { body(); }
            finally { Environment.SetEnvironmentVariable("PATH", old); }
        }

        /// <summary>The folder the next file dialog opens in (Mono keeps it in its MWF settings).</summary>
        public static void StartIn(string folder)
        {
            // MWFConfig is internal to Mono's System.Windows.Forms and is reached through
            // reflection; where that type does not exist GetType returns null and the call throws.
            typeof(Form).Assembly.GetType("System.Windows.Forms.MWFConfig")
                .GetMethod("SetValue", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { "FileDialog", "LastFolder", folder });
        }

        /// <summary>
        /// An answer for a multi-select file dialog: selects the named files of the folder it shows
        /// and presses its OK button. (No image files there: Mono's thumbnail thread deadlocks the
        /// dialog's close.)
        /// </summary>
        public static Action<Form> Pick(params string[] names)
        {
            return f =>
            {
                // The dialog fills its list after it appears, so messages are pumped up to 100
                // times, 20 ms apart, until there are at least as many items as names.
                ListView view = All(f).OfType<ListView>().First();
                for (int i = 0; i < 100 && view.Items.Count < names.Length; i++)
                {
                    Thread.Sleep(20);
                    Application.DoEvents();
                }
                foreach (ListViewItem item in view.Items)
                {
                    // Every item is set, so items not named are deselected.
                    item.Selected = names.Contains(item.Text);
                }
                // The OK button is found as the control that is the form's AcceptButton.
                All(f).OfType<Button>().First(b => b == f.AcceptButton).PerformClick();
            };
        }

        public static void ClearRecentFiles()
        {
            // Sets Translate's private static recentFileList to null.
            typeof(Translate).GetField("recentFileList", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        /// <summary>Runs body, then puts back the settings a quit writes.</summary>
        public static void KeepSettings(Action body)
        {
            string[] names = { "SessionNumber", "UserID", "InterfaceLanguage", "TimerInterval", "LastFile1", "LastFile2", "LastFile3", "LastFile4", "TraceFile", "Trace" };
            string[] values = names.Select(n => WinRegistry.Get(n, "")).ToArray();
            try { body(); }
            finally
            {
                for (int i = 0; i < names.Length; i++)
                {
                    // Names that were empty before are not written back, so a value the body wrote
                    // for them stays.
                    if (values[i] != "") WinRegistry.Put(names[i], values[i]);
                }
            }
        }

        private static System.Collections.Generic.IEnumerable<Control> All(Control parent)
        {
            // Depth first: each control is yielded before its own children.
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in All(c)) yield return child;
            }
        }
    }
}
