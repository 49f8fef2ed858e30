// Stand-in for Microsoft Visio, which cannot run here: the program starts it with
// CreateObject("Visio.Application"); each drawing opens in a DocumentWindow.
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Visio = Microsoft.Office.Interop.Visio;

namespace OfficeStandIn
{
    [ProgId("Visio.Application")]
    public class VisioApplication : Visio.Application, Visio.Documents, Visio.Windows
    {
        private readonly List<VisioDocument> documents = new List<VisioDocument>();

        /// <summary>
        /// Only kept: the document windows are always shown.
        /// </summary>
        public bool Visible { get; set; }

        public Visio.Documents Documents => this;

        public Visio.Windows Windows => this;

        public Visio.Document OpenEx(string FileName, short Flags)
        {
            VisioDocument document = new VisioDocument(FileName, (Flags & (short)Visio.VisOpenSaveArgs.visOpenRO) != 0);
            this.documents.Add(document);
            return document;
        }

        public void Arrange(object ArrangeFlags)
        {
            DocumentWindow.Tile(this.documents);
        }

        public void Quit()
        {
            foreach (VisioDocument document in this.documents)
            {
                document.CloseDocument(false);
            }
        }
    }

    internal class VisioDocument : DocumentWindow, Visio.Document
    {
        public event Visio.EDocument_BeforeDocumentCloseEventHandler BeforeDocumentClose;

        public event Visio.EDocument_BeforeDocumentSaveEventHandler BeforeDocumentSave;

        public VisioDocument(string path, bool readOnly) : base(path, readOnly)
        {
            this.BeforeSave = () => { this.BeforeDocumentSave?.Invoke(this); return false; };
            this.BeforeClose = () => { this.BeforeDocumentClose?.Invoke(this); return false; };
        }

        /// <summary>
        /// Visio's true is -1.
        /// </summary>
        public short Saved => (short)(this.TextSaved ? -1 : 0);

        /// <summary>
        /// Only kept: a text file has no Visio format, so it starts as never saved in one.
        /// </summary>
        public Visio.VisDocVersions Version { get; set; }

        public Visio.Pages Pages => new Items(new[] { new Part(this.Links) });

        void Visio.Document.Close()
        {
            this.CloseDocument(false);
        }
    }
}
