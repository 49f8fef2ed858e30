// Stand-in for Microsoft Word, which cannot run here: the program starts it with
// CreateObject("Word.Application"); each document opens in a DocumentWindow.
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Word = Microsoft.Office.Interop.Word;

namespace OfficeStandIn
{
    [ProgId("Word.Application")]
    public class WordApplication : Word.Application, Word.Documents, Word.Windows
    {
        private readonly List<WordDocument> documents = new List<WordDocument>();

        public event Word.ApplicationEvents4_DocumentBeforeCloseEventHandler DocumentBeforeClose;

        public event Word.ApplicationEvents4_DocumentBeforeSaveEventHandler DocumentBeforeSave;

        /// <summary>
        /// Only kept: the document windows are always shown.
        /// </summary>
        public bool Visible { get; set; }

        public Word.Documents Documents => this;

        public Word.Windows Windows => this;

        public Word.Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles, ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument, ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible, ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            // Only a boxed true makes the document read-only; Visible is ignored here, while Word
            // opens a document hidden when Visible is false.
            WordDocument document = new WordDocument((string)FileName, true.Equals(ReadOnly));
            document.BeforeSave = () => { bool saveAsUI = false, cancel = false; this.DocumentBeforeSave?.Invoke(document, ref saveAsUI, ref cancel); return cancel; };
            document.BeforeClose = () => { bool cancel = false; this.DocumentBeforeClose?.Invoke(document, ref cancel); return cancel; };
            this.documents.Add(document);
            return document;
        }

        public void Arrange(ref object ArrangeStyle)
        {
            DocumentWindow.Tile(this.documents);
        }

        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            foreach (WordDocument document in this.documents)
            {
                document.Close(ref SaveChanges, ref OriginalFormat, ref RouteDocument);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return this.documents.GetEnumerator();
        }
    }

    internal class WordDocument : DocumentWindow, Word.Document
    {
        public WordDocument(string path, bool readOnly) : base(path, readOnly)
        {
        }

        public bool Saved => this.TextSaved;

        public Word.Hyperlinks Hyperlinks => new Items(this.Links());

        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            // Only wdSaveChanges saves; an omitted argument closes without saving here, while Word
            // then prompts for a changed document.
            this.CloseDocument(Word.WdSaveOptions.wdSaveChanges.Equals(SaveChanges));
        }
    }
}
