// Stand-in for Microsoft PowerPoint, which cannot run here: the program starts it with
// CreateObject("PowerPoint.Application"); each presentation opens in a DocumentWindow.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace OfficeStandIn
{
    /// <summary>
    /// Untitled and WithWindow are ignored here, so every presentation gets a window, while
    /// PowerPoint opens it without one when WithWindow is msoFalse.
    /// </summary>
    [ProgId("PowerPoint.Application")]
    public class PowerPointApplication : PowerPoint.Application, PowerPoint.Presentations, PowerPoint.DocumentWindows
    {
        private readonly List<PowerPointPresentation> presentations = new List<PowerPointPresentation>();

        public event PowerPoint.EApplication_PresentationCloseEventHandler PresentationClose;

        public event PowerPoint.EApplication_PresentationBeforeSaveEventHandler PresentationBeforeSave;

        public string Name => "PowerPoint stand-in";

        /// <summary>
        /// Only kept: the presentation windows are always shown.
        /// </summary>
        public MsoTriState Visible { get; set; }

        public PowerPoint.Presentations Presentations => this;

        public PowerPoint.DocumentWindows Windows => this;

        public int Count => this.presentations.Count(p => !p.IsClosed);

        public PowerPoint.Presentation Open(string FileName, MsoTriState ReadOnly, MsoTriState Untitled, MsoTriState WithWindow)
        {
            PowerPointPresentation presentation = new PowerPointPresentation(FileName, ReadOnly != MsoTriState.msoFalse);
            presentation.BeforeSave = () => { bool cancel = false; this.PresentationBeforeSave?.Invoke(presentation, ref cancel); return cancel; };
            presentation.BeforeClose = () => { this.PresentationClose?.Invoke(presentation); return false; };
            this.presentations.Add(presentation);
            return presentation;
        }

        /// <summary>
        /// The style is ignored and every presentation is passed to DocumentWindow.Tile, unlike
        /// PowerPoint, which arranges by the given style.
        /// </summary>
        public void Arrange(PowerPoint.PpArrangeStyle arrangeStyle)
        {
            DocumentWindow.Tile(this.presentations);
        }

        public void Activate()
        {
            this.presentations.LastOrDefault()?.Activate();
        }

        public void Quit()
        {
            foreach (PowerPointPresentation presentation in this.presentations)
            {
                presentation.CloseDocument(false);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return this.presentations.GetEnumerator();
        }
    }

    internal class PowerPointPresentation : DocumentWindow, PowerPoint.Presentation
    {
        public PowerPointPresentation(string path, bool readOnly) : base(path, readOnly)
        {
        }

        public PowerPoint.Slides Slides => new Items(new[] { new Part(this.Links) });

        public MsoTriState Saved => this.TextSaved ? MsoTriState.msoTrue : MsoTriState.msoFalse;

        void PowerPoint.Presentation.Close()
        {
            this.CloseDocument(false);
        }
    }
}
