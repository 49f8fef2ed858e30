/*
 * Models one loio entry of a KXF file together with its phios, each tagged with a role such as
 * DST_CURR (the translation being worked on) or SRC_CURR. Most operations find the DST_CURR phio,
 * act on its file list and write changes back through the owning KxfFile. The constructor derives
 * editor capability flags from the edit process and the document format. Status transitions go
 * through the State object. When one reports a change, Update recomputes the flags, saves the phio
 * and loio state, then refreshes the view, in that order.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;


namespace Kwt
{
    class LoioEntry
    {
        /// <summary>
        /// The owning file. Every save in this class writes through it, so it must be set before
        /// SavePLState, SavePhioFiles, RemoveDstFile or MarkDstFileAsPrimary runs.
        /// </summary>
        private KxfFile kxfFile;

        private string technicalName = string.Empty;
        private string loio = string.Empty;
        private string editProcess = string.Empty;
        private string loioGuid = string.Empty;
        private string loioClass = string.Empty;
        private State status = new State();
        /// <summary>
        /// Kept as passed to the constructor, not copied. Most lookups stop at the first phio with
        /// the wanted role. MarkDstFileAsPrimary is the exception: it visits every DST_CURR phio.
        /// </summary>
        private List<PhioEntry> phios = new List<PhioEntry>();
        private int masterDoc;
        private int subDoc;
        private int slide;
        /// <summary>
        /// Derived capability flags, not passed in. They change only when UpdateModel runs, which
        /// happens in the constructor and in Update.
        /// </summary>
        private bool hasDocumentBridge;
        private bool hasHtmlEditor;
        private bool hasNotePad;
        private bool hasTitleProperty;
        private bool hasTitleToSet;
        private bool hasHyperlink;

        public LoioEntry(string pTechnicalName,
            string pEditProcess,
            string pLoioGuid,
            string pLoioClass,
            string pLoio,
            int pMasterDoc,
            int pSubDoc,
            int pSlide,
            State pStatus,
            List<PhioEntry> pPhios,
            KxfFile pKxfFile)
        {
            this.kxfFile = pKxfFile;
            this.loio = pLoio;
            this.phios = pPhios;
            this.status = pStatus;
            this.technicalName = pTechnicalName;
            this.editProcess = pEditProcess;
            this.masterDoc = pMasterDoc;
            this.subDoc = pSubDoc;
            this.slide = pSlide;
            this.loioGuid = pLoioGuid;
            this.loioClass = pLoioClass;
            // Must run after the fields above are set, because GetDocumentFormat reads the phios
            // and the branch tests read editProcess; run earlier, every branch would see empty
            // values and clear all flags.
            UpdateModel();
        }

        public KxfFile GetKxf()
        {
            return kxfFile;
        }

        public string GetEditProcess()
        {
            return editProcess;
        }

        /// <summary>
        /// Returns false when there is no DST_CURR phio. Otherwise it returns the result of
        /// PhioEntry.SetTitle, which writes the DESCRIPTION property to the file immediately.
        /// </summary>
        public bool SetTitle(string title)
        {
            bool ok = false;
            foreach(PhioEntry phio in phios)
            {
                if (phio.GetRole() == KwtConst.Role.DST_CURR)
                {
                    ok = phio.SetTitle(loio, title);
                    break;                    
                }
            }
            return ok;
        }
        /// <summary>
        /// Returns the translation (DST_CURR) title, or null when no such phio exists.
        /// </summary>
        public string GetTitle()
        {
            return GetTitle(KwtConst.Role.DST_CURR);
        }
        /// <summary>
        /// Null means no phio has the role. A found phio always yields a string, possibly empty,
        /// because PhioEntry.GetTitle never returns null.
        /// </summary>
        public string GetTitle(KwtConst.Role role)
        {
            string title = null;
            foreach (PhioEntry phio in phios)
            {
                if (phio.GetRole() == role)
                {
                    title = phio.GetTitle();
                    break;
                }
            }
            return title;
        }
        private string GetPhioDocumentFormat()
        {
            return GetPhioDocumentFormat(KwtConst.Role.DST_CURR);
        }
        private string GetPhioDocumentFormat(KwtConst.Role role)
        {
            string format = null;
            foreach (PhioEntry phio in phios)
            {
                if (phio.GetRole() == role)
                {
                    format = phio.GetDocumentFormat();
                    break;
                }
            }
            return format;
        }
        /// <summary>
        /// Tries the roles DST_CURR, SRC_CURR, SRC_PREV and DST_PREV in turn and keeps the first
        /// non-empty format. For example, a DST_CURR phio with format "" and a SRC_CURR phio with
        /// "DOC" give "DOC". The result is null or empty when no role supplies one.
        /// </summary>
        public string GetDocumentFormat()
        {
            string result = GetPhioDocumentFormat();
            if (string.IsNullOrEmpty(result))
            {
                result = GetPhioDocumentFormat(KwtConst.Role.SRC_CURR);
            }
            if (string.IsNullOrEmpty(result))
            {
                result = GetPhioDocumentFormat(KwtConst.Role.SRC_PREV);
            }
            if (string.IsNullOrEmpty(result))
            {
                result = GetPhioDocumentFormat(KwtConst.Role.DST_PREV);
            }
            return result;
        }
        /// <summary>
        /// Takes the same steps as SetTitle. The title goes straight to the DST_CURR phio's
        /// DESCRIPTION property, so no separate save is needed.
        /// </summary>
        public bool SaveTitle(string title)
        {
            bool ok = false;
            foreach(PhioEntry phio in phios)
            {
                if (phio.GetRole() == KwtConst.Role.DST_CURR)
                {
                    ok = phio.SetTitle(loio, title);
                    break;
                }
            }
            return ok;
        }

        /// <summary>
        /// Copies the DST_CURR state from the status object into that phio and writes it, then
        /// writes the whole loio state and refreshes the stored file size. The loio state and size
        /// are written even when no DST_CURR phio exists.
        /// </summary>
        public void SavePLState()
        {
            foreach(PhioEntry phio in phios)
            {
                if (phio.GetRole() == KwtConst.Role.DST_CURR)
                {
                    phio.SetState(status.GetDstCurrState());
                    this.kxfFile.SavePhioState(this.loio, phio.GetPhio(), phio.GetState());
                    break;
                }
            }
            this.kxfFile.SaveLoioState(this.loio, status.ExternalizeState());
            this.kxfFile.UpdateFileSize();
        }

        /// <summary>
        /// With bestPhio false, only a DST_CURR phio is returned. With true, a SRC_CURR phio stands
        /// in when DST_CURR is missing. Returns null when neither is found.
        /// </summary>
        public PhioEntry GetPhio(bool bestPhio)
        {
            PhioEntry best = null;
            foreach(PhioEntry phio in phios)
            {
                if (phio.GetRole() == KwtConst.Role.DST_CURR)
                {
                    best = phio;
                    break;
                }
            }
            if ((bestPhio) && (best == null))
            {
                foreach(PhioEntry phio in phios)
                {
                    if (phio.GetRole() == KwtConst.Role.SRC_CURR)
                    {
                        best = phio;
                        break;
                    }
                }
            }
            return best;
        }

        /// <summary>
        /// Returns null when there is no DST_CURR phio or when no component has exactly this name,
        /// since PhioEntry.GetFile does no path stripping.
        /// </summary>
        public PhioFile GetDstFile(string fileName)
        {
            PhioFile file = null;
            foreach (PhioEntry phio in phios)
            {
                if (phio.GetRole() == KwtConst.Role.DST_CURR)
                {
                    file = phio.GetFile(fileName);
                    break;
                }
            }
            return file;
        }

        /// <summary>
        /// Returns null when there is no DST_CURR phio.
        /// </summary>
        public string GetDstPath()
        {
            string path = null;
            foreach (PhioEntry phio in phios)
            {
                if (phio.GetRole() == KwtConst.Role.DST_CURR)
                {
                    path = phio.GetPath();
                    break;
                }
            }
            return path;
        }

        /// <summary>
        /// Adds the file in memory only, with an empty format and short name. Call SavePhioFiles
        /// afterwards to write it. Returns false when there is no DST_CURR phio.
        /// </summary>
        public bool AddDstFile(string newFileName)
        {
            bool ok = false;

            foreach(PhioEntry phio in phios)
            {
                if (phio.GetRole() == KwtConst.Role.DST_CURR)
                {
                    phio.Add(newFileName, string.Empty, string.Empty);
                    ok = true;
                    break;
                }
            }

            return ok;
        }

        /// <summary>
        /// Returns the first DST_CURR file marked PRIM. Unlike GetPrimFileName, it does not fall
        /// back to the first file and returns null instead.
        /// </summary>
        public PhioFile GetPrimaryFile()
        {
            foreach(PhioEntry phio in phios)
            {
                if (phio.GetRole() == KwtConst.Role.DST_CURR)
                {
                    foreach(PhioFile file in phio.GetComponents())
                    {
                        if (file.GetFileFormat() == "PRIM")
                        {
                            return file;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Marks the named DST_CURR file as PRIM, clears the mark on the others, then rebuilds the
        /// list with primary files first and saves it.
        /// </summary>
        public bool MarkDstFileAsPrimary(string fileName)
        {
            bool ok = false;
            bool done = false;
            // Collects files in their new order: primary files as they are met, then the rest.
            List<PhioFile> files = new List<PhioFile>();

            foreach(PhioEntry phio in phios)
            {
                if (phio.GetRole() == KwtConst.Role.DST_CURR)
                {
                    foreach(PhioFile file in phio.GetComponents())
                    {
                        // Compares against the name without its directory, so "C:\work\a.doc"
                        // matches a stored "a.doc".
                        if (file.GetFileName() == System.IO.Path.GetFileName(fileName))
                        {
                            file.SetFileFormat("PRIM");
                            files.Add(file);
                            done = true;
                        }
                        else if (file.GetFileFormat() == "PRIM")
                        {
                            // Clears any earlier primary mark so the named file takes over.
                            file.SetFileFormat(string.Empty);
                        }   
                    }
                    // The list is reordered and saved only when the name was found. Otherwise
                    // nothing is written for this phio and false is returned.
                    if (done)
                    {
                        foreach(PhioFile file in phio.GetComponents())
                        {
                            if (file.GetFileFormat() != "PRIM")
                            {
                                files.Add(file);
                            }
                        }
                        // Clears the list and refills it with new PhioFile objects copied from the
                        // collected ones. For example, [a PRIM, b, c] marked at c becomes [c PRIM,
                        // a, b].
                        phio.GetComponents().Clear();
                        foreach(PhioFile file in files)
                        {
                            phio.Add(file.GetFileName(), file.GetFileFormat(), file.GetShortName());
                        }
                        // With more than one DST_CURR phio, the result of the last save is
                        // returned.
                        ok = this.kxfFile.SavePhioFiles(this.loio, phio);
                    }
                }
            }
            return ok;
        }

        /// <summary>
        /// Matches on the name without its directory, like MarkDstFileAsPrimary.
        /// </summary>
        public bool IsDstFile(string fileName)
        {
            foreach(PhioEntry phio in phios)
            {
                if (phio.GetRole() == KwtConst.Role.DST_CURR)
                {
                    foreach(PhioFile file in phio.GetComponents())
                    {
                        if (file.GetFileName() == System.IO.Path.GetFileName(fileName))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public bool SavePhioFiles()
        {
            return SavePhioFiles(KwtConst.Role.DST_CURR);
        }

        /// <summary>
        /// Returns true when no phio has the role, since nothing needed writing. Otherwise it
        /// returns the KxfFile save result.
        /// </summary>
        public bool SavePhioFiles(KwtConst.Role role)
        {
            bool ok = true;
            foreach (PhioEntry phio in phios)
            {
                if (phio.GetRole() == role)
                {
                    ok = kxfFile.SavePhioFiles(this.loio, phio);
                    break;
                }
            }
            return ok;
        }

        /// <summary>
        /// Clears the DST_CURR list and saves it. The return value is true whenever such a phio
        /// exists, whatever the save returned.
        /// </summary>
        public bool RemoveAllDstFiles()
        {
            bool ok = false;
            foreach(PhioEntry phio in phios)
            {
                if (phio.GetRole() == KwtConst.Role.DST_CURR)
                {
                    phio.GetComponents().Clear();
                    ok = true;
                    this.SavePhioFiles();
                    break;
                }
            }

            return ok;
        }

        /// <summary>
        /// Removes the first DST_CURR file whose name matches the given path's file name, then
        /// saves the list. Returns true whenever a file was removed, whatever the save returned.
        /// </summary>
        public bool RemoveDstFile(string fileName)
        {
            foreach(PhioEntry phio in phios)
            {
                if (phio.GetRole() == KwtConst.Role.DST_CURR)
                {
                    foreach(PhioFile file in phio.GetComponents())
                    {
                        if (file.GetFileName() == System.IO.Path.GetFileName(fileName))
                        {
                            // The method returns right after Remove, so the foreach never advances
                            // over the changed list, which would throw.
                            phio.GetComponents().Remove(file);
                            this.SavePhioFiles();
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the bare primary file name of the DST_CURR phio, falling back to its first file
        /// and then to an empty string. Returns null only when there is no DST_CURR phio.
        /// </summary>
        public string GetTranslationFileNameShort()
        {
            string fileName = null;
            foreach (PhioEntry phio in phios)
            {
                if (phio.GetRole() == KwtConst.Role.DST_CURR)
                {
                    fileName = phio.GetPrimFileName();
                    break;
                }
            }
            return fileName;
        }

        /// <summary>
        /// ofile takes each phio's path in turn. With no DST_CURR phio, the result is therefore the
        /// last phio's bare path, and it is null only when the list is empty. With one, the result
        /// is its path joined to its primary or first file name.
        /// </summary>
        public string GetTranslationFileName()
        {
            string ofile = null;
            foreach(PhioEntry phio in phios)
            {
                ofile = phio.GetPath();
                if (phio.GetRole() == KwtConst.Role.DST_CURR)
                {
                    ofile = Utils.FileConcatenate(ofile, phio.GetPrimFileName());
                    break;
                }
            }
            return ofile;
        }

        /// <summary>
        /// Phios are checked in list order. A SRC_CURR or SRC_PREV phio returns its PRIM file, or
        /// else its first file, so the first source phio in the list decides the result. For
        /// example, a SRC_PREV phio listed before SRC_CURR wins. Returns an empty string when there
        /// is no source phio.
        /// </summary>
        public string GetSourceFileName()
        {
            string ofile;

            foreach(PhioEntry phio in phios)
            {
                ofile = phio.GetPath();
                if (phio.GetRole() == KwtConst.Role.SRC_CURR)
                {
                    foreach(PhioFile file in phio.GetComponents())
                    {
                        if (file.GetFileFormat() == "PRIM")
                        {
                            return Utils.FileConcatenate(ofile, file.GetFileName());
                        }
                    }
                }
                if (phio.GetRole() == KwtConst.Role.SRC_PREV)
                {
                    foreach(PhioFile file in phio.GetComponents())
                    {
                        if (file.GetFileFormat() == "PRIM")
                        {
                            return Utils.FileConcatenate(ofile, file.GetFileName());
                        }
                    }
                }
                if (phio.GetRole() == KwtConst.Role.SRC_CURR)
                {
                    return Utils.FileConcatenate(ofile, phio.GetComponents().ElementAt(0).GetFileName());
                }
                if (phio.GetRole() == KwtConst.Role.SRC_PREV)
                {
                    return Utils.FileConcatenate(ofile, phio.GetComponents().ElementAt(0).GetFileName());
                }
            }

            return string.Empty;
        }

        public string GetTechnicalName()
        {
            return this.technicalName;
        }

        public string GetLoio()
        {
            return this.loio;
        }

        public string GetLoioGuid()
        {
            return this.loioGuid;
        }

        public bool HasDocumentBridge()
        {
            return this.hasDocumentBridge;
        }

        public bool HasHtmlEditor()
        {
            return hasHtmlEditor;
        }

        public State GetStatus()
        {
            return this.status;
        }

        public bool HasNotePad()
        {
            return this.hasNotePad;
        }

        public bool HasTitleProperty()
        {
            return this.hasTitleProperty;
        }

        public bool HasTitleToSet()
        {
            return this.hasTitleToSet;
        }

        public bool HasHyperlink()
        {
            return this.hasHyperlink;
        }

        /// <summary>
        /// Checks run in order and the first match wins, so the pairs of edit process and format
        /// must stay ahead of the format-only checks. DOC_HTML with DOC clears hasTitleToSet, while
        /// any other process with DOC reaches the plain DOC case and sets it.
        /// </summary>
        private void UpdateModel()
        {
            string format = GetDocumentFormat();

            if (this.editProcess == "DOC_HTML" && format == "DOC")
            {
                this.hasDocumentBridge = true;
                this.hasHtmlEditor = false;
                this.hasNotePad = false;
                this.hasTitleProperty = true;
                this.hasTitleToSet = false;
                this.hasHyperlink = true;
                return;
            }
            if (this.editProcess == "PPT_HTML" && format == "PPT")
            {
                this.hasDocumentBridge = true;
                this.hasHtmlEditor = false;
                this.hasNotePad = false;
                this.hasTitleProperty = true;
                this.hasTitleToSet = false;
                this.hasHyperlink = true;
                return;
            }
            if (format == "DOC")
            {
                this.hasDocumentBridge = true;
                this.hasHtmlEditor = false;
                this.hasNotePad = false;
                this.hasTitleProperty = true;
                this.hasTitleToSet = true;
                this.hasHyperlink = true;
                return;
            }
            if (this.editProcess == "PPT_GRAPH" && format == "PPT")
            {
                this.hasDocumentBridge = true;
                this.hasHtmlEditor = false;
                this.hasNotePad = false;
                this.hasTitleProperty = false;
                this.hasTitleToSet = false;
                this.hasHyperlink = true;
                return;
            }
            if (format == "PPT")
            {
                this.hasDocumentBridge = true;
                this.hasHtmlEditor = false;
                this.hasNotePad = false;
                this.hasTitleProperty = true;
                this.hasTitleToSet = true;
                this.hasHyperlink = true;
                return;
            }
            if (this.editProcess == "VSD_HTML" && format == "VSD")
            {
                this.hasDocumentBridge = true;
                this.hasHtmlEditor = false;
                this.hasNotePad = false;
                this.hasTitleProperty = true; 
                this.hasTitleToSet = false;
                this.hasHyperlink = true;
                return;
            }
            if (this.editProcess == "HTML" && (format == "HTML" || format == "HTM"))
            {
                this.hasDocumentBridge = true;
                this.hasNotePad = false;
                this.hasHtmlEditor = true;
                this.hasTitleProperty = false;
                this.hasTitleToSet = false;
                this.hasHyperlink = true;
                return;
            }
            // Matches THTM with any format not caught above. For example, THTM with HTM gets the
            // notepad flag rather than the HTML-editor case below.
            if (this.editProcess == "THTM")
            {
                this.hasDocumentBridge = false;
                this.hasHtmlEditor = false;
                this.hasNotePad = true;
                this.hasTitleProperty = false;
                this.hasTitleToSet = true;
                this.hasHyperlink = true;
                return;
            }
            if (format == "HTM")
            {
                this.hasDocumentBridge = false;
                this.hasHtmlEditor = true;
                this.hasNotePad = false;
                this.hasTitleProperty = false;
                this.hasTitleToSet = false;
                this.hasHyperlink = true;
                return;
            }
            if (this.editProcess == "JS" && format == "JS")
            {
                this.hasDocumentBridge = false;
                this.hasHtmlEditor = false;
                this.hasNotePad = false;
                this.hasTitleProperty = false;
                this.hasTitleToSet = false;
                this.hasHyperlink = false;
                return;
            }
            if (this.editProcess == "CSS" && format == "CSS")
            {
                this.hasDocumentBridge = false;
                this.hasHtmlEditor = false;
                this.hasNotePad = false;
                this.hasTitleProperty = false;
                this.hasTitleToSet = false;
                this.hasHyperlink = false;
                return;
            }
            if (this.editProcess == "XML" && format == "XML")
            {
                this.hasDocumentBridge = false;
                this.hasHtmlEditor = false;
                this.hasNotePad = false;
                this.hasTitleProperty = true;
                this.hasTitleToSet = false;
                this.hasHyperlink = false;
                return;
            }
            // Any combination not matched above clears all six flags.
            this.hasDocumentBridge = false;
            this.hasHtmlEditor = false;
            this.hasNotePad = false;
            this.hasTitleProperty = false;
            this.hasTitleToSet = false;
            this.hasHyperlink = false;
        }
        /// <summary>
        /// The flags are recomputed before the state is saved and the view refreshed, so the view
        /// reads the up-to-date flags and the saved state.
        /// </summary>
        public void Update()
        {
            this.UpdateModel();
            this.SavePLState();
            Translate.UpdateView();
        }
        /// <summary>
        /// Each transition method asks State to change and runs Update only when State reports a
        /// change, so a refused transition writes nothing and leaves the view as it is.
        /// </summary>
        public bool SaveTransition()
        {
            bool changed = status.SaveTransition();
            if (changed)
            {
                this.Update();
            }
            return changed;
        }

        public bool CancelTransition()
        {
            bool changed = status.CancelTransition();
            if (changed)
            {
                this.Update();
            }
            return changed;
        }

        public bool CloseTransition()
        {
            bool changed = status.CloseTransition();
            if (changed)
            {
                this.Update();
            }
            return changed;
        }

        public bool ChangedTransition()
        {
            bool changed = status.ChangedTransition();
            if (changed)
            {
                this.Update();
            }
            return changed;
        }

        public bool UnchangedTransition()
        {
            bool changed = status.UnchangedTransition();
            if (changed)
            {
                this.Update();
            }
            return changed;
        }

        public bool ContentEditTransition()
        {
            bool changed = status.ContentEditTransition();
            if (changed)
            {
                this.Update();
            }
            return changed;
        }

        public bool CompleteTransition()
        {
            bool changed = status.CompleteTransition();
            if (changed)
            {
                this.Update();
            }
            return changed;
        }

        /// <summary>
        /// Precedence is read-only, then completed, open, changed and unchanged. For example, a
        /// read-only entry shows TRANSLATE even when it is also completed.
        /// </summary>
        public string GetStateIcon()
        {
            string icon;
            if (status.IsReadOnly())
            {
                icon = "TRANSLATE";
            }
            else if (status.IsCompleted())
            {
                icon = "COMPLETED";
            }
            else if (status.IsOpen())
            {
                icon = "OPENED";
            }
            else if (status.IsChanged())
            {
                icon = "INPROGRESS";
            }
            else if (status.IsUnchanged())
            {
                icon = "TOBETRANSLATED";
            }
            else
            {
                icon = "INVISIBLE";
            }
            return icon;
        }
    }
}
