using Microsoft.Office.Interop.Visio;
using System;
using System.Windows.Forms;


namespace Kwt
{

    /// <summary>
    /// Class that permits to work with Microsoft Visio
    /// </summary>
    class VisioAdapter: EditorAdapter
    {
        #region FIELDS

        /// <summary>
        /// Visio application
        /// </summary>
        private Microsoft.Office.Interop.Visio.Application oVisio;

        /// <summary>
        /// Collection of opened Visio documents  (source and destination)
        /// </summary>
        private Microsoft.Office.Interop.Visio.Documents oV_Docs;

        /// <summary>
        /// Source Visio document
        /// </summary>
        private Microsoft.Office.Interop.Visio.Document oV_Src;

        /// <summary>
        /// Destination Visio document
        /// </summary>
        private Microsoft.Office.Interop.Visio.Document oV_Dst;

        /// <summary>
        /// File format of the destination document when it was opened
        /// </summary>
        private VisDocVersions oV_DstVersion;

        #endregion FIELDS


        #region EVENTS

        /// <summary>
        /// Record the event when a document is being closed
        /// </summary>
        /// <param name="doc">Document to be closed</param>
        private void onVisio_BeforeDocumentClose(Document doc)
        {
            // The listener is only told about a real document, by its full path.
            if (doc != null)
            {
                this.listener.HandleCloseEvent(doc.FullName);
            }
        }

        /// <summary>
        /// Record the event when a document is being saved
        /// </summary>
        /// <param name="doc">Document to save</param>
        private void onVisio_BeforeDocumentSave(Document doc)
        {
            if (doc != null)
            {
                this.listener.HandleSaveEvent(doc.FullName);
            }
        }

        #endregion EVENTS


        #region METHODS

        public VisioAdapter(Listener pListener) : base(pListener)
        {
        }

        #region Public methods

        /// <summary>
        /// Starts Visio and opens the source document (read-only) and the destination document
        /// side by side
        /// </summary>
        /// <param name="original">Source document</param>
        /// <param name="translation">Destination document</param>
        /// <returns>True if both documents are opened, false otherwise</returns>
        public override bool Open(string original, string translation)
        {
            const string METH_OPEN = "Open";

            try
            {
                this.oVisio = (Microsoft.Office.Interop.Visio.Application)Microsoft.VisualBasic.Interaction.CreateObject("Visio.Application");
                this.oVisio.Visible = true;

                this.oV_Docs = this.oVisio.Documents;

                // Visio raises the save and close events per document, so the handlers are
                // attached to each document once it is open.
                this.oV_Src = this.oV_Docs.OpenEx(original, (short)VisOpenSaveArgs.visOpenRO);
                this.oV_Src.BeforeDocumentClose += new EDocument_BeforeDocumentCloseEventHandler(this.onVisio_BeforeDocumentClose);

                this.oV_Dst = this.oV_Docs.OpenEx(translation, 0);
                this.oV_Dst.BeforeDocumentClose += new EDocument_BeforeDocumentCloseEventHandler(this.onVisio_BeforeDocumentClose);
                this.oV_Dst.BeforeDocumentSave  += new EDocument_BeforeDocumentSaveEventHandler(this.onVisio_BeforeDocumentSave);
                this.oV_DstVersion = this.oV_Dst.Version;

                // Source and destination are shown side by side
                this.oVisio.Windows.Arrange();

                this.isOpened       = true;
                this.IsStill_opened = true;
            }
            catch (Exception e)
            {
                this.isOpened = false;
                this.trace.TraceThrowable(METH_OPEN, e);
            }

            return this.isOpened;
        }

        /// <summary>
        /// Closes (if the editor is still running) the Visio application properly
        /// </summary>
        /// <param name="dstShortName">Destination document short name</param>
        public override void Close(string dstShortName)
        {
            // Every Visio call is guarded and only traced, so Close never throws to its caller.
            try
            {
                bool isSaved;

                // The source document is always closed WITHOUT saving: Close never saves.
                if (!Close_event_src)
                {
                    try
                    {
                        this.oV_Src.Close();
                    }
                    catch (Exception e)
                    {
                        trace.TraceThrowable(METH_CLOSE, e);
                    }
                }

                // Destination document
                if (!this.Close_event_dst)
                {
                    // If the document has been saved, we close it
                    if (oV_Dst.Saved != 0)
                    {
                        try
                        {
                            this.oV_Dst.Close();
                        }
                        catch (Exception e)
                        {
                            trace.TraceThrowable(METH_CLOSE, e);
                        }
                    }

                    // Otherwise, the user is asked to save it (or not)
                    else
                    {
                        // Yes: the document is saved, then closed
                        if (DialogFactory.OpenAskToSaveDialog(dstShortName) == DialogResult.Yes)
                        {
                            try
                            {
                                // Keeps the destination in the file format it was opened in.
                                this.oV_Dst.Version = this.oV_DstVersion;
                                this.oV_Dst.Save();
                                this.oV_Dst.Close();
                            }
                            catch (Exception e)
                            {
                                trace.TraceThrowable(METH_CLOSE, e);
                            }
                        }

                        // No, we close it
                        else
                        {
                            try
                            {
                                this.oV_Dst.Close();
                            }
                            catch (Exception e)
                            {
                                trace.TraceThrowable(METH_CLOSE, e);
                            }
                        }
                    }
                }

                // If the destination document is not opened anymore (user have closed it), we
                // quit the Visio application too
                isSaved = true;
                // Reading Saved on a document Visio has already closed throws; that case counts as
                // saved so the application still quits.
                if (this.oV_Dst != null)
                {
                    try
                    {
                        isSaved = (oV_Dst.Saved != 0);
                    }
                    catch (Exception e)
                    {
                        isSaved = true;

                        // exception must be logged (for debug) but not thrown (it works)
                        trace.TraceThrowable(METH_CLOSE, e);
                    }
                }

                // Visio is quit only when the destination is saved or gone.
                if (isSaved)
                {
                    try
                    {
                        this.oVisio.Quit();
                    }
                    catch (Exception e)
                    {
                        trace.TraceThrowable(METH_CLOSE, e);
                    }

                    // Cleared even when Quit threw, so IsEditorOpened reports false after any quit
                    // attempt.
                    this.oVisio   = null;
                    this.isOpened = false;
                }
            }
            catch (Exception exc)
            {
                this.trace.TraceThrowable(METH_CLOSE, exc);
            }
        }


        public override System.Collections.Generic.List<Hyperlink> GetHyperlinks()
        {
            // Returns null when there is no destination document or reading fails, and an empty
            // list when the drawing has no hyperlinks.
            System.Collections.Generic.List<Hyperlink> hyperlinks = null;

            if (this.oV_Dst == null)
            {
                return hyperlinks;
            }

            try
            {
                hyperlinks = new System.Collections.Generic.List<Hyperlink>();

                // Visio keeps hyperlinks on shapes: every shape of every page is read.
                foreach (Page page in this.oV_Dst.Pages)
                {
                    foreach (Shape shape in page.Shapes)
                    {
                        foreach (Microsoft.Office.Interop.Visio.Hyperlink hyperlink in shape.Hyperlinks)
                        {
                            hyperlinks.Add(new Hyperlink(hyperlink.Address));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // A partly filled list is dropped so the caller never gets an incomplete set of
                // links.
                hyperlinks = null;

                // exception must be logged (for debug) but not thrown (it works)
                this.trace.TraceThrowable(METH_GET_HYPERLINKS, e);
            }

            return hyperlinks;
        }



        /// <summary>
        /// Checks if the editor is opened
        /// </summary>
        /// <returns>True if the editor is opened, false otherwise</returns>
        public override bool IsEditorOpened()
        {
            return (this.oVisio != null);
        }


        /// <summary>
        /// Checks if the destination document: is saved ?
        /// </summary>
        /// <returns>Returns true if the destination document is saved, false otherwise and null in case of exception</returns>
        public override bool? IsSaved()
        {
            bool? result = true;

            if (this.isOpened && this.oV_Dst != null)
            {
                try
                {
                    result = (this.oV_Dst.Saved != 0);
                }
                catch (Exception e)
                {
                    result = null;
                    this.trace.Log(METH_IS_SAVED, e.Message);
                }
            }

            return result;
        }


        #endregion Public methods


        #endregion METHODS
    }
}
