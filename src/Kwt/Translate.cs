/*
 * Keeps the state of one open package session in static fields and carries out the user's actions
 * on it. The fields are the loaded KxfFile, the LoioEntry dictionary keyed by document key, the
 * editor slots, a four-slot recent-file list and options read from the registry. Most public Kwt
 * methods take a selected tree item and turn it into a document key. They refuse read-only or open
 * entries, drive a status transition on the LoioEntry, copy files into the package folder and call
 * UpdateFileSize. KwtTranslate, KwtAssignTranslatedFile and KwtTranslateTitle wrap their work in
 * KwtBeginTransaction and KwtEndTransaction, which stop and restart a System.Timers timer whose
 * Elapsed handler calls KwtRefresh. Registry settings load in the static constructor and are
 * written back by IntQuit, which also clears the session.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Kwt;

namespace Kwt
{
    /// <summary>
    /// All state is static, so the process holds at most one open package and one set of editor
    /// slots at a time.
    /// </summary>
    static class Translate
    {
        #region Static Members

        /// <summary>
        /// Named trace source for debug lines, error lines and caught exceptions; it is assigned
        /// before the registry read in the static constructor, which can already log through it.
        /// </summary>
        readonly static KwtTrace trace;
        /// <summary>
        /// The loaded package, or null before KwtOpen succeeds, after LoadData fails and after
        /// IntQuit. The item operations call it without a null check, so they assume a package is
        /// loaded.
        /// </summary>
        static KxfFile kxfFile;
        /// <summary>
        /// Maps the key from GetKeyFromSelection (the item's GetLoio value) to its entry; it is
        /// filled only through SetDocuments and cleared by IntQuit.
        /// </summary>
        static Dictionary<string, LoioEntry> documents;
        /// <summary>
        /// Replaced by a new EditorSlots on every successful load in KwtOpen and cleared by
        /// IntQuit; the item operations call CheckSlots on it before reading any status.
        /// </summary>
        static EditorSlots editorSlots;
        static string userID;
        /// <summary>
        /// Re-entry guard for KwtQuit; IntQuit clears it again, and KwtQuit clears it itself when
        /// it decides not to leave.
        /// </summary>
        static bool quitRunning;
        /// <summary>
        /// Persisted as "1" or "0" under the registry value Trace and mapped to TraceLevel.Verbose
        /// or TraceLevel.Error on KwtTrace.
        /// </summary>
        public static bool traceMode;
        /// <summary>
        /// Created lazily by KwtEndTransaction. System.Timers.Timer raises Elapsed on a thread-pool
        /// thread when no synchronizing object is set, so KwtRefresh runs off the UI thread on each
        /// tick.
        /// </summary>
        public static System.Timers.Timer refreshTimer;
        /// <summary>
        /// Timer period in milliseconds, loaded from the TimerInterval registry value, changed by
        /// KwtSetOptions and applied to the timer at each KwtEndTransaction.
        /// </summary>
        static int refreshTimerInterval;
        /// <summary>
        /// Short language code that GetCultureInfoName maps to a culture name for the UI thread.
        /// </summary>
        static string interfaceLanguage = "en";
        /// <summary>
        /// Holds the stored registry counter plus one; KwtSetRegistrySettings writes it back, so
        /// the counter grows by one per run (stored 5, this run 6).
        /// </summary>
        static int sessionNumber;
        /// <summary>
        /// LastFile1 to LastFile4 mirror the registry values of the same names; an empty slot is
        /// stored there as "-" and read back as an empty string.
        /// </summary>
        static string lastFile1;
        static string lastFile2;
        static string lastFile3;
        static string lastFile4;
        static string traceFile;
        /// <summary>
        /// Set by Quit when the user confirms quitting with unsaved editors, just before the
        /// editors are closed.
        /// </summary>
        public static bool forceQuit;

        public delegate bool UpdateViewDelegate();

        #endregion

        /// <summary>
        /// Runs once before any member is used. trace is assigned first because
        /// KwtGetRegistrySettings may log, and the defaults below are then partly overwritten from
        /// the registry.
        /// </summary>
        static Translate()
        {
            trace = KwtTrace.GetInstance("Translate");
            kxfFile = null;
            // Replaced by the UserID registry value once KwtGetRegistrySettings runs at the end of
            // this constructor.
            userID = "Example Vendor";
            documents = null;
            editorSlots = null;
            refreshTimerInterval = KwtConst.DEFAULT_REFRESH_TIMER_INTERVAL_INT;
            forceQuit = false;
            // Also fills recentFileList, because KwtAddRecentFile reaches InRecentFilesList, which
            // creates the list when it is still null.
            KwtGetRegistrySettings();
        }

        #region Methods

        /// <summary>
        /// Called by KwtOpen with a fresh EditorSlots on each successful load; the previous
        /// instance is dropped.
        /// </summary>
        public static void SetEditorSlots(EditorSlots pEditorSlots)
        {
            editorSlots = pEditorSlots;
        }
        public static Dictionary<string, LoioEntry> GetDocuments()
        {
            return documents;
        }
        public static void SetDocuments(Dictionary<string, LoioEntry> pDocuments)
        {
            documents = pDocuments;
        }

        /// <summary>
        /// Writes a copy next to the package with the extension BAK, overwriting an older one. With
        /// "C:\p\pack.kxf", FileChangeExtension gives "C:\p\pack.BAK". A failed copy only shows the
        /// TR_1 error; opening goes on.
        /// </summary>
        static void Backup(string path)
        {
            if (!FileCopy(path, FileChangeExtension(path, "BAK")))
            {
                MessageHandler.Message(NLS.Get("TR_1"), MessageType.ERROR, true);
            }
        }

        /// <summary>
        /// Puts the item's description on the clipboard. Null items, non-string descriptions and
        /// empty text are skipped, since Clipboard.SetText throws on an empty or null string.
        /// </summary>
        public static void KwtEditCopy(KxfItem kxfItem)
        {
            if (kxfItem != null && kxfItem.GetDescription() is string description)
            {
                if (!String.IsNullOrEmpty(description))
                {
                    Clipboard.SetText(description);
                }
            }
        }

        /// <summary>
        /// Opens the selected document in an editor slot and returns true only when a slot opened.
        /// A null item returns before the timer is stopped; every other path reaches
        /// KwtEndTransaction, which restarts it.
        /// </summary>
        public static bool KwtTranslate(KxfItem kxfItem)
        {
            bool opened = false;

            if (kxfItem == null)
            {
                return opened;
            }
            KwtBeginTransaction();

            string objKey = kxfItem.GetLoio();
            if (!string.IsNullOrEmpty(objKey))
            {
                // The key is expected to be in documents; a missing key leaves loioEntry null for
                // the status read below.
                documents.TryGetValue(objKey, out var loioEntry);
                // CheckSlots runs before the status is read, the same order the other item
                // operations use.
                editorSlots!.CheckSlots();

                if (loioEntry.GetStatus().IsReadOnly())
                {
                    DialogFactory.OpenInfoDialog(NLS.Get("TR_3"));
                }
                else if (loioEntry.GetStatus().IsOpen())
                {
                    DialogFactory.OpenInfoDialog(NLS.Get("TR_4"));
                }
                else
                {
                    // The status moves first; if no slot can be opened, CancelTransition takes the
                    // entry back so it is not left marked as being edited.
                    if (loioEntry.ContentEditTransition())
                    {
                        if (!editorSlots.OpenSlot(loioEntry))
                        {
                            loioEntry.CancelTransition();
                        }
                        else
                        {
                            MessageHandler.Message(NLS.Get("TR_5") + objKey, MessageType.INFO);
                            trace.Debug(@"kwtTranslate", "TRANSLATE: " + objKey);
                            kxfFile.UpdateFileSize();
                            opened = true;
                        }
                    }
                    else
                    {
                        DialogFactory.OpenInfoDialog(NLS.Get("TR_11"));
                    }
                }
            }
            KwtEndTransaction();
            return opened;

        }

        /// <summary>
        /// Shows an open dialog for the package file. The dialog result is not checked; a cancelled
        /// dialog leaves FileName empty, which KwtOpen treats as "nothing chosen".
        /// </summary>
        static string GetKxfFile()
        {
            string? fileName = null;

            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Title = NLS.Get("TR_80");
                ofd.Filter = NLS.Get("TR_81");
                ofd.ShowDialog();
                fileName = ofd.FileName;
                if (fileName == null)
                {
                    fileName = string.Empty;
                }
            }
            return fileName;
        }

        /// <summary>
        /// Loads a package from fileName, or asks for one when fileName is null or empty. Every
        /// path that gets past the file checks ends in ModelProvider.Load, including the paths
        /// where kxfFile ends up null.
        /// </summary>
        public static void KwtOpen(String? fileName)
        {
            const string routine = "KwtOpen";
            // Makes sure the first-log flag is set before any message of this open is written.
            if (!MessageHandler.IsFirstLog())
            {
                MessageHandler.SetFirstLog(true);
            }

            string? kxfPath = null;
            if (string.IsNullOrEmpty(fileName))
            {
                kxfPath = GetKxfFile();
                // A cancelled file dialog returns without touching the current package or the
                // tree.
                if (string.IsNullOrEmpty(kxfPath))
                {
                    return;
                }
            }
            else
            {
                kxfPath = fileName;
            }
            // A path that does not exist shows TR_69 and returns before ModelProvider.Load, so the
            // tree keeps its current content.
            if (File.Exists(kxfPath))
            {
                try
                {
                    // A KxfFile constructor that throws clears the message path, is traced, shows
                    // TR_82 and ends the open before any backup is made.
                    kxfFile = new KxfFile(kxfPath);
                    MessageHandler.SetPath(kxfFile.GetKxfPath());
                }
                catch (Exception ex)
                {
                    MessageHandler.SetPath(null);
                    trace.TraceThrowable(routine, ex);
                    DialogFactory.OpenInfoDialog(NLS.Get("TR_82"));
                    return;
                }
                // On a package not yet touched, Backup runs before Touch, so the BAK copy is taken
                // first. A failed Touch only shows an error chosen by package kind, and loading
                // continues.
                if (!kxfFile.IsTouched())
                {
                    Backup(kxfPath);
                    if (!kxfFile.Touch())
                    {
                        if (kxfFile.IsLocalizationPackage())
                        {
                            MessageHandler.Message(NLS.Get("TR_104"), MessageType.ERROR, true);
                        }
                        else
                        {
                            MessageHandler.Message(NLS.Get("TR_83"), MessageType.ERROR, true);
                        }
                    }
                }
                // If loading fails, kxfFile is cleared, and ModelProvider.Load below empties the
                // tree.
                if (!kxfFile.LoadData())
                {
                    kxfFile = null;
                }
                else
                {
                    SetEditorSlots(new EditorSlots());
                    // A package that is not a KWT package ends the session through KwtQuit, and
                    // ModelProvider.Load below empties the tree.
                    if (kxfFile.IsKwtPackage())
                    {
                        // Only an information dialog; the package is still refreshed and added to
                        // the recent files.
                        if (kxfFile.IsTradosPackage())
                        {
                            DialogFactory.OpenInfoDialog("SDL Trados is not supported.");
                        }
                        KwtRefresh();
                        // With pFromRegistry false, a path already in the recent list is not
                        // moved; reopening the second entry leaves the order as it was.
                        KwtAddRecentFile(kxfPath, false);
                    }
                    else
                    {
                        MessageHandler.Message(NLS.Get("TR_86"), MessageType.WARNING, true);
                        KwtQuit();
                    }
                }
            }
            else
            {
                MessageHandler.Message(NLS.Get("TR_69"), MessageType.WARNING, true);
                return;
            }
            ModelProvider.Load(kxfFile);
        }

        /// <summary>
        /// Only component-file and component items give a key; any other item gives an empty
        /// string, which callers treat as "no document selected".
        /// </summary>
        static string? GetKeyFromSelection(KxfItem kxfItem)
        {
            if (kxfItem is KxfComponentFile || kxfItem is KxfComponent)
            {
                return kxfItem.GetLoio();
            }
            return String.Empty;
        }

        /// <summary>
        /// Gives the item's text, which the component operations pass to GetDstFile as the file
        /// key; other item kinds give an empty string.
        /// </summary>
        static string? GetFileKeyFromSelection(KxfItem kxfItem)
        {
            if (kxfItem is KxfComponentFile || kxfItem is KxfComponent)
            {
                return kxfItem.GetText();
            }
            return String.Empty;
        }

        #region Recent File Dummys

        /// <summary>
        /// Four slots, newest at index 0, with empty strings for unused slots; created lazily by
        /// GetRecentFilesList or InRecentFilesList.
        /// </summary>
        static List<string>? recentFileList;
        public static List<string>? GetRecentFilesList()
        {
            if (recentFileList == null)
                InitRecentFileList();
            return recentFileList;
        }

        /// <summary>
        /// Always four entries; KwtAddRecentFile and KwtSetRegistrySettings index slots 0 to 3
        /// directly and depend on that count.
        /// </summary>
        static void InitRecentFileList()
        {
            recentFileList = new List<string>();
            recentFileList.Add(String.Empty);
            recentFileList.Add(String.Empty);
            recentFileList.Add(String.Empty);
            recentFileList.Add(String.Empty);
        }

        /// <summary>
        /// Exact, case-sensitive comparison, so "C:\a.kxf" and "c:\a.kxf" count as different files;
        /// a null name never matches, since all slots hold strings.
        /// </summary>
        static bool InRecentFilesList(string recentFileName)
        {
            if (recentFileList == null)
                InitRecentFileList();

            foreach (string entry in recentFileList!) 
            {
                if (recentFileName == entry)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Pushes a name in at index 0 and drops the last slot: [A,B,C,D] plus E gives [E,A,B,C].
        /// Registry loading passes pFromRegistry true, so duplicates are not checked then. Empty
        /// names and "-" are ignored.
        /// </summary>
        static void KwtAddRecentFile(string? recentFileName, bool pFromRegistry)
        {
            if ((!InRecentFilesList(recentFileName) || pFromRegistry) && !string.IsNullOrEmpty(recentFileName) && recentFileName != "-")
            {
                // Runs from the end so each slot is read before it is overwritten; going up would
                // copy slot 0 into every slot.
                for (int i = 3; i > 0; i--)
                {
                    recentFileList![i] = recentFileList!.ElementAt(i - 1);
                }
                recentFileList![0] = recentFileName;
            }
        }

        #endregion

        /// <summary>
        /// Moves an entry to the changed state through ChangedTransition. An unchanged entry needs
        /// a confirmation first; other states go ahead without asking. This is the only mark
        /// operation that reports an empty key, with TR_13. It does not stop the refresh timer.
        /// </summary>
        public static bool KwtMarkInProgress(KxfItem kxfItem)
        {
            LoioEntry? loioEntry = null;
            string? objKey = null;
            string? message;
            bool confirmed = false;
            bool ret = false;

            objKey = GetKeyFromSelection(kxfItem);
            if (!string.IsNullOrEmpty(objKey))
            {
                documents.TryGetValue(objKey, out loioEntry);
                editorSlots!.CheckSlots();

                // Read-only and open entries are refused with an info dialog and false; the open
                // check comes second, so a read-only entry shows the read-only message even if it
                // is open.
                if (loioEntry!.GetStatus().IsReadOnly())
                {
                    DialogFactory.OpenInfoDialog(NLS.Get("TR_8"));
                }
                else if (loioEntry.GetStatus().IsOpen())
                {
                    DialogFactory.OpenInfoDialog(NLS.Get("TR_9"));
                }
                else
                {
                    if (loioEntry.GetStatus().IsUnchanged())
                    {
                        message = NLS.Get("TR_10");
                        confirmed = DialogFactory.OpenConfirmDialog(message);
                    }
                    else
                    {
                        confirmed = true;
                    }
                    if (confirmed)
                    {
                        if (!loioEntry.ChangedTransition())
                        {
                            DialogFactory.OpenInfoDialog(NLS.Get("TR_11"));
                        }
                        else
                        {
                            MessageHandler.Message(NLS.Get("TR_12") + objKey, MessageType.INFO);
                            trace.Debug(@"KwtMarkInProgress", "SET IN_PROGRESS: " + objKey);
                            kxfFile.UpdateFileSize();
                            ret = true;
                        }
                    }
                }
            }
            else
            {
                MessageHandler.Message(NLS.Get("TR_13"), MessageType.ERROR, true);
            }
            return ret;
        }

        /// <summary>
        /// Moves an entry back to the unchanged state through UnchangedTransition after a
        /// confirmation whose text depends on the package kind. An empty key returns false with no
        /// message.
        /// </summary>
        public static bool KwtMarkToBeTranslated(KxfItem kxfItem)
        {
            bool confirmed = false;
            bool ret = false;
            LoioEntry? loioEntry = null;
            string? objKey = null;

            objKey = GetKeyFromSelection(kxfItem);
            if (!string.IsNullOrEmpty(objKey))
            {
                documents.TryGetValue(objKey, out loioEntry);
                editorSlots!.CheckSlots();

                if (loioEntry!.GetStatus().IsReadOnly())
                {
                    DialogFactory.OpenInfoDialog(NLS.Get("TR_8"));
                }
                else if (loioEntry.GetStatus().IsOpen())
                {
                    DialogFactory.OpenInfoDialog(NLS.Get("TR_9"));
                }
                else
                {
                    if (kxfFile.IsLocalizationPackage())
                    {
                        confirmed = DialogFactory.OpenConfirmDialog(NLS.Get("TR_109"));
                    }
                    else
                    {
                        confirmed = DialogFactory.OpenConfirmDialog(NLS.Get("TR_16"));
                    }
                    if (confirmed)
                    {
                        if (!loioEntry.UnchangedTransition())
                        {
                            DialogFactory.OpenInfoDialog(NLS.Get("TR_11"));
                        }
                        else
                        {
                            // The info message key depends on the package kind, matching the
                            // confirmation chosen above.
                            if (kxfFile.IsLocalizationPackage())
                            {
                                MessageHandler.Message(NLS.Get("TR_108") + objKey, MessageType.INFO);
                            }
                            else
                            {
                                MessageHandler.Message(NLS.Get("TR_18") + objKey, MessageType.INFO);
                            }
                            trace.Debug(@"KwtMarkToBeTranslated", "SET TO_BE_TRANSLATED: " + objKey);

                            kxfFile.UpdateFileSize();

                            ret = true;
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Completes the entry through CompleteTransition. As in KwtMarkInProgress, only an
        /// unchanged entry asks for confirmation first.
        /// </summary>
        public static bool KwtMarkCompleted(KxfItem kxfItem)
        {
            LoioEntry? loioEntry = null;
            string? objKey = null;
            string? message = null;
            bool confirmed = false;
            bool ret = false;

            objKey = GetKeyFromSelection(kxfItem);
            if (!string.IsNullOrEmpty(objKey))
            {
                documents.TryGetValue(objKey, out loioEntry);
                editorSlots!.CheckSlots();

                if (loioEntry!.GetStatus().IsReadOnly())
                {
                    DialogFactory.OpenInfoDialog(NLS.Get("TR_8"));
                }
                else if (loioEntry.GetStatus().IsOpen())
                {
                    DialogFactory.OpenInfoDialog(NLS.Get("TR_9"));
                }
                else
                {
                    if (loioEntry.GetStatus().IsUnchanged())
                    {
                        message = NLS.Get("TR_22");
                        confirmed = DialogFactory.OpenConfirmDialog(message);
                    }
                    else
                    {
                        confirmed = true;
                    }
                    if (confirmed)
                    {
                        if (!loioEntry.CompleteTransition())
                        {
                            DialogFactory.OpenInfoDialog(NLS.Get("TR_11"));
                        }
                        else
                        {
                            MessageHandler.Message(NLS.Get("TR_24") + objKey, MessageType.INFO);
                            trace.Debug(@"KwtMarkCompleted", "SET COMPLETED: " + objKey);
                            kxfFile.UpdateFileSize();
                            ret = true;
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Shows an open dialog and returns the chosen paths, or an empty array on cancel. A null
        /// extension means "*.*"; an empty title falls back to a message key chosen by package
        /// kind.
        /// </summary>
        static string[] GetMultiMediaFile(string? pFileExt, bool pMultiSelect, string? pTitle )
        {
            string[] fileList;
            string fileExt;
            if (pFileExt == null)
            {
                fileExt = "*.*";
            }
            else
            {
                fileExt = pFileExt;
            }
            string title;
            if (pTitle == null)
            {
                title = string.Empty;
            }
            else
            {
                title = pTitle;
            }
            if (string.IsNullOrEmpty(title))
            {
                if (kxfFile.IsLocalizationPackage())
                {
                    title = NLS.Get("TR_115");
                }
                else
                {
                    title = NLS.Get("TR_26");
                }
            }
            // A bare extension becomes a wildcard pattern: ".pdf" gives "*.pdf". An empty
            // extension stays empty, so the pattern and preset file name are empty too.
            if (!string.IsNullOrEmpty(fileExt))
            {
                if (fileExt.StartsWith(".", StringComparison.OrdinalIgnoreCase))
                {
                    fileExt = "*" + fileExt;
                }
            }
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                if (pMultiSelect)
                {
                    ofd.Multiselect = true;
                }
                ofd.Title = title;
                // Presets the file-name box with the pattern, so the dialog opens filtered on it.
                ofd.FileName = fileExt;
                ofd.Filter = fileExt + " " + NLS.Get("TR_27") + fileExt + NLS.Get("TR_28");
                if (ofd.ShowDialog() == DialogResult.Cancel)
                {
                    fileList = new string[0];
                }
                else
                {
                    // Multi-select returns every chosen path; otherwise the single FileName goes
                    // into a one-element array so callers can always read index 0 when Length is
                    // not zero.
                    if (pMultiSelect)
                    {
                        fileList = ofd.FileNames;
                    }
                    else
                    {
                        fileList = new string[] { ofd.FileName };
                    }
                }
            }
            return fileList;
        }

        /// <summary>
        /// Single-insert form: not cancelled, no previous path and no fallback key.
        /// </summary>
        public static object[]? KwtInsertComponent(KxfItem kxfItem)
        {
            return KwtInsertComponent(kxfItem, false, string.Empty, null);
        }

        /// <summary>
        /// Copies one chosen file into the document's target folder and registers it. It returns
        /// null when no key can be found; otherwise an array of [success, cancelled, last source
        /// path]. KwtAssignTranslatedFile reads those slots by index and feeds them back on the
        /// next call.
        /// </summary>
        public static object[]? KwtInsertComponent(KxfItem kxfItem, bool cancelled, string pFileName, string? selectionKey)
        {
            string[] selectedFileNames;
            string? srcFile;
            string? dstFile;
            string? documentKey;
            const string routine = @"KwtInsertComponent";
            LoioEntry? loioEntry = null;
            object[] ret = new object[] { false, cancelled, string.Copy(pFileName) };

            documentKey = GetKeyFromSelection(kxfItem);
            // When the item is not a component, the caller's selectionKey names the document;
            // KwtAssignTranslatedFile uses this to keep inserting into the same document.
            if (string.IsNullOrEmpty(documentKey))
            {
                documentKey = selectionKey;
            }

            srcFile = string.Empty;

            if (string.IsNullOrEmpty(documentKey))
            {
                return null;
            }
            documents.TryGetValue(documentKey, out loioEntry);
            editorSlots!.CheckSlots();
            if (loioEntry!.GetStatus().IsReadOnly())
            {
                if (kxfFile.IsLocalizationPackage())
                {
                    DialogFactory.OpenInfoDialog(NLS.Get("TR_118"));
                }
                else
                {
                    DialogFactory.OpenInfoDialog(NLS.Get("TR_3"));
                }
            }
            else if (loioEntry.GetStatus().IsOpen())
            {
                DialogFactory.OpenInfoDialog(NLS.Get("TR_4"));
            }
            else
            {
                // string.Empty is not null, so the dialog pattern stays empty rather than "*.*".
                selectedFileNames = GetMultiMediaFile(string.Empty, false, null);
                if (selectedFileNames.Length != 0)
                {
                    srcFile = selectedFileNames[0];
                }
                if (!string.IsNullOrEmpty(srcFile))
                {
                    // The target is package path, then target folder, then the source file name:
                    // "C:\work", "doc1", "img.png" gives "C:\work\doc1\img.png".
                    dstFile = FileConcatenateMulti(kxfFile!.GetKxfPath(), loioEntry.GetDstPath(), Path.GetFileName(srcFile));
                    bool exists = false;
                    bool registered = false;
                    exists = File.Exists(dstFile);
                    if (loioEntry.IsDstFile(dstFile))
                    {
                        registered = true;
                    }
                    // A file that both exists on disk and is already registered is refused with
                    // TR_29 or TR_116. If only one of the two holds, the missing part (the copy or
                    // the registration) is done.
                    if (!exists || !registered)
                    {
                        if (!loioEntry.ContentEditTransition())
                        {
                            DialogFactory.OpenInfoDialog(NLS.Get("TR_9"));
                        }
                        else
                        {
                            // An existing but unregistered file is not copied over; only its
                            // registration is added below.
                            if (!exists)
                            {
                                // When the copy fails, the transition is cancelled and registered
                                // is set, so AddDstFile below does not register the missing file.
                                if (!FileCopy(srcFile, dstFile))
                                {
                                    DialogFactory.OpenInfoDialog(NLS.Get("TR_31") + srcFile + " -> " + dstFile);
                                    ret[0] = false;
                                    registered = true;
                                    loioEntry.CancelTransition();
                                }
                                else
                                {
                                    ret[0] = true;
                                }
                            }
                            if (!registered)
                            {
                                if (!loioEntry.AddDstFile(Path.GetFileName(dstFile)))
                                {
                                    DialogFactory.OpenInfoDialog(NLS.Get("TR_32"));
                                    ret[0] = false;
                                    loioEntry.CancelTransition();
                                }
                                else
                                {
                                    // The file list is saved before SaveTransition, so the status
                                    // is saved only after the new registration is stored; ret[2]
                                    // then carries this path into the caller's next prompt.
                                    if (loioEntry.SavePhioFiles())
                                    {
                                        loioEntry.SaveTransition();
                                        MessageHandler.Message(NLS.Get("TR_33") + documentKey, MessageType.INFO);
                                        trace.Debug(routine, "INSERT COMPONENT: " + documentKey);
                                        kxfFile.UpdateFileSize();
                                        ret[2] = srcFile;
                                        ret[0] = true;
                                    }
                                    else
                                    {
                                        DialogFactory.OpenInfoDialog(NLS.Get("TR_34"));
                                        ret[0] = false;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (kxfFile.IsLocalizationPackage())
                        {
                            MessageHandler.Message(NLS.Get("TR_116"), MessageType.ERROR, true);
                        }
                        else
                        {
                            MessageHandler.Message(NLS.Get("TR_29"), MessageType.ERROR, true);
                        }
                    }
                }
                else
                {
                    // No file chosen marks the call as cancelled in ret[1]; ret[0] keeps its
                    // initial false.
                    ret[1] = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// Makes the selected registered file the document's primary file. The chosen file's
        /// extension must equal the current primary's extension, ignoring case (".PDF" matches
        /// ".pdf"). With no current primary, the compared extension is empty, so any file with an
        /// extension is refused with TR_51.
        /// </summary>
        public static bool KwtMarkComponentAsPrimary(KxfItem kxfItem)
        {
            LoioEntry? loioEntry = null;
            PhioFile? dstFile;
            string? documentKey;
            string? phioKey;
            string? dstPath;
            string? primaryFile;
            bool marked = false;
            const string routine = @"KwtMarkComponentAsPrimary";

            documentKey = GetKeyFromSelection(kxfItem);
            phioKey = GetFileKeyFromSelection(kxfItem);
            if (string.IsNullOrEmpty(documentKey) || string.IsNullOrEmpty(phioKey))
            {
                return marked;
            }

            documents.TryGetValue(documentKey, out loioEntry);
            editorSlots!.CheckSlots();
            if (loioEntry!.GetStatus().IsReadOnly())
            {
                if (kxfFile.IsLocalizationPackage())
                {
                    DialogFactory.OpenInfoDialog(NLS.Get("TR_118"));
                }
                else
                {
                    DialogFactory.OpenInfoDialog(NLS.Get("TR_3"));
                }
            }
            else if (loioEntry.GetStatus().IsOpen())
            {
                DialogFactory.OpenInfoDialog(NLS.Get("TR_4"));
            }
            else
            {
                // The file key must name a registered file; otherwise TR_36 is shown with the key
                // and the call ends with false.
                dstFile = loioEntry.GetDstFile(phioKey);
                if (dstFile == null)
                {
                    DialogFactory.OpenInfoDialog(NLS.Get("TR_36") + phioKey + ")");
                    return false;
                }
                dstPath = loioEntry.GetDstPath();
                if (string.IsNullOrEmpty(dstPath))
                {
                    DialogFactory.OpenInfoDialog(NLS.Get("TR_37"));
                    return false;
                }
                primaryFile = FileConcatenateMulti(kxfFile!.GetKxfPath(), dstPath, dstFile.GetFileName());
                if (!string.IsNullOrEmpty(primaryFile))
                {
                    string primaryExt = Path.GetExtension(primaryFile);
                    string? currentPrimaryName = null;
                    string dstExt = string.Empty;
                    PhioFile? currentPrimaryFile = loioEntry.GetPrimaryFile();
                    if (currentPrimaryFile != null)
                    {
                        currentPrimaryName = currentPrimaryFile.GetFileName();
                        if (!string.IsNullOrEmpty(currentPrimaryName))
                        {
                            dstExt = Path.GetExtension(currentPrimaryName);
                        }
                    }
                    if (!ExtEquals(primaryExt, dstExt))
                    {
                        DialogFactory.OpenInfoDialog(NLS.Get("TR_51"));
                        return false;
                    }
                    // The && chain stops at the first false, so no transition is attempted if
                    // marking fails, and SaveTransition runs only after ContentEditTransition
                    // succeeded.
                    marked = loioEntry.MarkDstFileAsPrimary(primaryFile) && loioEntry.ContentEditTransition() && loioEntry.SaveTransition();
                    kxfFile!.UpdateFileSize();
                    MessageHandler.Message(NLS.Get("TR_38") + documentKey, MessageType.INFO);
                    trace.Debug(routine, "SET PRIM: " + documentKey);
                }
            }
            return marked;
        }

        /// <summary>
        /// Replaces every component of the document with the files chosen in the dialog. The first
        /// selected file becomes primary. It returns true if at least one file was copied and
        /// saved, and false when a name clash or a failed registration stops the loop.
        /// </summary>
        public static bool KwtReplaceAllComponents(KxfItem kxfItem)
        {
            LoioEntry? loioEntry;
            string documentKey;
            string dstPath;
            string backupDir;
            string[] selectedFiles = null;
            int i;
            string srcFile;
            string? dstFile;
            bool anySaved = false;

            documentKey = GetKeyFromSelection(kxfItem);
            if (string.IsNullOrEmpty(documentKey))
            {
                return false;
            }
            documents.TryGetValue(documentKey, out loioEntry);
            editorSlots!.CheckSlots();
            if (loioEntry!.GetStatus().IsReadOnly())
            {
                if (kxfFile.IsLocalizationPackage())
                {
                    DialogFactory.OpenInfoDialog(NLS.Get("TR_118"));
                }
                else
                {
                    DialogFactory.OpenInfoDialog(NLS.Get("TR_3"));
                }
            }
            else if (loioEntry.GetStatus().IsOpen())
            {
                DialogFactory.OpenInfoDialog(NLS.Get("TR_4"));
            }
            else
            {
                dstPath = loioEntry.GetDstPath();
                if (string.IsNullOrEmpty(dstPath))
                {
                    DialogFactory.OpenInfoDialog(NLS.Get("TR_37"));
                    return false;
                }
                // The BAK folder lives inside the document's target folder and is filled only when
                // it is first created, so later replacements keep that earliest copy.
                backupDir = FileConcatenateMulti(kxfFile!.GetKxfPath(), dstPath, "BAK");
                if(!Directory.Exists(backupDir))
                {
                    Directory.CreateDirectory(backupDir);
                    // FileConcatenateMulti with a null third part ends in a separator, giving the
                    // folder itself; DirectoryCopy copies only its top-level files.
                    DirectoryCopy(FileConcatenateMulti(kxfFile.GetKxfPath(), dstPath, null), backupDir);
                }
                loioEntry.RemoveAllDstFiles();
                selectedFiles = GetMultiMediaFile(null, true, NLS.Get("TR_41"));
                if (selectedFiles.Count() > 0)
                {
                    // Every selected file is rebuilt from the first file's folder plus its own
                    // name, since the dialog returns files from one folder.
                    string? path = Path.GetDirectoryName(selectedFiles[0]);
                    if (Directory.Exists(path))
                    {
                        MessageHandler.Message(NLS.Get("TR_42") + documentKey, MessageType.INFO);
                        trace.Debug(@"KwtReplaceAllComponents", "REPLACING ALL COMPONENTS: " + documentKey);
                        for (i = 0; i < selectedFiles.Count(); i++)
                        {
                            string fileName = Path.GetFileName(selectedFiles[i]);

                            srcFile = Utils.FileConcatenate(path, fileName);
                            dstFile = FileConcatenateMulti(kxfFile.GetKxfPath(), dstPath, fileName);
                            // A name that already exists on disk or is still registered ends the
                            // whole method with false. Files copied in earlier passes stay copied
                            // and registered.
                            if (File.Exists(dstFile) || loioEntry.IsDstFile(dstFile))
                            {
                                if (kxfFile.IsLocalizationPackage())
                                {
                                    DialogFactory.OpenInfoDialog(NLS.Get("TR_116"));
                                }
                                else
                                {
                                    DialogFactory.OpenInfoDialog(NLS.Get("TR_29"));
                                }
                                return false;
                            }
                            else
                            {
                                // A failed copy is reported and the loop moves on to the next
                                // file.
                                if (!FileCopy(srcFile, dstFile))
                                {
                                    MessageHandler.Message(NLS.Get("TR_31") + srcFile + " -> " + dstFile, MessageType.ERROR, true);
                                }
                                else
                                {
                                    if (!loioEntry.AddDstFile(Path.GetFileName(dstFile)))
                                    {
                                        MessageHandler.Message(NLS.Get("TR_32"), MessageType.ERROR, true);
                                        return false;
                                    }
                                    else
                                    {
                                        if (loioEntry.SavePhioFiles())
                                        {
                                            loioEntry.ContentEditTransition();
                                            // Only the file at index 0 is marked primary: choosing
                                            // [x.pdf, y.png] makes x.pdf primary. Each saved file
                                            // runs its own edit and save transition.
                                            if (i == 0)
                                            {
                                                loioEntry.MarkDstFileAsPrimary(dstFile);
                                            }
                                            loioEntry.SaveTransition();
                                            MessageHandler.Message(NLS.Get("TR_46") + dstFile, MessageType.INFO);
                                            trace.Debug(@"KwtReplaceAllComponents", "COMPONENT " + i.ToString() + ": " + dstFile);
                                            kxfFile.UpdateFileSize();
                                            anySaved = true;
                                        }
                                        else
                                        {
                                            DialogFactory.OpenInfoDialog(NLS.Get("TR_34"));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return anySaved;
        }

        /// <summary>
        /// Swaps one registered file of a document for a file the user picks, backing up the folder
        /// first. The dialog is filtered on the old file's extension. A primary file may only be
        /// swapped for a file with the same extension, ignoring case.
        /// </summary>
        public static bool KwtReplaceComponent(KxfItem kxfItem)
        {
            const string routine = @"KwtReplaceComponent";
            string[] selectedFiles;
            LoioEntry? loioEntry;
            PhioFile dstFile;
            string? documentKey;
            string? phioKey;
            string dstPath;
            string dstFileName;
            string dstExt;
            string srcFile = string.Empty;
            string? srcFileName;
            string backupDir;
            string? srcExt;
            bool newFileInPlace;
            bool ret = false;

            documentKey = GetKeyFromSelection(kxfItem);
            phioKey = GetFileKeyFromSelection(kxfItem);
            if (string.IsNullOrEmpty(documentKey) || string.IsNullOrEmpty(phioKey))
            {
                return false;
            }
            documents.TryGetValue(documentKey, out loioEntry);
            editorSlots!.CheckSlots();
            if (loioEntry!.GetStatus().IsReadOnly())
            {
                if (kxfFile.IsLocalizationPackage())
                {
                    DialogFactory.OpenInfoDialog(NLS.Get("TR_118"));
                }
                else
                {
                    DialogFactory.OpenInfoDialog(NLS.Get("TR_3"));
                }
            }
            else if (loioEntry.GetStatus().IsOpen())
            {
                DialogFactory.OpenInfoDialog(NLS.Get("TR_4"));
            }
            else
            {
                dstFile = loioEntry.GetDstFile(phioKey);
                if (dstFile == null)
                {
                    DialogFactory.OpenInfoDialog(NLS.Get("TR_36") + phioKey + ")");
                    return false;
                }
                dstPath = loioEntry.GetDstPath();
                if (string.IsNullOrEmpty(dstPath))
                {
                    DialogFactory.OpenInfoDialog(NLS.Get("TR_37"));
                    return false;
                }
                dstFileName = dstFile.GetFileName();
                dstExt = Path.GetExtension(dstFileName);
                // Full path of the file being replaced, built from package path, target folder and
                // its registered name.
                string? dstPhioFile = FileConcatenateMulti(kxfFile!.GetKxfPath(), dstPath, dstFile.GetFileName());
                // dstExt keeps its dot (".docx"), so the dialog pattern becomes "*.docx".
                selectedFiles = GetMultiMediaFile(dstExt, false, null);
                if (selectedFiles.Count() > 0)  
                {
                    srcFile = selectedFiles[0];
                }
                srcExt = Path.GetExtension(srcFile);
                srcFileName = Path.GetFileName(srcFile);
                if (!string.IsNullOrEmpty(srcFile))
                {
                    backupDir = FileConcatenateMulti(kxfFile.GetKxfPath(), dstPath, "BAK");
                    if (!Directory.Exists(backupDir))
                    {
                        Directory.CreateDirectory(backupDir);
                        DirectoryCopy(FileConcatenateMulti(kxfFile.GetKxfPath(), dstPath, null), backupDir);
                    }
                    // Only files with format "PRIM" are held to the same extension; any other file
                    // may change type.
                    if (dstFile.GetFileFormat() == "PRIM" && !ExtEquals(srcExt, dstExt))
                    {
                        DialogFactory.OpenInfoDialog(NLS.Get("TR_51"));
                        trace.Error(routine, dstExt + " " + srcExt + " " + NLS.Get("TR_51"));
                        return false;
                    }
                    else
                    {
                        // True here means a file with the new name already exists in the
                        // target folder. In that case it is not copied, and the swap
                        // below goes ahead using the existing file.
                        newFileInPlace = File.Exists(Path.GetDirectoryName(dstPhioFile) + Path.DirectorySeparatorChar + srcFileName);
                        if (!newFileInPlace)
                        {
                            if (!FileCopy(srcFile, FileConcatenateMulti(kxfFile.GetKxfPath(), dstPath, srcFileName)))
                            {
                                DialogFactory.OpenInfoDialog(NLS.Get("TR_31") + srcFile);
                                ret = false;
                                newFileInPlace = false;
                                loioEntry.CancelTransition();
                            }
                            else
                            {
                                newFileInPlace = true;
                            }
                        }
                        if (newFileInPlace) 
                        {
                            // File.Delete throws on a read-only file, so the read-only attribute
                            // is cleared first when set.
                            if (!IsReadOnly(dstPhioFile))
                            {
                                System.IO.File.Delete(dstPhioFile);
                            }
                            else
                            {
                                SetNotReadOnly(dstPhioFile);
                                System.IO.File.Delete(dstPhioFile);
                            }
                            if (!loioEntry.RemoveDstFile(dstPhioFile))
                            {
                                DialogFactory.OpenInfoDialog(NLS.Get("TR_53"));
                                trace.Error(routine, dstPhioFile + " " + NLS.Get("TR_53"));
                                return false;
                            }
                            else
                            {
                                // The same PhioFile object is renamed and then registered under
                                // the new name, so any primary flag it carries stays with it.
                                dstFile.SetFileName(srcFileName);
                                loioEntry.AddDstFile(srcFileName);
                                if (loioEntry.SavePhioFiles())
                                {
                                    if (dstFile.GetFileFormat() == "PRIM")
                                    {
                                        // A primary file is marked primary again, using the path
                                        // of the file chosen in the dialog.
                                        loioEntry.MarkDstFileAsPrimary(srcFile);
                                    }
                                    loioEntry.ContentEditTransition();
                                    loioEntry.SaveTransition();
                                    MessageHandler.Message(NLS.Get("TR_54") + documentKey, MessageType.INFO);
                                    trace.Debug(routine, "REPLACE COMPONENT: " + documentKey);

                                    kxfFile.UpdateFileSize();
                                    ret = true;
                                }
                                else
                                {
                                    DialogFactory.OpenInfoDialog(NLS.Get("TR_34"));
                                }
                            }
                        }
                        if (!File.Exists(Path.GetDirectoryName(dstPhioFile) + Path.DirectorySeparatorChar + srcFileName)
                            && !FileCopy(srcFile, FileConcatenateMulti(kxfFile.GetKxfPath(), dstPath, srcFileName)))
                        {
                            DialogFactory.OpenInfoDialog(NLS.Get("TR_31") + srcFile);
                            ret = false;
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Deletes one registered non-primary file from disk and from the entry, after a
        /// confirmation. Each refusal shows its own message and returns false; the call returns
        /// true once the confirmation is accepted.
        /// </summary>
        public static bool KwtDeleteComponent(KxfItem kxfItem)
        {
            LoioEntry? loioEntry = null;
            PhioFile? dstFile;
            string? documentKey;
            string? phioKey;
            string? dstPath;
            string? dstPhioFile;

            documentKey = GetKeyFromSelection(kxfItem);
            phioKey = GetFileKeyFromSelection(kxfItem);

            if (string.IsNullOrEmpty(documentKey) || string.IsNullOrEmpty(phioKey))
            {
                return false;
            }

            documents.TryGetValue(documentKey, out loioEntry);
            editorSlots!.CheckSlots();
            if (loioEntry!.GetStatus().IsReadOnly())
            {
                if (kxfFile!.IsLocalizationPackage())
                {
                    DialogFactory.OpenInfoDialog(NLS.Get("TR_118"));
                }
                else
                {
                    DialogFactory.OpenInfoDialog(NLS.Get("TR_3"));
                }
                return false;
            }
            if (loioEntry.GetStatus().IsOpen())
            {
                DialogFactory.OpenInfoDialog(NLS.Get("TR_4"));
                return false;
            }
            dstFile = loioEntry.GetDstFile(phioKey);

            if (dstFile == null)
            {
                DialogFactory.OpenInfoDialog(NLS.Get("TR_36") + phioKey + ")");
                return false;
            }
            // The primary file can only be replaced, not deleted; TR_58 is shown instead.
            if (dstFile.GetFileFormat() == "PRIM")
            {
                DialogFactory.OpenInfoDialog(NLS.Get("TR_58"));
                return false;
            }
            dstPath = loioEntry.GetDstPath();
            if(string.IsNullOrEmpty(dstPath))
            {
                DialogFactory.OpenInfoDialog(NLS.Get("TR_37"));
                return false;
            }
            if (!DialogFactory.OpenConfirmDialog(NLS.Get("TR_60")))
            { 
                return false;
            }
            dstPhioFile = FileConcatenateMulti(kxfFile!.GetKxfPath(), dstPath, dstFile.GetFileName());
            // Clears read-only so File.Delete can remove the file.
            if (IsReadOnly(dstPhioFile))
            {
                SetNotReadOnly(dstPhioFile);
            }
            System.IO.File.Delete(dstPhioFile);
            // File.Delete does not throw for a missing file, so this check is the only sign that
            // the file is still there. TR_61 is shown, and the entry is still updated below.
            if (System.IO.File.Exists(dstPhioFile))
            { 
                DialogFactory.OpenInfoDialog(NLS.Get("TR_61"));
            }
            loioEntry.RemoveDstFile(dstPhioFile);
            loioEntry.ContentEditTransition();
            loioEntry.SaveTransition();

            MessageHandler.Message(NLS.Get("TR_62") + documentKey, MessageType.INFO);
            trace.Debug(@"KwtDeleteComponent", "DELETE COMPONENT: " + documentKey);

            kxfFile.UpdateFileSize();
            return true;
        }

        /// <summary>
        /// Checks in the translated file for a document, then offers to insert more components. The
        /// edit transition starts before the file dialog. Every early exit cancels it and calls
        /// KwtEndTransaction before returning, so the refresh timer always restarts.
        /// </summary>
        public static bool KwtAssignTranslatedFile(KxfItem kxfItem)
        {
            const string routine = @"KwtAssignTranslatedFile";
            string? documentKey;
            string srcFile = string.Empty;
            string targetFile;
            string ext;
            string[] selectedFiles;
            long insertedCount = 0;
            bool cancelled = false;
            LoioEntry? loioEntry;
            bool ret = false;

            KwtBeginTransaction();

            documentKey = GetKeyFromSelection(kxfItem);
            if (!string.IsNullOrEmpty(documentKey))
            {
                documents.TryGetValue(documentKey, out loioEntry);
                editorSlots!.CheckSlots();

                if (loioEntry.GetStatus().IsReadOnly())
                {
                    if (kxfFile.IsLocalizationPackage())
                    {
                        DialogFactory.OpenInfoDialog(NLS.Get("TR_118"));
                    }
                    else
                    {
                        DialogFactory.OpenInfoDialog(NLS.Get("TR_3"));
                    }
                }
                else if (loioEntry.GetStatus().IsOpen())
                {
                    DialogFactory.OpenInfoDialog(NLS.Get("TR_4"));
                }
                else
                {
                    if (!loioEntry.ContentEditTransition())
                    {
                        DialogFactory.OpenInfoDialog(NLS.Get("TR_11"));
                    }
                    else
                    {
                        // The expected extension comes from the source file name, upper-cased:
                        // "Guide.docx" gives ".DOCX" and a "*.DOCX" dialog pattern. ExtEquals then
                        // matches the chosen file without regard to case.
                        ext = Path.GetExtension(loioEntry.GetSourceFileName()).ToUpper(System.Globalization.CultureInfo.InvariantCulture);
                        selectedFiles = GetMultiMediaFile(ext, false, null);
                        if (selectedFiles.Count() > 0)  
                        {
                            srcFile = selectedFiles[0];
                        }
                        if (string.IsNullOrEmpty(srcFile))
                        {
                            if (!loioEntry.CancelTransition())
                            {
                                DialogFactory.OpenInfoDialog(NLS.Get("TR_11"));
                            }
                        }
                        else
                        {
                            if (!ExtEquals(ext, Path.GetExtension(srcFile)))
                            {
                                DialogFactory.OpenInfoDialog(NLS.Get("TR_67"));
                                if (!loioEntry.CancelTransition())
                                {
                                    DialogFactory.OpenInfoDialog(NLS.Get("TR_11"));
                                }
                                KwtEndTransaction();
                                return ret;
                            }
                            if (!File.Exists(srcFile))
                            {
                                DialogFactory.OpenInfoDialog(NLS.Get("TR_69"));
                                if (!loioEntry.CancelTransition())
                                {
                                    DialogFactory.OpenInfoDialog(NLS.Get("TR_11"));
                                }
                                KwtEndTransaction();
                                return ret;
                            }
                            // The target is the package path plus the entry's translation file
                            // name. Any old copy is deleted first; File.Delete does not throw when
                            // no file is there.
                            targetFile = Utils.FileConcatenate(kxfFile!.GetKxfPath()!, loioEntry.GetTranslationFileName());
                            File.Delete(targetFile);
                            if (FileCopy(srcFile, targetFile))
                            {
                                if (!loioEntry.SaveTransition())
                                {
                                    DialogFactory.OpenInfoDialog(NLS.Get("TR_11"));
                                }
                                else
                                {
                                    // The status is saved before the copied file is marked primary
                                    // and the state is stored through SavePLState.
                                    loioEntry.MarkDstFileAsPrimary(targetFile);
                                    loioEntry.SavePLState();
                                    kxfFile.UpdateFileSize();
                                    ret = true;
                                    if (kxfFile.IsLocalizationPackage())
                                    {
                                        MessageHandler.Message(NLS.Get("TR_119") + documentKey, MessageType.INFO);
                                    }
                                    else
                                    {
                                        MessageHandler.Message(NLS.Get("TR_72") + documentKey, MessageType.INFO);
                                    }
                                    trace.Debug(routine, "CHECKIN MM: " + documentKey);
                                    // Yes starts the insert loop below; No and Cancel only show
                                    // their different info messages.
                                    DialogResult answer = MessageBox.Show(NLS.Get("TR_05") + selectedFiles[0] + NLS.Get("TR_06") + "\n" + NLS.Get("TR_04"), NLS.Get("HL_12"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                                    if (answer == DialogResult.Yes)
                                    {
                                        // Each loop pass inserts one component through
                                        // KwtInsertComponent and passes the previous cancelled
                                        // flag and path forward. insertedCount counts the
                                        // inserted components and is shown in the next prompt. A
                                        // failed insert or a cancelled dialog ends the loop, and
                                        // KwtEndTransaction below still restarts the refresh timer.
                                        do
                                        {
                                            object[]? insertResult = KwtInsertComponent(kxfItem, cancelled, srcFile, documentKey);
                                            if (insertResult != null)
                                            {
                                                cancelled = (bool)insertResult[1];
                                                srcFile = (string)insertResult[2];
                                            }
                                            if (insertResult == null || !(bool)insertResult![0])
                                            {
                                                trace.Error(routine, "Insert component failt");
                                                break;
                                            }
                                            else if (cancelled)
                                            {
                                                break;
                                            }
                                            insertedCount++;
                                            answer = System.Windows.Forms.MessageBox.Show(NLS.Get("TR_05") + srcFile + NLS.Get("TR_07") + insertedCount.ToString() + ".\n" + NLS.Get("TR_04"), NLS.Get("HL_12"), System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Question);
                                        } while (answer == DialogResult.Yes);
                                    }
                                    else
                                    {
                                        if (answer == DialogResult.Cancel)
                                        {
                                            DialogFactory.OpenInfoDialog(NLS.Get("TR_02"));
                                        }
                                        else
                                        {
                                            DialogFactory.OpenInfoDialog(NLS.Get("TR_03"));
                                        }
                                    }
                                }
                            }
                            else
                            {
                                DialogFactory.OpenInfoDialog(NLS.Get("TR_73"));
                            }
                        }
                    }
                }
            }
            KwtEndTransaction();
            return ret;
        }

        /// <summary>
        /// Loads the options from the registry; the static constructor calls it. A missing or "0"
        /// SessionNumber counts as a first run and writes every default first, so the reads below
        /// find values.
        /// </summary>
        public static void KwtGetRegistrySettings()
        {
            if (WinRegistry.Get("SessionNumber", "0") == "0")
            {
                WinRegistry.Put("SessionNumber", @"1");
                WinRegistry.Put("UserID", "Example Vendor");
                WinRegistry.Put("TimerInterval", KwtConst.DEFAULT_TIMER_INTERVAL);
                WinRegistry.Put("LastFile1", @"-");
                WinRegistry.Put("LastFile2", @"-");
                WinRegistry.Put("LastFile3", @"-");
                WinRegistry.Put("LastFile4", @"-");
                WinRegistry.Put("TraceFile", "TraceFile");
                WinRegistry.Put("Trace", @"1");
            }
            // SessionNumber must hold an integer in invariant format; this parse is outside the
            // try below.
            sessionNumber = int.Parse(WinRegistry.Get("SessionNumber", string.Empty), System.Globalization.CultureInfo.InvariantCulture) + 1;
            userID = WinRegistry.Get("UserID", string.Empty);
            // InterfaceLanguage is not among the first-run defaults, so it falls back to "en"
            // until KwtSetRegistrySettings stores it.
            interfaceLanguage = WinRegistry.Get("InterfaceLanguage", "en");
            SetCurrentUiCulture();
            try
            {
                // A non-numeric value throws and is caught, and zero or negative values are
                // replaced: "abc" and "-5" both give the default, "30000" gives 30000 ms.
                refreshTimerInterval = System.Convert.ToInt32(WinRegistry.Get("TimerInterval", KwtConst.DEFAULT_TIMER_INTERVAL), System.Globalization.CultureInfo.InvariantCulture);
                if (refreshTimerInterval <= 0)
                    refreshTimerInterval = KwtConst.DEFAULT_REFRESH_TIMER_INTERVAL_INT;
            } catch (Exception exception)
            {
                trace.TraceThrowable(@"KwtGetRegistrySettings", exception);
                refreshTimerInterval = KwtConst.DEFAULT_REFRESH_TIMER_INTERVAL_INT;
            }

            lastFile1 = WinRegistry.Get("LastFile1", string.Empty);
            if (lastFile1 == @"-")
            {
                lastFile1 = string.Empty;
            }
            lastFile2 = WinRegistry.Get("LastFile2", string.Empty);
            if (lastFile2 == @"-")
            {
                lastFile2 = string.Empty;
            }
            lastFile3 = WinRegistry.Get("LastFile3", string.Empty);
            if (lastFile3 == @"-")
            {
                lastFile3 = string.Empty;
            }
            lastFile4 = WinRegistry.Get("LastFile4", string.Empty);
            if (lastFile4 == @"-")
            {
                lastFile4 = string.Empty;
            }
            // Added from oldest to newest so LastFile1 ends at index 0: L4, L3, L2, L1 gives
            // [L1,L2,L3,L4]. An empty LastFile3 is skipped, which gives [L1,L2,L4,""].
            KwtAddRecentFile(lastFile4, true);
            KwtAddRecentFile(lastFile3, true);
            KwtAddRecentFile(lastFile2, true);
            KwtAddRecentFile(lastFile1, true);
            traceFile = WinRegistry.Get("TraceFile", string.Empty);
            // Only the exact text "1" turns trace mode on; any other value, including an empty
            // one, means off.
            traceMode = WinRegistry.Get("Trace", string.Empty) == "1";
            if (traceMode)
            {
                KwtTrace.SetLevel(TraceLevel.Verbose);
            }
            else
            {
                KwtTrace.SetLevel(TraceLevel.Error);
            }
        }

        /// <summary>
        /// Writes the options back; IntQuit calls it. The list always exists here because the
        /// registry load in the static constructor created it, and its four slots are copied into
        /// LastFile1 to LastFile4.
        /// </summary>
        static void KwtSetRegistrySettings()
        {
            WinRegistry.Put("SessionNumber", sessionNumber.ToString(System.Globalization.CultureInfo.InvariantCulture));
            WinRegistry.Put("UserID", userID);
            WinRegistry.Put("InterfaceLanguage", interfaceLanguage);
            WinRegistry.Put("TimerInterval", refreshTimerInterval.ToString(System.Globalization.CultureInfo.InvariantCulture));
            if (recentFileList!.Count > 0)
            {
                lastFile1 = recentFileList!.ElementAt(0);
                lastFile2 = recentFileList!.ElementAt(1);
                lastFile3 = recentFileList!.ElementAt(2);
                lastFile4 = recentFileList!.ElementAt(3);
            }
            // Empty slots are stored as "-", which KwtGetRegistrySettings turns back into empty
            // strings.
            if (string.IsNullOrEmpty(lastFile1))
            {
                lastFile1 = "-";
            }
            WinRegistry.Put("LastFile1", lastFile1);
            if (string.IsNullOrEmpty(lastFile2))
            {
                lastFile2 = "-";
            }
            WinRegistry.Put("LastFile2", lastFile2);
            if (string.IsNullOrEmpty(lastFile3))
            {
                lastFile3 = "-";
            }
            WinRegistry.Put("LastFile3", lastFile3);
            if (string.IsNullOrEmpty(lastFile4))
            {
                lastFile4 = "-";
            }
            WinRegistry.Put("LastFile4", lastFile4);
            WinRegistry.Put("TraceFile", traceFile);
            if (traceMode)
            {
                WinRegistry.Put("Trace", @"1");
                return;
            }
            WinRegistry.Put("Trace", @"0");
        }

        /// <summary>
        /// Called after a successful load in KwtOpen and on every timer tick from
        /// OnRefreshTimerElapsed, which runs on a timer thread.
        /// </summary>
        public static void KwtRefresh()
        {
            // The field is read once, so a quit that clears it meanwhile is no null dereference.
            editorSlots?.CheckSlots();
        }
        /// <summary>
        /// Pauses the periodic refresh while an operation changes entries; before the first
        /// KwtEndTransaction there is no timer to stop.
        /// </summary>
        public static void KwtBeginTransaction()
        {
            if (refreshTimer != null)
            {
                refreshTimer.Stop();
            }
        }
        /// <summary>
        /// Creates the timer on first use and attaches the handler only then, so it is never
        /// attached twice. The interval is re-read on every call, so an option change takes effect
        /// at the next call.
        /// </summary>
        public static void KwtEndTransaction()
        {
            if (refreshTimer == null)
            {
                refreshTimer = new System.Timers.Timer();
                refreshTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnRefreshTimerElapsed);
            }
            refreshTimer.Interval = refreshTimerInterval;
            refreshTimer.Start();
        }

        private static void OnRefreshTimerElapsed(Object sender, System.Timers.ElapsedEventArgs e)
        {
            KwtRefresh();
        }

        /// <summary>
        /// Ends the session and returns true when it leaves. A second call during a running quit
        /// returns false at once. When CheckSlots reports unsaved work, all slots are closed before
        /// IntQuit runs. The refresh timer is stopped at the start.
        /// </summary>
        public static bool KwtQuit()
        {
            bool leave = false;
            bool saveAllOrNothing = true;
            bool isNotSaved;

            if (quitRunning)
            {
                return false;
            }
            quitRunning = true;
            KwtBeginTransaction();
            if (kxfFile == null)
            {
                saveAllOrNothing = true;
            }
            isNotSaved = false;
            if (editorSlots != null)
            {
                isNotSaved = !editorSlots.CheckSlots();
            }
            if (isNotSaved)
            {
                if (saveAllOrNothing)
                {
                    leave = true;
                }
                else
                {
                    leave = DialogFactory.OpenConfirmDialog(NLS.Get("TR_91"));
                }
                if (leave)
                {
                    editorSlots!.CloseAllSlots();
                    IntQuit();
                }
                else
                {
                    quitRunning = false;
                }
            }
            else 
            {
                leave = true;
                IntQuit();
            }
            return leave;
        }

        /// <summary>
        /// Writes the registry, clears the package, document and slot fields, resets the quit guard
        /// and terminates the message handler. KwtOpen relies on kxfFile being null afterwards when
        /// it loads the model.
        /// </summary>
        static void IntQuit() 
        {
            kxfFile = null;
            KwtSetRegistrySettings();
            documents = null;
            editorSlots = null;
            kxfFile = null;
            quitRunning = false;
            MessageHandler.Terminate();
        }

        /// <summary>
        /// Changes the global KwtTrace level at once; the new mode is written to the registry at
        /// quit.
        /// </summary>
        public static void KwtToggleTraceMode()
        {
            traceMode = !traceMode;
            if (traceMode)
            {
                KwtTrace.SetLevel(TraceLevel.Verbose);
            }
            else
            {
                KwtTrace.SetLevel(TraceLevel.Error);
            }
        }

        public static bool KwtIsTraceMode()
        {
            return traceMode;
        }

        public static void KwtTellStatus(string message)
        {
            FormKwt.SetStatusText(message);
        }

        /// <summary>
        /// Edits the document's translated title in a dialog. The source title falls back from
        /// current to previous, and so does the old translated title. A change is saved only when
        /// the dialog's result differs from the trimmed old title: old " Haus " trims to "Haus", so
        /// a returned "Haus" cancels and " Haus " saves.
        /// </summary>
        public static bool KwtTranslateTitle(KxfItem kxfItem)
        {
            LoioEntry? loioEntry;
            string? documentKey;
            string? title = string.Empty, oldTitle = string.Empty, trimmedOldTitle = string.Empty;
            string src1, src2, dst1, dst2;
            bool ret = false;

            KwtBeginTransaction();
            documentKey = GetKeyFromSelection(kxfItem);
            if (!string.IsNullOrEmpty(documentKey))
            {
                editorSlots!.CheckSlots();
                documents.TryGetValue(documentKey, out loioEntry);
                if (loioEntry!.GetStatus().IsReadOnly())
                {
                    DialogFactory.OpenInfoDialog(NLS.Get("TR_8"));
                }
                else if (loioEntry.GetStatus().IsOpen())
                {
                    DialogFactory.OpenInfoDialog(NLS.Get("TR_96"));
                }
                else
                {
                    // The title transition is asked of the status object, not the entry; a refused
                    // transition shows TR_01.
                    if (loioEntry.GetStatus().TitleEditTransition())
                    {
                        // An entry that has a title property but nothing to set is cancelled and
                        // ends early, and the timer is restarted before returning.
                        if (loioEntry.HasTitleProperty() && !loioEntry.HasTitleToSet())
                        {
                            DialogFactory.OpenInfoDialog(NLS.Get("TR_97") + "\n" + NLS.Get("TR_98"));
                            loioEntry.CancelTransition();
                            KwtEndTransaction();
                            return ret;
                        }
                        else
                        {
                            src1 = loioEntry.GetTitle(KwtConst.Role.SRC_CURR);
                            src2 = loioEntry.GetTitle(KwtConst.Role.SRC_PREV);
                            dst1 = loioEntry.GetTitle(KwtConst.Role.DST_CURR);
                            dst2 = loioEntry.GetTitle(KwtConst.Role.DST_PREV);
                            if (!string.IsNullOrEmpty(src1))
                            {
                                title = src1;
                            }
                            else
                            {
                                title = src2;
                            }
                            if (!string.IsNullOrEmpty(dst1))
                            {
                                oldTitle = dst1;
                            }
                            else
                            {
                                oldTitle = dst2;
                            }
                            if (!string.IsNullOrEmpty(oldTitle))
                            {
                                trimmedOldTitle = oldTitle.Trim();
                            }
                            oldTitle = FormKwt.OpenTranslateTitleDialog(title, oldTitle);
                            if (oldTitle != null && oldTitle != trimmedOldTitle)
                            {
                                loioEntry.SetTitle(oldTitle);
                                if (!loioEntry.SaveTransition())
                                {
                                    DialogFactory.OpenInfoDialog(NLS.Get("TR_11"));
                                }
                                else
                                {
                                    kxfFile!.UpdateFileSize();
                                    MessageHandler.Message(NLS.Get("TR_100") + documentKey, MessageType.INFO);
                                    trace.Debug(@"KwtTranslateTitle", "TRANSLATING TITLE: " + documentKey);
                                    ret = true;
                                }
                            }
                            else
                            {
                                if (!loioEntry.CancelTransition())
                                {
                                    DialogFactory.OpenInfoDialog(NLS.Get("TR_11"));
                                }
                            }
                            // Runs after both the save and the cancel path.
                            loioEntry.Update();
                        }
                    }
                    else
                    {
                        DialogFactory.OpenInfoDialog(NLS.Get("TR_01"));
                    }
                }
            }
            KwtEndTransaction();
            return ret;
        }

        /// <summary>
        /// Matches UpdateViewDelegate and always returns true. The package data is reloaded only
        /// when IsChanged reports true, and then the model and tree view are rebuilt.
        /// </summary>
        public static bool UpdateView()
        {
            if (kxfFile != null && kxfFile.IsChanged())
            {
                kxfFile.LoadData();
            }
            ModelProvider.Load(kxfFile!);
            FormKwt.UpdateTreeView();
            return true;
        }

        /// <summary>
        /// Hands the current options to the caller as strings, with the timer period in invariant
        /// digits.
        /// </summary>
        public static void KwtGetOptions(out string language, out string userId, out string timerInterval)
        {
            //Registry Settings
            language = interfaceLanguage;
            userId = userID;
            timerInterval = refreshTimerInterval.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        public static void KwtSetOptions(string language, string userId, string timerInterval)
        {
            //Registry Settings
            interfaceLanguage = language;
            userID = userId;
            // Convert.ToInt32 throws on text that is not a number. The value is stored as given
            // and reaches the running timer only at the next KwtEndTransaction.
            refreshTimerInterval = System.Convert.ToInt32(timerInterval, System.Globalization.CultureInfo.InvariantCulture);
            UpdateUi();
        }

        static void UpdateUi()
        {
            SetCurrentUiCulture();
            FormKwt.UpdateUiTexts();
        }

        /// <summary>
        /// Sets the UI culture only on the calling thread, so texts loaded on other threads keep
        /// their own culture.
        /// </summary>
        static void SetCurrentUiCulture()
        {
            System.Globalization.CultureInfo cultureInfo = new System.Globalization.CultureInfo(GetCultureInfoName());
            System.Threading.Thread.CurrentThread.CurrentUICulture = cultureInfo;
        }

        /// <summary>
        /// Maps the stored code to a culture name: "de" gives "de-DE", "ja" gives "ja-JP", and "en"
        /// or any other code such as "fr" gives "en".
        /// </summary>
        static string GetCultureInfoName()
        {
            string cultureInfoName;
            switch (interfaceLanguage)
            {
                case "de":
                    cultureInfoName = "de-DE";
                    break;

                case "en":
                    cultureInfoName = "en";
                    break;

                case "ja":
                    cultureInfoName = "ja-JP";
                    break;

                default:
                    cultureInfoName = "en";
                    break;
            }
            return cultureInfoName;
        }

        /// <summary>
        /// True when no editor slots exist; otherwise whatever the slots report, which may be null.
        /// Quit treats null the same as true.
        /// </summary>
        internal static bool? IsSaved()
        {
            bool? saved = true;
            if (editorSlots != null)
            {
                saved = editorSlots.IsSaved();
            }
            return saved;
        }

        internal static string GetTranslationFileName()
        {
            if (editorSlots != null)
            {
                return editorSlots.GetTranslationFileName();
            }
            return String.Empty;
        }

        /// <summary>
        /// Returns true when the window should stay open and false once a quit has been started.
        /// Unsaved editors block quitting unless the key is exactly Keys.Shift and the user
        /// confirms; Shift combined with another modifier does not match.
        /// </summary>
        internal static bool Quit(Keys key)
        {
            bool result = false;
            bool? saved = IsSaved();
            if (saved == null || saved == true)
            {
                KwtQuit();
            }
            else
            {
                if (key == Keys.Shift)
                {
                    if (DialogFactory.OpenConfirmDialog(NLS.Get("TR_91")))
                    {
                        // Editors close without their close events being handled, then the quit
                        // runs as usual.
                        forceQuit = true;
                        editorSlots!.CloseOpenedAppl();
                        KwtQuit();
                        result = false;
                    }
                    else
                    {
                        result = true;
                    }
                }
                else
                {
                    result = true;
                    DialogFactory.OpenInfoDialog("Please close editor(s) to save changes you made to " + Environment.NewLine + Translate.GetTranslationFileName());
                }
            }
            // Flushes the System.Diagnostics trace listeners on every path, whether or not the
            // quit went ahead.
            Trace.Flush();
            return result;
        }

        #region File Helper Functions

        /// <summary>
        /// Compares extensions ignoring case with the invariant culture: ".PDF" and ".pdf" match. A
        /// null on either side gives false, while two empty strings match.
        /// </summary>
        static bool ExtEquals(string? ext1, string? ext2)
        {
            if ((ext1 == null) || (ext2 == null))
            {
                return false;
            }
            return ext1.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == ext2.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Copies only the top-level files of a folder, overwriting existing files. A missing
        /// source folder throws DirectoryNotFoundException; a single file that fails to copy is
        /// traced and skipped.
        /// </summary>
        static void DirectoryCopy(string sourceDirName, string destDirName)
        {
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);

            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException(
                    "Source directory does not exist or could not be found: " + sourceDirName);
            }

            // If the destination directory doesn't exist, create it.
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            // Get the files in the directory and copy them to the new location.
            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                string temppath = Path.Combine(destDirName, file.Name);
                try
                {
                    file.CopyTo(temppath, true);
                }
                catch (Exception exception)
                {
                    trace.TraceThrowable(@"DirectoryCopy", exception);
                }
            }
        }

        /// <summary>
        /// Joins up to three path parts. Each part is trimmed and one trailing slash is replaced by
        /// the platform separator: " C:\work\ ", "doc1/", "a.png" gives "C:\work\doc1\a.png" on
        /// Windows. A null third part leaves a trailing separator. The result is never null.
        /// </summary>
        static string? FileConcatenateMulti(string? first, string? second, string? third)
        {
            string concatenated = string.Empty;

            if (first != null)
            {
                concatenated = first.Trim();
            }
            if (!string.IsNullOrEmpty(concatenated))
            {
                if (EndWithSlash(concatenated))
                {
                    concatenated = concatenated.Substring(0, concatenated.Length - 1);
                }
                concatenated = concatenated + Path.DirectorySeparatorChar;
            }
            if (second != null)
            {
                concatenated = concatenated + second.Trim();
            }
            if (!string.IsNullOrEmpty(concatenated))
            {
                if (EndWithSlash(concatenated))
                {
                    concatenated = concatenated.Substring(0, concatenated.Length - 1);
                }
                concatenated = concatenated + Path.DirectorySeparatorChar;
            }

            if (third != null)
            {
                concatenated += third.Trim();
            }
            return concatenated;
        }

        /// <summary>
        /// Accepts both slash kinds; the case-insensitive comparison has no effect on these
        /// characters.
        /// </summary>
        static bool EndWithSlash(string? path)
        {
            if (path == null)
            {
                return false;
            }
            StringComparison comparison = StringComparison.OrdinalIgnoreCase;
            return path.EndsWith(@"\", comparison) || path.EndsWith(@"/", comparison);
        }

        /// <summary>
        /// Replaces or appends the extension. A leading dot in newExt is dropped, and the path is
        /// scanned backwards for a dot, stopping at the first separator. "C:\p\pack.kxf" with "BAK"
        /// gives "C:\p\pack.BAK"; "C:\my.dir\pack" gives "C:\my.dir\pack.BAK". A null argument
        /// gives an empty string.
        /// </summary>
        static string? FileChangeExtension(string? path, string? newExt)
        {
            if ((path == null) || (newExt == null))
            {
                return string.Empty;
            }
            string? newPath = null;
            string normNewExt;
            if (newExt.StartsWith(@".", StringComparison.OrdinalIgnoreCase))
            {
                normNewExt = newExt.Substring(1);
            }
            else
            {
                normNewExt = newExt;
            }
            string ch;
            int i = path.Length;
            while (true)
            {
                if (i <= 0)
                {
                    break;
                }
                ch = path[i - 1].ToString();
                if (ch == @".")
                {
                    break;
                }
                if ((ch == @"/") || (ch == @"\"))
                {
                    // A separator before any dot means the file name has no extension; i becomes
                    // -1 after the decrement, and the next pass ends the loop.
                    i = 0;
                }
                i--;
            }
            // i is the index just past the dot, so the substring keeps the dot: "file." gives
            // "file.BAK".
            if (i > 0)
            {
                newPath = path.Substring(0, i) + normNewExt;
            }
            else
            {
                newPath = path + @"." + normNewExt;
            }
            return newPath;
        }

        /// <summary>
        /// Copies with overwrite and reports failure as false instead of throwing; the exception is
        /// traced.
        /// </summary>
        static bool FileCopy(string source, string destination)
        {
            bool ret = false;
            try
            {
                System.IO.File.Copy(source, destination, true);
                ret = true;
            }
            catch (Exception exception)
            {
                trace.TraceThrowable(@"FileCopy", exception);
            }
            return ret;
        }

        static bool IsReadOnly(string? pPath)
        {
            bool ret = false;

            if (pPath != null)
            {
                FileInfo fileInfo = new FileInfo(pPath);
                ret = fileInfo.IsReadOnly;
            }
            return ret;
        }

        /// <summary>
        /// FileAttributes.Normal clears every attribute, not only read-only. The value returned is
        /// the read-only flag read afterwards, which the callers here do not use.
        /// </summary>
        static bool SetNotReadOnly(string? pPath)
        {
            bool ret = false;
            if (pPath != null)
            {
                File.SetAttributes(pPath, FileAttributes.Normal);

                FileInfo fileInfo = new FileInfo(pPath);
                ret = fileInfo.IsReadOnly;
            }
            return ret;
        }

        #endregion

        #endregion
    }
}
