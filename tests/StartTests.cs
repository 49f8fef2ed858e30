/*
 * Tests for starting the program and opening packages: the main window's texts and images, the
 * tree and file changes produced by opening a hand-edited package, and the refusal of a missing
 * path or a package of another translation type. The tests share the main window through
 * Fixture.MainForm and run their UI checks on its thread. Packages come from Fixture.Package and
 * are edited as text before they are opened.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace Kwt.Tests
{
    /// <summary>Starting the program and opening a package.</summary>
    public class StartTests
    {
        [Fact]
        public void MainWindowShowsEveryTextAndImage()
        {
            FormKwt form = Fixture.MainForm;
            Fixture.Ui(() =>
            {
                var items = form.MainMenuStrip.Items.Cast<ToolStripItem>().ToList();
                var strip = form.Controls.OfType<ToolStrip>().Where(t => !(t is MenuStrip) && !(t is StatusStrip)).Single();
                Assert.Equal("Translator " + KwtConst.APPL_RELEASE + KwtConst.APPL_VERSION, form.Text);
                // No menu title may still look like a placeholder key such as "menu", "cmd" or
                // "menu.3".
                Assert.All(items, i => Assert.DoesNotMatch(@"^(menu|cmd)(\.\d+)?$", i.Text));
                Assert.All(strip.Items.OfType<ToolStripButton>(), b => Assert.NotNull(b.Image));
                // Falls back to the button text when the tooltip is null.
                Assert.All(strip.Items.OfType<ToolStripButton>(), b => Assert.DoesNotMatch(@"^cmd\.\d+$", b.ToolTipText ?? b.Text));
                // The status bar shows translated text, not the raw WELCOME key.
                Assert.NotEqual("WELCOME", form.Controls.OfType<StatusStrip>().Single().Items[0].Text);
            });
        }

        [Fact]
        public void OpenShowsTheTreeAndTouchesThePackage()
        {
            Assert.NotNull(Fixture.MainForm);
            string path = Fixture.Package("DOC", "XML", "XML");
            // The second document has no PROGRESS: its state comes from its DST_CURR phio. The
            // third has only earlier source phios, so it shows without files.
            string text = File.ReadAllText(path, Encoding.Default);
            int second = text.IndexOf("[2]"), third = text.IndexOf("[3]");
            // Within the "[2]" section, the PROGRESS line is removed and the DST_CURR phio's state
            // becomes MODIFIED. From "[3]" on, both roles become SRC_PREV. The removal only
            // matches if the line ends with Environment.NewLine, as AppendLine writes it.
            text = text.Substring(0, second) + text.Substring(second, third - second).Replace("PROGRESS=UNCHANGED" + System.Environment.NewLine, "").Replace("2STATE=UNCHANGED", "2STATE=MODIFIED")
                + text.Substring(third).Replace("SRC_CURR", "SRC_PREV").Replace("DST_CURR", "SRC_PREV");
            File.WriteAllText(path, text, Encoding.Default);

            Fixture.Ui(() => Translate.KwtOpen(path));

            var package = ModelProvider.GetKxfItems().Single();
            Assert.Equal(path, package.GetText());
            var documents = Fixture.Documents();
            // The third document has no current phio, so it has no description.
            Assert.Equal(new[] { "Dokument 1", "Dokument 2", null }, documents.Select(d => d.GetText()));
            // Document 2 shows INPROGRESS, taken from its MODIFIED DST_CURR phio.
            Assert.Equal(new[] { "TOBETRANSLATED", "INPROGRESS", "TOBETRANSLATED" }, documents.Select(d => d.GetImage()));
            Assert.Empty(documents[2].GetChildren());
            TreeView tree = Fixture.MainForm.Controls.OfType<TreeView>().Single();
            // The refilled tree has one row for each of the three documents.
            Fixture.Ui(() => { FormKwt.UpdateTreeView(); Assert.Equal(3, tree.Nodes[0].Nodes.Count); });
            var file = documents[0].GetChildren().Cast<KxfItem>().Single();
            // The file's PRIM format shows as the PRIMARY image.
            Assert.Equal(new[] { "doc1.doc", "PRIMARY" }, new[] { file.GetText(), file.GetImage() });
            // The .BAK copy holds the edited text exactly as it was before opening.
            Assert.Equal(text, File.ReadAllText(Path.ChangeExtension(path, "BAK"), Encoding.Default));
            // Opening marks the package as touched and writes a new file size over the zero
            // placeholder.
            Assert.Equal("TRUE", Fixture.Entry(path, "TRANS", "TOUCHED"));
            Assert.NotEqual("00000000", Fixture.Entry(path, "GLOBAL", "FILESIZE"));
        }

        [Fact]
        public void OpenRefusesAMissingPathAndAForeignPackage()
        {
            Assert.NotNull(Fixture.MainForm);
            // A missing path produces a single TR_69 message.
            var shown = Fixture.Answering(() => Translate.KwtOpen("/nonexistent/package.kxf"), Fixture.Press(DialogResult.OK));
            Assert.Equal(new[] { NLS.Get("TR_69") }, shown);

            // Opens a normal package first, so that a session with a selected row is running when
            // the foreign one is opened.
            string kwt = Fixture.Open("DOC");
            string path = Fixture.Package("DOC");
            // A TRANSTYPE other than GEN makes this package foreign.
            File.WriteAllText(path, File.ReadAllText(path).Replace("TRANSTYPE=GEN", "TRANSTYPE=TWB2"));
            TreeView tree = Fixture.MainForm.Controls.OfType<TreeView>().Single();
            Fixture.Ui(() => { FormKwt.UpdateTreeView(); tree.SelectedNode = tree.Nodes[0].Nodes[0]; });
            // Both dialogs are answered OK; the first is the TR_86 refusal.
            shown = Fixture.Answering(() => Translate.KwtOpen(path), Fixture.Press(DialogResult.OK), Fixture.Press(DialogResult.OK));
            Assert.Equal(NLS.Get("TR_86"), shown.First());
            // A refill leaves no row of the old tree selected.
            Fixture.Ui(() => { FormKwt.UpdateTreeView(); Assert.Null(tree.SelectedNode); });
            // The ended session's tree is gone, and another package opens as before.
            Assert.Empty(ModelProvider.GetKxfItems());
            // After the ended session, a package opens and becomes the single root again.
            Fixture.Ui(() => Translate.KwtOpen(kwt));
            Assert.Equal(kwt, ModelProvider.GetKxfItems().Single().GetText());
        }
    }
}
