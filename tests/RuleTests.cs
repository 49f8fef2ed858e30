/*
 * Tests for the rules behind the package and menu commands: state transitions per mark, refusals
 * for read-only, opened and unselected documents, component file rules with the BAK folder,
 * recent-file persistence, quitting with an editor open, and the help menu. Each test builds
 * packages on disk through Fixture, runs commands on the shared UI thread, and answers modal
 * dialogs in order through Fixture.Answering, whose returned texts show which messages appeared.
 * The tests then check the ModelProvider tree, entries in the .kxf file and files on disk. Tests
 * share the main window and static program state, so each one opens its own package before
 * inspecting it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Kwt.Tests
{
    /// <summary>The rules the package and menu commands rest on.</summary>
    public class RuleTests
    {
        /// <summary>
        /// Each row gives the starting progress, the mark, the expected return value, the
        /// externalized progress, the DST_CURR state and the icon. For example, an
        /// OPENUNCHANGED_C_UNCHANGED_T document marked Completed is refused: it returns false,
        /// keeps its progress, and reports INCOMPLETE with the OPENED icon.
        /// </summary>
        [Theory]
        [InlineData("UNCHANGED", "InProgress", true, "MODIFIED", "MODIFIED", "INPROGRESS")]
        [InlineData("COMPLETE", "InProgress", true, "MODIFIED", "MODIFIED", "INPROGRESS")]
        [InlineData("READONLY", "InProgress", true, "READONLY", "READONLY", "TRANSLATE")]
        [InlineData("DUMMY", "InProgress", false, "DUMMY", "DUMMY", "TOBETRANSLATED")]
        [InlineData("UNCHANGED", "Completed", true, "COMPLETE", "MODIFIED", "COMPLETED")]
        [InlineData("MODIFIED_C_UNCHANGED_T", "Completed", true, "COMPLETE", "MODIFIED", "COMPLETED")]
        [InlineData("OPENUNCHANGED_C_UNCHANGED_T", "Completed", false, "OPENUNCHANGED_C_UNCHANGED_T", "INCOMPLETE", "OPENED")]
        [InlineData("MODIFIED", "ToBeTranslated", true, "UNCHANGED", "UNCHANGED", "TOBETRANSLATED")]
        [InlineData("COMPLETE", "ToBeTranslated", true, "UNCHANGED", "UNCHANGED", "TOBETRANSLATED")]
        [InlineData("OPENMODIFIED_C_OPENMODIFIED_T", "ToBeTranslated", false, "OPENMODIFIED_C_OPENMODIFIED_T", "INCOMPLETE", "OPENED")]
        public void EachMarkMovesTheStateItMay(string from, string mark, bool moved, string progress, string dstState, string icon)
        {
            var state = new State();
            // Loads the starting value in the same form as a PROGRESS entry of the package file.
            state.InternalizeState(from);
            // Any mark other than the two named ones falls to UnchangedTransition, so the
            // "ToBeTranslated" rows take the last branch.
            bool result = mark == "InProgress" ? state.ChangedTransition()
                : mark == "Completed" ? state.CompleteTransition() : state.UnchangedTransition();
            // The entry wraps the same State object and has no phios, so its icon reflects the
            // state as the transition left it.
            var document = new LoioEntry("T", "XML", "G", "C", "1", 0, 0, 0, state, new List<PhioEntry>(), null);
            // Comparing all four values as one array makes a failure report every value together.
            Assert.Equal(new object[] { moved, progress, dstState, icon },
                new object[] { result, state.ExternalizeState(), state.GetDstCurrState(), document.GetStateIcon() });
        }

        [Fact]
        public void ReadOnlyOpenAndUnselectedDocumentsAreRefused()
        {
            string path = Fixture.Package("XML", "XML");
            string text = File.ReadAllText(path, Encoding.Default);
            // Only the text before the "[2]" header is rewritten, so document 1 becomes READONLY
            // while document 2 keeps PROGRESS=UNCHANGED.
            File.WriteAllText(path, text.Substring(0, text.IndexOf("[2]")).Replace("PROGRESS=UNCHANGED", "PROGRESS=READONLY") + text.Substring(text.IndexOf("[2]")), Encoding.Default);
            Fixture.Ui(() =>
            {
                Translate.KwtOpen(path);
                // Opens the second document for editing, which gives it the OPENED icon and the
                // opened progress checked at the end of the test.
                Translate.GetDocuments()["LOIO2"].ContentEditTransition();
            });
            KxfItem readOnly = Helpers.Document(0), open = Helpers.Document(1);
            Assert.Equal(new[] { "TRANSLATE", "OPENED" }, new[] { readOnly.GetImage(), open.GetImage() });

            // Each mark command must return false for both documents and show exactly one message:
            // TR_8 for the read-only document and TR_9 for the opened one.
            var marks = new Func<KxfItem, bool>[] { Translate.KwtMarkToBeTranslated, Translate.KwtMarkInProgress, Translate.KwtMarkCompleted };
            foreach (var mark in marks)
            {
                Assert.Equal(new[] { NLS.Get("TR_8") }, Fixture.Answering(() => Assert.False(mark(readOnly)), Helpers.Ok));
                Assert.Equal(new[] { NLS.Get("TR_9") }, Fixture.Answering(() => Assert.False(mark(open)), Helpers.Ok));
            }
            // With no document given, the mark is refused with a message of its own.
            Assert.Equal(new[] { NLS.Get("TR_13") }, Fixture.Answering(() => Assert.False(Translate.KwtMarkInProgress(null)), Helpers.Ok));
            // The commands that work on a single file receive the document's first child, which is
            // its primary file.
            var components = new Action<KxfItem>[]
            {
                d => Translate.KwtAssignTranslatedFile(d), d => Translate.KwtInsertComponent(d), d => Translate.KwtReplaceAllComponents(d),
                d => Translate.KwtMarkComponentAsPrimary((KxfItem)d.GetChildren()[0]), d => Translate.KwtReplaceComponent((KxfItem)d.GetChildren()[0]),
                d => Translate.KwtDeleteComponent((KxfItem)d.GetChildren()[0]),
            };
            foreach (var command in components)
            {
                // Only the message is checked for these commands, not their return values.
                Assert.Equal(new[] { NLS.Get("TR_3") }, Fixture.Answering(() => command(readOnly), Helpers.Ok));
                Assert.Equal(new[] { NLS.Get("TR_4") }, Fixture.Answering(() => command(open), Helpers.Ok));
            }
            // The refusals write nothing: the read-only entry is unchanged, and document 2 still
            // holds the progress its editing transition wrote.
            Assert.Equal("READONLY", Fixture.Entry(path, "1", "PROGRESS"));
            Assert.Equal("OPENUNCHANGED_C_UNCHANGED_T", Fixture.Entry(path, "2", "PROGRESS"));
        }

        [Fact]
        public void ExtensionPrimaryAndBakRules()
        {
            string path = Fixture.Open("XML");
            string dir = Path.GetDirectoryName(path), dst = Path.Combine(dir, "DE", "1");
            // Both files have a .txt extension, while the document's primary is doc1.xml.
            string x = Helpers.Write(Path.Combine(dir, "in", "x.txt"), "X"), y = Helpers.Write(Path.Combine(dir, "in", "y.txt"), "Y");

            // The translated file must have the source's extension; the document goes back.
            var shown = Fixture.Answering(() => Assert.False(Translate.KwtAssignTranslatedFile(Helpers.Document())), Fixture.Choose(x), Helpers.Ok);
            // The first dialog is the file dialog, answered by typing x into it, so the refusal
            // message is the last text shown.
            Assert.Equal(NLS.Get("TR_67"), shown.Last());
            Helpers.AssertState(path, "UNCHANGED", "UNCHANGED", "TOBETRANSLATED");
            // The refused assignment left the translation file as the package wrote it.
            Assert.Equal("Translation text 1", File.ReadAllText(Path.Combine(dst, "doc1.xml")));

            // The primary keeps its extension and is not deleted.
            Fixture.Answering(() => Translate.KwtInsertComponent(Helpers.Document()), Fixture.Choose(x));
            // x.txt was inserted as a component; marking it as primary is refused with TR_51
            // because its extension differs from the primary's.
            Assert.Equal(new[] { NLS.Get("TR_51") }, Fixture.Answering(() => Assert.False(Translate.KwtMarkComponentAsPrimary(Helpers.File("x.txt"))), Helpers.Ok));
            // Replacing the primary with y.txt is refused only after the file dialog, with the
            // same message.
            Assert.Equal(NLS.Get("TR_51"), Fixture.Answering(() => Assert.False(Translate.KwtReplaceComponent(Helpers.File("doc1.xml"))), Fixture.Choose(y), Helpers.Ok).Last());
            Assert.Equal(new[] { NLS.Get("TR_58") }, Fixture.Answering(() => Assert.False(Translate.KwtDeleteComponent(Helpers.File("doc1.xml"))), Helpers.Ok));
            // The inserted file appears as INVISIBLE, and the primary is untouched by the three
            // refusals.
            Assert.Equal(new[] { "doc1.xml PRIMARY", "x.txt INVISIBLE" }, Helpers.Files());

            // BAK keeps the folder as it was before the first replace, once.
            File.WriteAllText(Path.Combine(dst, "doc1.xml"), "Changed");
            // Replacing the non-primary x.txt succeeds, after the primary's content has changed on
            // disk.
            Fixture.Answering(() => Assert.True(Translate.KwtReplaceComponent(Helpers.File("x.txt"))), Fixture.Choose(y));
            Assert.Equal(new[] { "doc1.xml PRIMARY", "y.txt INVISIBLE" }, Helpers.Files());
            Assert.Equal(new[] { "doc1.xml", "y.txt" }, Directory.GetFiles(dst).Select(Path.GetFileName).OrderBy(n => n));
            // The replaced x.txt goes to BAK together with a copy of doc1.xml.
            Assert.Equal(new[] { "doc1.xml", "x.txt" }, Directory.GetFiles(Path.Combine(dst, "BAK")).Select(Path.GetFileName).OrderBy(n => n));
            // The BAK copy still holds the text from before "Changed" was written, so this replace
            // did not refresh the backup.
            Assert.Equal("Translation text 1", File.ReadAllText(Path.Combine(dst, "BAK", "doc1.xml")));
        }

        [Fact]
        public void RecentFilesKeepFourSlotsWithoutDuplicatesAcrossTheSettings()
        {
            // These are the registry value names for the four recent-file slots, from newest to
            // oldest.
            string[] lastFiles = { "LastFile1", "LastFile2", "LastFile3", "LastFile4" };
            Helpers.KeepSettings(() =>
            {
                Helpers.ClearRecentFiles();
                // Opens five packages, newest last; only four slots exist, so opened[0] drops out.
                string[] opened = Enumerable.Range(0, 5).Select(i => Fixture.Open("XML")).ToArray();
                // Reopening opened[2] moves it to the front instead of adding a second entry,
                // giving the order 4, 3, 2, 1.
                Fixture.Ui(() => Translate.KwtOpen(opened[2]));
                string[] expected = { opened[4], opened[3], opened[2], opened[1] };
                Assert.Equal(expected, Translate.GetRecentFilesList());
                // Quitting writes the list into the four registry values.
                Fixture.Ui(() => Translate.Quit(Keys.None));
                Assert.Equal(expected, lastFiles.Select(n => WinRegistry.Get(n, "")));
                Helpers.ClearRecentFiles();
                // After the in-memory list is cleared, reading the registry restores the same
                // order.
                Translate.KwtGetRegistrySettings();
                Assert.Equal(expected, Translate.GetRecentFilesList());

                // Empty slots are stored as "-" and read back empty.
                Helpers.ClearRecentFiles();
                string one = Fixture.Open("XML");
                Fixture.Ui(() => Translate.Quit(Keys.None));
                // The single package fills slot 1.
                Assert.Equal(new[] { one, "-", "-", "-" }, lastFiles.Select(n => WinRegistry.Get(n, "")));
                Helpers.ClearRecentFiles();
                Translate.KwtGetRegistrySettings();
                Assert.Equal(new[] { one, "", "", "" }, Translate.GetRecentFilesList());
            });
        }

        [Fact]
        public void QuitRefusesWhileAnEditorIsOpenAndTheForcedQuitEndsAfterAQuestion()
        {
            string path = Fixture.Open("XML");
            string translation = Path.Combine(Path.GetDirectoryName(path), "DE", "1", "doc1.xml");
            // Prepares an editor for the translation file before the document is translated.
            Helpers.ScriptEditor(translation);
            Fixture.Ui(() => Assert.True(Translate.KwtTranslate(Helpers.Document())));
            try
            {
                // With the editor open, a plain Quit keeps the session and shows one message whose
                // last line ends with the open file's name.
                var shown = Fixture.Answering(() => Assert.True(Translate.Quit(Keys.None)), Helpers.Ok);
                Assert.EndsWith("doc1.xml" + Environment.NewLine, shown.Single());
                Assert.NotNull(Translate.GetDocuments());

                // The translator closes the editor when asked, so its saved translation counts.
                Helpers.KeepSettings(() =>
                {
                    // A forced quit (Shift) shows two dialogs. The first is answered Yes. For the
                    // second, the editor is closed before OK is pressed, so the saved translation
                    // is taken into account.
                    shown = Fixture.Answering(() => Assert.False(Translate.Quit(Keys.Shift)), Helpers.Yes, f =>
                    {
                        Helpers.CloseScriptEditor(translation);
                        f.DialogResult = DialogResult.OK;
                    });
                    Assert.Equal(new[] { NLS.Get("TR_91"), NLS.Get("ED_8") }, shown);
                });
                // The forced quit sets the static flag, ends the session and writes the document
                // as modified.
                Assert.True(Translate.forceQuit);
                Assert.Null(Translate.GetDocuments());
                Assert.Equal("MODIFIED_C_UNCHANGED_T", Fixture.Entry(path, "1", "PROGRESS"));
                // Protocol.txt in the package folder ends with a line that starts with the MH_1
                // text.
                Assert.StartsWith(NLS.Get("MH_1"), File.ReadAllLines(Path.Combine(Path.GetDirectoryName(path), "Protocol.txt")).Last());
            }
            finally
            {
                // forceQuit is static, so it is reset here to keep it from affecting later tests;
                // the .done file left beside the translation is also removed.
                Translate.forceQuit = false;
                File.Delete(translation + ".done");
            }
        }

        [Fact]
        public void HelpMenuAboutTraceStatusAnimationAndTheWebPageFailure()
        {
            FormKwt form = Fixture.MainForm;
            string about = Fixture.Answering(() => DialogFactory.OpenAboutDialog(), Helpers.Ok).Single();
            // The About dialog's single text must contain each of the six message parts.
            Assert.All(Enumerable.Range(1, 6), i => Assert.Contains(NLS.Get("ABOUT_DLG_MSG" + i), about));

            StatusStrip strip = form.Controls.OfType<StatusStrip>().Single();
            ToolStripItem status = strip.Items[0];
            bool before = Translate.KwtIsTraceMode();
            // Toggles trace mode twice, starting from its current value, so the setting ends where
            // it began.
            foreach (bool on in new[] { !before, before })
            {
                Fixture.Ui(() => form.traceMenuItem.PerformClick());
                Assert.Equal(on, Translate.KwtIsTraceMode());
                // Both the menu check mark and the status text follow the trace mode.
                Fixture.Ui(() => Assert.Equal(new object[] { on, NLS.Get(on ? "UI_51" : "UI_52") }, new object[] { form.traceMenuItem.Checked, status.Text }));
            }

            // A mouse click on the status bar (PerformClick does not reach ItemClicked in Mono); a
            // second click while the animation runs is ignored.
            var at = new MouseEventArgs(MouseButtons.Left, 1, status.Bounds.X + 5, status.Bounds.Y + 5, 0);
            Fixture.Ui(() =>
            {
                // The events are one move followed by two down/up pairs; the second click falls
                // while the animation is running.
                foreach (string mouse in new[] { "OnMouseMove", "OnMouseDown", "OnMouseUp", "OnMouseDown", "OnMouseUp" })
                {
                    // These mouse handlers are protected members of Control, so they are called
                    // through reflection.
                    typeof(Control).GetMethod(mouse, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(strip, new object[] { at });
                }
            });
            var seen = new List<string>();
            // Polls the status text and records each distinct value until the welcome text comes
            // back.
            Helpers.WaitFor(() =>
            {
                Fixture.Ui(() => { if (seen.LastOrDefault() != status.Text) seen.Add(status.Text); });
                return seen.Last() == NLS.Get("WELCOME");
            });
            Assert.Equal(new[] { NLS.Get("HL_13"), NLS.Get("WELCOME") }, seen.Skip(seen.Count - 2));
            // The value shown before those two must be a prefix of the HL_12 text.
            Assert.StartsWith(seen[seen.Count - 3], NLS.Get("HL_12"));

            string empty = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "kwt-" + Guid.NewGuid().ToString("N"))).FullName;
            // With a new, empty folder passed to Helpers.WithPath, the web page command shows
            // exactly one message, HL_10.
            Helpers.WithPath(empty, () => Assert.Equal(new[] { NLS.Get("HL_10") }, Fixture.Answering(() => Help.KwtSapOnTheWorldWideWeb(), Helpers.Ok)));
        }
    }
}
