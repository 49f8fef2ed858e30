using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using System;
using System.Windows.Forms;


namespace Kwt
{

    /// <summary>
    /// Class that permits to work with Microsoft PowerPoint
    /// </summary>
    class PowerPointAdapter: EditorAdapter
    {
        #region FIELDS

        /// <summary>
        /// PowerPoint application
        /// </summary>
        private Microsoft.Office.Interop.PowerPoint.Application oPowerPoint;

        /// <summary>
        /// Collection of opened PowerPoint presentations  (source and destination)
        /// </summary>
        private Microsoft.Office.Interop.PowerPoint.Presentations oP_Pres;

        /// <summary>
        /// Source PowerPoint presentation
        /// </summary>
        private Microsoft.Office.Interop.PowerPoint.Presentation oP_Src;

        /// <summary>
        /// Destination PowerPoint presentation
        /// </summary>
        private Microsoft.Office.Interop.PowerPoint.Presentation oP_Dst;

        #endregion FIELDS


        #region EVENTS

        /// <summary>
        /// Record the event when a presentation is being closed
        /// </summary>
        /// <param name="pres">Presentation to be closed</param>
        private void onPowerPoint_PresentationClose(Presentation pres)
        {
            // The listener is only told about a real presentation, by its full path.
            if (pres != null)
            {
                this.listener.HandleCloseEvent(pres.FullName);
            }
        }

        /// <summary>
        /// Record the event when a presentation is being saved
        /// </summary>
        /// <param name="pres">Presentation to save</param>
        /// <param name="cancel">If set to true, the save event is CANCELED</param>
        private void onPowerPoint_PresentationBeforeSave(Presentation pres, ref bool cancel)
        {
            if (pres != null)
            {
                // The save is only reported; the cancel flag is left untouched, so PowerPoint
                // saves as usual.
                this.listener.HandleSaveEvent(pres.FullName);
            }
        }

        #endregion EVENTS


        #region METHODS

        public PowerPointAdapter(Listener pListener) : base(pListener)
        {
        }

        #region Public methods

        /// <summary>
        /// Starts PowerPoint and opens the source presentation (read-only) and the destination
        /// presentation side by side
        /// </summary>
        /// <param name="original">Source presentation</param>
        /// <param name="translation">Destination presentation</param>
        /// <returns>True if both presentations are opened, false otherwise</returns>
        public override bool Open(string original, string translation)
        {
            const string METH_OPEN = "Open";

            try
            {
                this.oPowerPoint = (Microsoft.Office.Interop.PowerPoint.Application)Microsoft.VisualBasic.Interaction.CreateObject("PowerPoint.Application");
                this.oPowerPoint.Visible = MsoTriState.msoTrue;

                // The handlers are attached before opening, so no save or close is missed.
                this.oPowerPoint.PresentationClose      += new EApplication_PresentationCloseEventHandler(this.onPowerPoint_PresentationClose);
                this.oPowerPoint.PresentationBeforeSave += new EApplication_PresentationBeforeSaveEventHandler(this.onPowerPoint_PresentationBeforeSave);

                this.oP_Pres = this.oPowerPoint.Presentations;
                this.oP_Src  = this.oP_Pres.Open(original, MsoTriState.msoTrue);
                this.oP_Dst  = this.oP_Pres.Open(translation);

                // Source and destination are shown side by side
                this.oPowerPoint.Windows.Arrange();
                this.oPowerPoint.Activate();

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
        /// Closes (if the editor is still running) the PowerPoint application properly
        /// </summary>
        /// <param name="dstShortName">Destination presentation short name</param>
        public override void Close(string dstShortName)
        {
            // Every PowerPoint call is guarded and only traced, so Close never throws to its
            // caller.
            try
            {
                bool isSaved;

                // The source presentation is always closed WITHOUT saving: Close never saves.
                if (!Close_event_src)
                {
                    try
                    {
                        this.oP_Src.Close();
                    }
                    catch (Exception e)
                    {
                        trace.TraceThrowable(METH_CLOSE, e);
                    }
                }

                // Destination presentation
                if (!this.Close_event_dst)
                {
                    // If the presentation has been saved, we close it
                    if (oP_Dst.Saved == MsoTriState.msoTrue)
                    {
                        try
                        {
                            this.oP_Dst.Close();
                        }
                        catch (Exception e)
                        {
                            trace.TraceThrowable(METH_CLOSE, e);
                        }
                    }

                    // Otherwise, the user is asked to save it (or not)
                    else
                    {
                        // Yes: the presentation is saved, in its own format, then closed
                        if (DialogFactory.OpenAskToSaveDialog(dstShortName) == DialogResult.Yes)
                        {
                            try
                            {
                                this.oP_Dst.Save();
                                this.oP_Dst.Close();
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
                                this.oP_Dst.Close();
                            }
                            catch (Exception e)
                            {
                                trace.TraceThrowable(METH_CLOSE, e);
                            }
                        }
                    }
                }

                // If the destination presentation is not opened anymore (user have closed it),
                // we quit the PowerPoint application too
                isSaved = true;
                // Reading Saved on a presentation PowerPoint has already closed throws; that case
                // counts as saved so the application still quits.
                if (this.oP_Dst != null)
                {
                    try
                    {
                        isSaved = (oP_Dst.Saved == MsoTriState.msoTrue);
                    }
                    catch (Exception e)
                    {
                        isSaved = true;

                        // exception must be logged (for debug) but not thrown (it works)
                        trace.TraceThrowable(METH_CLOSE, e);
                    }
                }

                // PowerPoint is quit only when the destination is saved or gone.
                if (isSaved)
                {
                    try
                    {
                        this.oPowerPoint.Quit();
                    }
                    catch (Exception e)
                    {
                        trace.TraceThrowable(METH_CLOSE, e);
                    }

                    // Cleared even when Quit threw, so IsEditorOpened reports false after any quit
                    // attempt.
                    this.oPowerPoint = null;
                    this.isOpened    = false;
                }
            }
            catch (Exception exc)
            {
                this.trace.TraceThrowable(METH_CLOSE, exc);
            }
        }


        public override System.Collections.Generic.List<Hyperlink> GetHyperlinks()
        {
            // Returns null when there is no destination presentation or reading fails, and an
            // empty list when the presentation has no hyperlinks.
            System.Collections.Generic.List<Hyperlink> hyperlinks = null;

            if (this.oP_Dst == null)
            {
                return hyperlinks;
            }

            try
            {
                hyperlinks = new System.Collections.Generic.List<Hyperlink>();

                // The links are collected slide by slide, in slide order.
                foreach (Slide slide in this.oP_Dst.Slides)
                {
                    foreach (Microsoft.Office.Interop.PowerPoint.Hyperlink hyperlink in slide.Hyperlinks)
                    {
                        hyperlinks.Add(new Hyperlink(hyperlink.Address));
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
            return (this.oPowerPoint != null);
        }


        /// <summary>
        /// Checks if the destination presentation: is saved ?
        /// </summary>
        /// <returns>Returns true if the destination presentation is saved, false otherwise and null in case of exception</returns>
        public override bool? IsSaved()
        {
            bool? result = true;

            if (this.isOpened && this.oP_Dst != null)
            {
                try
                {
                    result = (this.oP_Dst.Saved == MsoTriState.msoTrue);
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
