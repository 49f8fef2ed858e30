using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace Kwt.Tests
{
    /// <summary>Translate Content with Editor: the document bridge and the Office stand-ins.</summary>
    public class EditorTests
    {
        [Fact]
        public void SavingAndClosingTheTranslationInWordMovesTheStateAndStoresTheLink()
        {
            Assert.NotNull(Fixture.MainForm);
            string kxf = Fixture.Open("DOC");
            // The text holds a web address, which the refresh is expected to store as the
            // document's link.
            string text = "Übersetzung, siehe https://example.com/de";
            Fixture.Ui(() =>
            {
                Assert.True(Translate.KwtTranslate(Fixture.Documents()[0]));
                // Windows puts the source first, so [1] is the translation window.
                Assert.Equal(new[] { "Source text 1", "Translation text 1" }, Windows(kxf).Select(w => Editable(w).Text));
                Assert.Equal("OPENED", Fixture.Documents()[0].GetImage());

                SaveAndClose(Windows(kxf)[1], text);
                // The refresh finds the editor closed, writes the package and leaves no window of
                // this package open.
                Translate.KwtRefresh();
                Assert.Empty(Windows(kxf));
            });
            // The typed text lands in the translation file under DE/1.
            Assert.Equal(text, File.ReadAllText(Path.Combine(Path.GetDirectoryName(kxf), "DE", "1", "doc1.doc")));
            Assert.Equal("MODIFIED_C_UNCHANGED_T", Fixture.Entry(kxf, "1", "PROGRESS"));
            Assert.Equal("MODIFIED", Fixture.Entry(kxf, "1", "2STATE"));
            // 2ADDSECTION names the section where the link found in the text is kept as 1VALUE.
            Assert.Equal("https://example.com/de", Fixture.Entry(kxf, Fixture.Entry(kxf, "1", "2ADDSECTION"), "1VALUE"));
            Assert.Equal("INPROGRESS", Fixture.Documents()[0].GetImage());
        }

        [Fact]
        public void AnXmlDocumentGoesToTheShell()
        {
            Assert.NotNull(Fixture.MainForm);
            // An HTM document edited as THTM goes to the shell through the note pad start.
            string kxf = Fixture.Package("XML", "HTM", "XML");
            File.WriteAllText(kxf, File.ReadAllText(kxf, Encoding.Default).Replace("PROCESS=HTM", "PROCESS=THTM"), Encoding.Default);
            Fixture.Ui(() => Translate.KwtOpen(kxf));
            string bin = Path.Combine(Path.GetDirectoryName(kxf), "bin");
            string log = Path.Combine(bin, "opened");
            Directory.CreateDirectory(bin);
            // xdg-open takes the path as it is, without MONO_IOMAP: it must be the file's own path.
            Helpers.Executable(Path.Combine(bin, "xdg-open"), "#!/bin/sh\nprintf '%s\\n' \"$1\" >> '" + log + "'\n");

            var shown = new System.Collections.Generic.List<string>();
            // Both documents start under the fake PATH; the empty list shows neither start brought
            // up a dialog.
            Helpers.WithPath(bin + ":" + Environment.GetEnvironmentVariable("PATH"), () =>
                shown = Fixture.Answering(() => Assert.True(Translate.KwtTranslate(Fixture.Documents()[0]) && Translate.KwtTranslate(Fixture.Documents()[1]))));
            Assert.Empty(shown);

            Helpers.WaitFor(() => File.Exists(log) && File.ReadAllLines(log).Length == 2);
            // Sorted, the logged paths are the XML translation under DE/1 and the HTM translation
            // under DE/2.
            Assert.Equal(new[] { Path.Combine(Path.GetDirectoryName(kxf), "DE", "1", "doc1.xml"), Path.Combine(Path.GetDirectoryName(kxf), "DE", "2", "doc2.htm") },
                File.ReadAllLines(log).OrderBy(l => l));

            // Without any shell program the start fails and is told, and the document stays closed.
            Helpers.WithPath(Path.Combine(bin, "none"), () => shown = Fixture.Answering(() => Assert.False(Translate.KwtTranslate(Fixture.Documents()[2])), Helpers.Ok));
            // ED_5 is the one message shown, answered by OK.
            Assert.Equal(new[] { NLS.Get("ED_5") }, shown);
            Assert.Equal("TOBETRANSLATED", Fixture.Documents()[2].GetImage());
        }

        [Fact]
        public void ReadOnlyOpenOrMissingDocumentsAndAFourthEditorAreRefused()
        {
            Assert.NotNull(Fixture.MainForm);
            string kxf = Fixture.Package("DOC", "DOC", "DOC", "DOC", "DOC", "DOC");
            string dir = Path.GetDirectoryName(kxf);
            // Only the first PROGRESS=UNCHANGED is replaced, so just document 1 becomes read-only.
            File.WriteAllText(kxf, new Regex("PROGRESS=UNCHANGED").Replace(File.ReadAllText(kxf, Encoding.Default), "PROGRESS=READONLY", 1), Encoding.Default);
            // Document 2's translation file is removed, so opening it finds nothing.
            File.Delete(Path.Combine(dir, "DE", "2", "doc2.doc"));
            Fixture.Ui(() => Translate.KwtOpen(kxf));

            var shown = Fixture.Answering(() =>
            {
                var documents = Fixture.Documents();
                Assert.False(Translate.KwtTranslate(documents[0]));
                Assert.False(Translate.KwtTranslate(documents[1]));
                Assert.Equal("TOBETRANSLATED", Fixture.Documents()[1].GetImage());
                Assert.True(Translate.KwtTranslate(documents[2]));
                Assert.True(Translate.KwtTranslate(documents[3]));
                Assert.True(Translate.KwtTranslate(documents[4]));
                // A dropped editor must not free a slot another editor holds.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                // Document 3 is already open, so a second start is refused instead of taking a new
                // editor.
                Assert.False(Translate.KwtTranslate(documents[2]));
                Assert.False(Translate.KwtTranslate(documents[5]));
                Assert.Equal("TOBETRANSLATED", Fixture.Documents()[5].GetImage());
            });
            // The refusals in order: the read-only document, the missing file, document 3 opened
            // again and the fourth editor.
            Assert.Equal(new[] { "TR_3", "ED_7", "TR_4", "ES_1" }.Select(NLS.Get), shown);
            Fixture.Ui(() =>
            {
                // Three documents with two windows each give six windows.
                Assert.Equal(6, Windows(kxf).Length);
                // Only the translation windows, those with DE\ in the title, are closed; after the
                // refresh no window of the package is left.
                foreach (Form window in Windows(kxf).Where(w => w.Text.Contains("DE\\")))
                {
                    window.Close();
                }
                Translate.KwtRefresh();
                Assert.Empty(Windows(kxf));
            });
        }

        [Fact]
        public void PowerPointAndVisioDocumentsOpenInTheirStandInsAndTheirLinksAreStored()
        {
            Assert.NotNull(Fixture.MainForm);
            // Visio documents go to the document bridge when they are processed as VSD_HTML.
            string kxf = Fixture.Package("PPT", "VSD");
            File.WriteAllText(kxf, File.ReadAllText(kxf, Encoding.Default).Replace("PROCESS=VSD", "PROCESS=VSD_HTML"), Encoding.Default);
            Fixture.Ui(() =>
            {
                Translate.KwtOpen(kxf);
                Assert.True(Translate.KwtTranslate(Fixture.Documents()[0]));
                Assert.True(Translate.KwtTranslate(Fixture.Documents()[1]));
                // Each translation window is picked by its file name and DE in the title, and gets
                // a text holding a different kind of address.
                SaveAndClose(Windows(kxf).Single(w => w.Text.EndsWith("doc1.ppt") && w.Text.Contains("DE")), "Folie ftp://example.com/folie");
                SaveAndClose(Windows(kxf).Single(w => w.Text.EndsWith("doc2.vsd") && w.Text.Contains("DE")), "Zeichnung mailto:team@example.com");
                Translate.KwtRefresh();
                Assert.Empty(Windows(kxf));
            });
            // ftp and mailto addresses are stored as links too, one for each document.
            Assert.Equal("ftp://example.com/folie", Fixture.Entry(kxf, Fixture.Entry(kxf, "1", "2ADDSECTION"), "1VALUE"));
            Assert.Equal("mailto:team@example.com", Fixture.Entry(kxf, Fixture.Entry(kxf, "2", "2ADDSECTION"), "1VALUE"));
        }

        /// <summary>The stand-in windows of the package's documents, source before translation.</summary>
        private static Form[] Windows(string kxf)
        {
            string dir = Path.GetDirectoryName(kxf);
            // Forms are matched by a title starting with the package folder; ordering by the DE\
            // test puts false, the source, first.
            return Application.OpenForms.Cast<Form>().Where(f => f.Text.StartsWith(dir))
                .OrderBy(f => f.Text.Contains("DE\\")).ToArray();
        }

        private static TextBox Editable(Form window)
        {
            // Single fails the test if the window has no text box or more than one.
            return window.Controls.OfType<TextBox>().Single();
        }

        /// <summary>Types text into the window, presses its Save button and closes it.</summary>
        private static void SaveAndClose(Form window, string text)
        {
            Editable(window).Text = text;
            // The window's only button is its Save button.
            window.Controls.OfType<Button>().Single().PerformClick();
            window.Close();
        }
    }
}
