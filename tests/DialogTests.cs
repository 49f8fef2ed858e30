/*
 * Drives Tools > Options and Translate Title through Fixture.Answering: each dialog's properties
 * are read, its controls filled and OK or Cancel pressed, and the window texts, stored settings
 * and package entries are checked afterwards. The options test saves the current options first and
 * in finally sets them again and quits, so the written settings are restored. The title tests
 * rewrite package files with Encoding.Default and reopen them with KwtOpen to see what was stored.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Kwt.Tests
{
    /// <summary>Tools > Options and Translate Title, answered in their own dialogs.</summary>
    public class DialogTests
    {
        [Fact]
        public void OptionsOkRetextsTheWindowInGermanAndTheValuesSurviveARestart()
        {
            FormKwt form = Fixture.MainForm;
            string language = null, userId = null, period = null;
            // Saved first so that finally can restore them whatever the test does.
            Fixture.Ui(() => Translate.KwtGetOptions(out language, out userId, out period));
            var prefilled = new List<string>();
            try
            {
                Fixture.Answering(() =>
                {
                    // Blanked, so only a re-texting fills them again. A culture set on the UI
                    // thread lasts for one Fixture call, so the checks run in the same one.
                    string english = NLS.Get("menu");
                    form.MainMenuStrip.Items[0].Text = string.Empty;
                    form.translateTitleForm.Text = string.Empty;
                    FormKwt.SetStatusText(string.Empty);
                    ((ToolStripMenuItem)form.MainMenuStrip.Items[3]).DropDownItems[0].PerformClick();

                    // By now the dialog has been answered: its OK switched the UI culture to
                    // German, and the blanked texts are compared with NLS in that culture.
                    Assert.Equal("de-DE", Thread.CurrentThread.CurrentUICulture.Name);
                    Assert.Equal(NLS.Get("menu"), form.MainMenuStrip.Items[0].Text);
                    // Makes sure the German menu text is not just the English text read before the
                    // change.
                    Assert.NotEqual(english, form.MainMenuStrip.Items[0].Text);
                    Assert.Equal(NLS.Get("WELCOME"), form.Controls.OfType<StatusStrip>().Single().Items[0].Text);
                    Assert.Equal(NLS.Get("UI_7"), form.translateTitleForm.Text);
                    Assert.Equal(NLS.Get("UI_1"), form.optionsForm.Text);
                }, f =>
                {
                    var dialog = (FormOptions)f;
                    // The prefilled values are taken before any change, to compare with what
                    // KwtGetOptions gave.
                    prefilled.AddRange(new[] { dialog.Language, dialog.UserId, dialog.Period });
                    // Choosing Deutsch is stored as the language code de, as the restart check
                    // shows.
                    f.Controls.OfType<ComboBox>().Single().SelectedItem = "Deutsch";
                    f.Controls.OfType<TextBox>().Single().Text = "Test Vendor";
                    f.Controls.OfType<NumericUpDown>().Single().Value = 7000;
                    f.AcceptButton.PerformClick();
                });
                Assert.Equal(new[] { language, userId, period }, prefilled);

                Fixture.Ui(() =>
                {
                    // Quit writes the settings; the next start reads them over whatever is in memory.
                    Translate.Quit(Keys.None);
                    // Different values in memory prove that KwtGetRegistrySettings replaced them
                    // with the stored ones.
                    Translate.KwtSetOptions("en", "Other", "1000");
                    Translate.KwtGetRegistrySettings();
                    Translate.KwtGetOptions(out string language2, out string userId2, out string period2);
                    Assert.Equal(new[] { "de", "Test Vendor", "7000" }, new[] { language2, userId2, period2 });
                    // Reading the settings also sets the UI culture from the stored language.
                    Assert.Equal("de-DE", Thread.CurrentThread.CurrentUICulture.Name);
                });
            }
            finally
            {
                Fixture.Ui(() =>
                {
                    // Setting the saved values and quitting writes the original options back.
                    Translate.KwtSetOptions(language, userId, period);
                    Translate.Quit(Keys.None);
                });
            }
        }

        [Fact]
        public void TranslateTitleStoresTheNewTitleInThePackageAndTheTree()
        {
            Assert.NotNull(Fixture.MainForm);
            // The second document was saved while its title was open, after a copy change.
            string path = Fixture.Package("DOC", "DOC");
            // Encoding.Default is used for reading and writing, so non-ASCII characters keep their
            // bytes through the rewrite.
            string text = File.ReadAllText(path, Encoding.Default);
            int second = text.IndexOf("[2]");
            // Only the text from [2] on is changed, so the first document keeps
            // PROGRESS=UNCHANGED.
            File.WriteAllText(path, text.Substring(0, second) + text.Substring(second).Replace("PROGRESS=UNCHANGED", "PROGRESS=MODIFIED_C_OPENUNCHANGED_T"), Encoding.Default);
            Fixture.Ui(() => Translate.KwtOpen(path));
            string shown = null;
            Fixture.Answering(() => Translate.KwtTranslateTitle(Fixture.Documents()[0]), f =>
            {
                var dialog = (FormTranslateTitle)f;
                // The dialog shows the current title and a prefilled new one, here "Document 1"
                // and "Dokument 1".
                shown = dialog.Title + "|" + dialog.NewTitle;
                dialog.NewTitle = "Neuer Titel";
                f.AcceptButton.PerformClick();
            });

            Assert.Equal("Document 1|Dokument 1", shown);
            // 2PROPSECTION names the section of properties; in it, COUNT 1 and the DESCRIPTION
            // pair hold the new title.
            string section = Fixture.Entry(path, "1", "2PROPSECTION");
            Assert.Equal(new[] { "1", "DESCRIPTION", "Neuer Titel" },
                new[] { "COUNT", "1NAME", "1VALUE" }.Select(k => Fixture.Entry(path, section, k)));
            // The first document goes from UNCHANGED to UNCHANGED_C_MODIFIED_T.
            Assert.Equal("UNCHANGED_C_MODIFIED_T", Fixture.Entry(path, "1", "PROGRESS"));
            bool open = false;
            Fixture.Answering(() => Translate.KwtTranslateTitle(Fixture.Documents()[0]), f =>
            {
                // Checked while the dialog is shown: the document with key LOIO1 counts as open.
                open = Translate.GetDocuments()["LOIO1"].GetStatus().IsOpen();
                f.DialogResult = DialogResult.Cancel;
            });
            Assert.True(open);
            Fixture.Answering(() => Translate.KwtTranslateTitle(Fixture.Documents()[1]), f =>
            {
                ((FormTranslateTitle)f).NewTitle = "Zweiter Titel";
                f.AcceptButton.PerformClick();
            });
            // The second document, MODIFIED_C_OPENUNCHANGED_T before, ends as MODIFIED once its
            // title changes.
            Assert.Equal("MODIFIED", Fixture.Entry(path, "2", "PROGRESS"));
            // Opening the package again rebuilds the tree from the file, so the node text shows
            // the stored title.
            Fixture.Ui(() => Translate.KwtOpen(path));
            Assert.Equal("Neuer Titel", Fixture.Documents()[0].GetText());
        }

        [Fact]
        public void TranslateTitleLeavesThePackageOnCancelAnUnchangedTitleOrNoTitleToSet()
        {
            Assert.NotNull(Fixture.MainForm);
            string path = Fixture.Open("DOC", "XML");
            string before = File.ReadAllText(path, Encoding.Default);

            Fixture.Answering(() => Translate.KwtTranslateTitle(Fixture.Documents()[0]), Fixture.Press(DialogResult.Cancel));
            Assert.Equal(before, File.ReadAllText(path, Encoding.Default));
            // OK with the prefilled title left as it is writes nothing either.
            Fixture.Answering(() => Translate.KwtTranslateTitle(Fixture.Documents()[0]), Fixture.Press(DialogResult.OK));
            Assert.Equal(before, File.ReadAllText(path, Encoding.Default));

            // XML has a title property but no title to set.
            string refusal = null;
            // Built inside Fixture.Ui so NLS gives the texts in the UI thread's culture.
            Fixture.Ui(() => refusal = NLS.Get("TR_97") + "\n" + NLS.Get("TR_98"));
            var seen = Fixture.Answering(() => Translate.KwtTranslateTitle(Fixture.Documents()[1]), Fixture.Press(DialogResult.OK));
            Assert.Equal(new[] { refusal }, seen);
            Assert.Equal(before, File.ReadAllText(path, Encoding.Default));
            // The tree keeps the prefilled German titles for both documents.
            Assert.Equal(new[] { "Dokument 1", "Dokument 2" }, Fixture.Documents().Select(d => d.GetText()));
        }
    }
}
