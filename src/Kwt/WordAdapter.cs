using Microsoft.Office.Interop.Word;
using System;
using System.Windows.Forms;


namespace Kwt
{

    /// <summary>
    /// Class that permits to work with Microsoft Word
    /// </summary>
    class WordAdapter: EditorAdapter
    {
        #region FIELDS

        /// <summary>
        /// Word application
        /// </summary>
        private Microsoft.Office.Interop.Word.Application oWord;

        /// <summary>
        /// Collection of opened Word documents  (source and destination)
        /// </summary>
        private Microsoft.Office.Interop.Word.Documents oW_Docs;

        /// <summary>
        /// Source Word document
        /// </summary>
        private Microsoft.Office.Interop.Word._Document oW_Src;

        /// <summary>
        /// Destination Word document
        /// </summary>
        private Microsoft.Office.Interop.Word._Document oW_Dst;

        #endregion FIELDS


        #region EVENTS

        /// <summary>
        /// Record the event when an document is being closed
        /// </summary>
        /// <param name="doc">Document to be closed</param>
        /// <param name="cancel">If set to true, the close event is CANCELED</param>
        private void onWord_DocumentBeforeClose(Document doc, ref bool cancel)
        {
            // Word may pass a null document; the listener is only told about a real document, by
            // its full path.
            if (doc != null)
            {
                // The cancel flag is left alone, so the close always goes ahead.
                this.listener.HandleCloseEvent(doc.FullName);
            }
        }

        /// <summary>
        /// Record the event when an document is being saved
        /// </summary>
        /// <param name="doc">Document to save</param>
        /// <param name="saveAsUI">Flag indicated the document is saved as (not used)</param>
        /// <param name="Cancel">If set to true, the save event is CANCELED</param>
        private void onWord_DocumentBeforeSave(Document doc, ref bool saveAsUI, ref bool Cancel)
        {
            if (doc != null)
            {
                // The save is only reported; the saveAsUI and Cancel flags are left untouched, so
                // Word saves as usual.
                this.listener.HandleSaveEvent(doc.FullName);
            }
        }

        #endregion EVENTS


        #region METHODS

        public WordAdapter(Listener pListener) : base(pListener)
        {
        }

        #region Public methods

        /// <summary>
        /// Starts Word and opens the source document (read-only) and the destination document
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
                object fileName_object;
                object readOnly_object;
                object missing_object = Type.Missing;

                this.oWord = (Microsoft.Office.Interop.Word.Application)Microsoft.VisualBasic.Interaction.CreateObject("Word.Application");
                this.oWord.Visible = true;

                // The handlers are attached before opening, so no save or close is missed.
                this.oWord.DocumentBeforeClose += new ApplicationEvents4_DocumentBeforeCloseEventHandler(this.onWord_DocumentBeforeClose);
                this.oWord.DocumentBeforeSave  += new ApplicationEvents4_DocumentBeforeSaveEventHandler(this.onWord_DocumentBeforeSave);

                this.oW_Docs = this.oWord.Documents;

                fileName_object = original;
                readOnly_object = true;
                this.oW_Src = this.oW_Docs.Open(ref fileName_object, ref missing_object, ref readOnly_object);

                fileName_object = translation;
                readOnly_object = false;
                this.oW_Dst = this.oW_Docs.Open(ref fileName_object, ref missing_object, ref readOnly_object);

                // Source and destination are shown side by side
                this.oWord.Windows.Arrange(ref missing_object);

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
        /// Closes (if the editor is still running) the Word application properly
        /// </summary>
        /// <param name="dstShortName">Destination document short name</param>
        public override void Close(string dstShortName)
        {
            // Every Word call is guarded and only traced, so Close never throws to its caller.
            try
            {
                bool isSaved;
                object originalFormat_object;
                object saveChanges_object;
                object routeDocument_object;

                // The source document must always be closed WITHOUT saving
                if (!Close_event_src)
                {
                    try
                    {
                        // Closing without saving keeps the source file unchanged and stops Word
                        // from showing its own save prompt.
                        saveChanges_object = WdSaveOptions.wdDoNotSaveChanges;
                        originalFormat_object     = Type.Missing;
                        routeDocument_object  = Type.Missing;

                        this.oW_Src.Close(ref saveChanges_object, ref originalFormat_object, ref routeDocument_object);
                    }
                    catch (Exception e)
                    {
                        trace.TraceThrowable(METH_CLOSE, e);
                    }
                }

                // Destination document
                if (!this.Close_event_dst)
                {
                    // If the document has been saved, we close it without saving
                    if (oW_Dst.Saved)
                    {
                        try
                        {
                            saveChanges_object = WdSaveOptions.wdDoNotSaveChanges;
                            originalFormat_object     = Type.Missing;
                            routeDocument_object  = Type.Missing;

                            this.oW_Dst.Close(ref saveChanges_object, ref originalFormat_object, ref routeDocument_object);
                        }
                        catch (Exception e)
                        {
                            trace.TraceThrowable(METH_CLOSE, e);
                        }
                    }

                    // Otherwise, the user is asked to save it (or not)
                    else
                    {
                        // Yes: the document is saved
                        if (DialogFactory.OpenAskToSaveDialog(dstShortName) == DialogResult.Yes)
                        {
                            try
                            {
                                saveChanges_object = WdSaveOptions.wdSaveChanges;
                                // Keeps the destination in its original file format when Word
                                // saves it during close.
                                originalFormat_object     = WdOriginalFormat.wdOriginalDocumentFormat;
                                routeDocument_object  = Type.Missing;

                                this.oW_Dst.Close(ref saveChanges_object, ref originalFormat_object, ref routeDocument_object);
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
                                saveChanges_object = WdSaveOptions.wdDoNotSaveChanges;
                                originalFormat_object     = WdOriginalFormat.wdOriginalDocumentFormat;
                                routeDocument_object  = Type.Missing;

                                this.oW_Dst.Close(ref saveChanges_object, ref originalFormat_object, ref routeDocument_object);
                            }
                            catch (Exception e)
                            {
                                trace.TraceThrowable(METH_CLOSE, e);
                            }
                        }
                    }
                }

                // If Word destination document is not opened anymore (user have closed the document),
                // we quit the Word application too
                isSaved = true;
                // Reading Saved on a document Word has already closed throws; that case counts as
                // saved so the application still quits.
                if (this.oW_Dst != null)
                {
                    try
                    {
                        isSaved = oW_Dst.Saved;
                    }
                    catch (Exception e)
                    {
                        isSaved = true;

                        // exception must be logged (for debug) but not thrown (it works)
                        trace.TraceThrowable(METH_CLOSE, e);
                    }
                }

                // Word is quit only when the destination is saved or gone; an unsaved destination
                // left open keeps Word running and isOpened true.
                if (isSaved)
                {
                    try
                    {
                        saveChanges_object = WdSaveOptions.wdDoNotSaveChanges;
                        originalFormat_object     = Type.Missing;
                        routeDocument_object  = Type.Missing;

                        ((Microsoft.Office.Interop.Word._Application)this.oWord).Quit(ref saveChanges_object, ref originalFormat_object, ref routeDocument_object);
                    }
                    catch (Exception e)
                    {
                        trace.TraceThrowable(METH_CLOSE, e);
                    }

                    // Cleared even when Quit threw, so IsEditorOpened reports false after any quit
                    // attempt.
                    this.oWord   = null;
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
            // list when the document has no hyperlinks.
            System.Collections.Generic.List<Hyperlink> hyperlinks = null;

            if (this.oW_Dst == null)
            {
                return hyperlinks;
            }

            try
            {
                hyperlinks = new System.Collections.Generic.List<Hyperlink>();

                foreach (Microsoft.Office.Interop.Word.Hyperlink hyperlink in this.oW_Dst.Hyperlinks)
                {
                    // Only each link's Address is kept; other hyperlink details are not copied.
                    hyperlinks.Add(new Hyperlink(hyperlink.Address));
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
            // True while a Word application reference is held; Close sets it to null only after
            // trying to quit Word.
            return (this.oWord != null);
        }


        /// <summary>
        /// Checks if the destination document: is saved ?
        /// </summary>
        /// <returns>Returns true if the destination document is saved, false otherwise and null in case of exception</returns>
        public override bool? IsSaved()
        {
            // Without an open editor or destination document, this reports saved, so nothing
            // unsaved is reported.
            bool? result = true;

            if (this.isOpened && this.oW_Dst != null)
            {
                try
                {
                    result = this.oW_Dst.Saved;
                }
                catch (Exception e)
                {
                    // Null tells the caller the state could not be read, which is not the same as
                    // unsaved.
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
