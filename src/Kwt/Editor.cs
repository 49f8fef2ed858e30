/*
 * Drives one translation editor for one document entry, and the entry's document type picks the
 * kind: an editor adapter made by AdapterFactory, a process started through the Windows shell with
 * verb fallbacks, or nothing for the HTML type. OpenForTranslation records the start time and
 * opens the editor. IsOpen is polled to see whether the editor has ended, and CloseEditor closes
 * it on request. A translation file written after the start time triggers DoSave, which stores
 * title and hyperlinks between the entry's edit and save transitions; otherwise only the close
 * transition runs, and the slot number goes back to EditorSlots through EditorSlotOnClose.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Kwt
{
  /// <summary>
  /// Passed as the listener to the adapter it creates; HandleCloseEvent and HandleSaveEvent react
  /// to document names that contain this editor's source or translation path.
  /// </summary>
  internal class Editor : Listener
  {
    /// <summary>
    /// Outcome of one LaunchApplication attempt; only LAUNCH_OK stops Launch from trying the next
    /// verb.
    /// </summary>
    private enum KwtError
    {
      SHELL_FAILED,
      LAUNCH_OK,
      FILE_NOT_FOUND
    }

    private static readonly KwtTrace trace = KwtTrace.GetInstance("Editor");

    private const string PRM_WITH = @"""%1""";
    private const string PRM_WITHOUT = @"%1";
    /// <summary>
    /// Shell verbs tried by Launch in the order Translate, Edit, Open; a verb is set only when the
    /// file type registers it.
    /// </summary>
    private const string DO_VERB_OPEN = "Open";
    private const string DO_VERB_EDIT = "Edit";
    private const string DO_VERB_TRANSLATE = "Translate";
    /// <summary>
    /// Appended to the full translation file name, so a.xml is looked for as a.xml.ttx.
    /// </summary>
    private const string TTX_EXT = ".ttx";
    private const string COM_EXT = ".com";
    private const string EXE_EXT = ".exe";

    /// <summary>
    /// Full paths under the entry's kxf path, set in OpenForTranslation; the event handlers match
    /// document names against them by substring.
    /// </summary>
    internal string translationFileName;
    internal string originalFileName;
    private EditorSlots editorSlots;
    private List<Hyperlink> hyperlinks;
    private List<Component> components;
    private List<string> comps;
    internal LoioEntry loioEntry
      ;
    private string title;
    /// <summary>
    /// Process kept from a successful LaunchApplication; IsProcessRunning polls it, and while it is
    /// null the editor counts as not running.
    /// </summary>
    private Process process;
    /// <summary>
    /// Slot number 1 to 3 given by EditorSlots and handed back through EditorSlotOnClose.
    /// </summary>
    private int number;
    /// <summary>
    /// Whether an editor is believed open; IsOpen and CloseEditor return early when it is false.
    /// </summary>
    private bool open;
    /// <summary>
    /// Guards HandleCloseEvent against running again while it is already handling a close.
    /// </summary>
    private bool isCloseEvent;
    private EditorAdapter editorAdapter;
    /// <summary>
    /// Start time of OpenForTranslation in DateTime.Now ticks; IsFileChanged treats a file as
    /// changed only if its last write time is later.
    /// </summary>
    private long referenceTicks;



    public Editor (EditorSlots pEditorSlots, int pNumber)
    {
      editorSlots = pEditorSlots;

      number = pNumber;
    }

    /// <summary>
    /// Returns true only when an editor was opened; OpenSlot keeps this editor in its slot only on
    /// true.
    /// </summary>
    public bool OpenForTranslation (LoioEntry pLoioEntry)
    {
      const string c = "OpenForTranslation";
      trace.Path (c, "->");

      // Taken before the editor starts, so any save the editor makes afterwards counts as a
      // change.
      referenceTicks = DateTime.Now.Ticks;
      loioEntry = pLoioEntry;
      open = false;

      string kxfPath = pLoioEntry.GetKxf ().GetKxfPath ();

      translationFileName = Utils.FileConcatenate (kxfPath, loioEntry.GetTranslationFileName ());
      originalFileName = Utils.FileConcatenate (kxfPath, loioEntry.GetSourceFileName ());

      // Both files must exist before an editor is chosen; a missing one shows the same ED_7
      // message and leaves open false.
      if (!File.Exists(translationFileName))
      {
        trace.Debug (c, "TRANSLATION FILE DOES NOT EXIST: " + translationFileName);
        DialogFactory.OpenInfoDialog (NLS.Get ("ED_7"));
        return false;
      }

      if (!File.Exists(originalFileName))
      {
        trace.Debug (c, "ORIGINAL FILE DOES NOT EXIST: " + originalFileName);
        DialogFactory.OpenInfoDialog (NLS.Get ("ED_7"));
        return false;
      }

      // Document bridge types use an adapter, HTML types are refused with open left false, and all
      // others are started as a process, through the note pad branch when the entry asks for it.
      if (loioEntry.HasDocumentBridge())
      {
        open = OpenEditorAdapter ();
      }
      else if (loioEntry.HasHtmlEditor ())
      {
        DialogFactory.OpenInfoDialog ("Html format for process " + loioEntry.GetEditProcess () + " is not supported");
      }
      else
      {
        open = Launch (loioEntry.HasNotePad ());
      }

      trace.Path (c, "<-");

      return open;
    }

    /// <summary>
    /// Prefers a copy with .ttx appended to the full name when that file exists, otherwise keeps
    /// the name as given; null or empty input is returned unchanged.
    /// </summary>
    private static string ChangeXMLToTTX (string translFileName)
    {
      const string c = "ChangeXMLToTTX";

      string l_ttx_file_name = translFileName;

      if (!string.IsNullOrEmpty (l_ttx_file_name))
      {
        l_ttx_file_name += TTX_EXT;
        if (!File.Exists (l_ttx_file_name))
        {
          l_ttx_file_name = translFileName;
        }
      }

      trace.Debug (c, "<-  open: '" + l_ttx_file_name + "'");
      return l_ttx_file_name;
    }

    /// <summary>
    /// Starts translFileName through the shell and keeps the process on success; origFileName is
    /// only checked for existence and is not passed to the started process.
    /// </summary>
    private KwtError LaunchApplication(string editor, string origFileName, string translFileName, string verb)
    {
      const string LAUNCH_APPLICATION = "LaunchApplication";

      trace.Path(LAUNCH_APPLICATION, "->");
      trace.Debug(LAUNCH_APPLICATION,
          "Editor:" + editor + "/" + "SourceFileName:" + origFileName 
          + "/TranslationFileName:" + translFileName + "Verb:" + verb);

      KwtError error = KwtError.FILE_NOT_FOUND;

      ProcessStartInfo info;
      Process p = null;
      int pid = 0;
            
      // The Edit and Open fallbacks and the note pad pass no source file; only given files must exist.
      if ((!string.IsNullOrEmpty(origFileName) && !File.Exists(origFileName)) || !File.Exists(translFileName))
      {
        DialogFactory.OpenInfoDialog (NLS.Get ("ED_7"));
        return error;
      }

      // With an editor path, that program starts from its own directory with the translation file
      // as argument; without one, the shell opens the translation file by its file association.
      if (!string.IsNullOrEmpty(editor))
      {
        info = new ProcessStartInfo ();
        info.FileName = Path.GetFileName(editor);
        info.WorkingDirectory = Path.GetDirectoryName(editor);
        info.Arguments = translFileName;
      }
      else
      {
        info = new ProcessStartInfo(translFileName);
      }

      // Verbs lists the verbs registered for the type of FileName; an unlisted verb is not set, so
      // the default verb runs instead.
      if (info.Verbs.Contains(verb))
      {
        info.Verb = verb;
      }

      info.WindowStyle = ProcessWindowStyle.Normal;
      // Shell execution is needed for verbs and file associations; ErrorDialog lets the shell show
      // its own error when the start fails.
      info.UseShellExecute = true;
      info.ErrorDialog = true;

      p = new Process();
      p.StartInfo = info;
      try
      {
        if (Utils.ShellStart(ref p)) 
          pid = p.Id;
      }
      catch (Exception ex)
      {
        trace.TraceThrowable(LAUNCH_APPLICATION, ex);
      }

      // A thrown start or a start that created no new process leaves pid at 0 and fails, so the
      // next verb is tried.
      if (pid == 0)
        error = KwtError.SHELL_FAILED;
      else
      {
        error = KwtError.LAUNCH_OK;
        process = p;
      }

      trace.Path(LAUNCH_APPLICATION, "<-");

      return error;
    }

    /// <summary>
    /// Note pad entries get one Open attempt on the translation file. Other entries use the .ttx
    /// copy when present and try Translate, then Edit, then Open, and the first LAUNCH_OK wins.
    /// Each attempt that finds a file missing shows ED_7 itself, so ED_5 can follow one or more of
    /// those messages.
    /// </summary>
    private bool Launch(bool notepad)
    {
      bool launched = false;
      const string LAUNCH = "Launch";
      trace.Path(LAUNCH, "->");

      if (notepad)
      {
        if (LaunchApplication(string.Empty, string.Empty, translationFileName, DO_VERB_OPEN) == KwtError.LAUNCH_OK)
        { 
          launched = true;
        }
        else 
        {
          DialogFactory.OpenInfoDialog(NLS.Get("ED_4"));
        }
      }
      else
      {
        string l_ttx_file_name = ChangeXMLToTTX(translationFileName);

        if (LaunchApplication(string.Empty, originalFileName, l_ttx_file_name, DO_VERB_TRANSLATE) == KwtError.LAUNCH_OK)
        {
          launched = true;
        } 
        else if (LaunchApplication(string.Empty, string.Empty, l_ttx_file_name, DO_VERB_EDIT) == KwtError.LAUNCH_OK)
        {
          launched = true;
        }
        else if (LaunchApplication(string.Empty, string.Empty, l_ttx_file_name, DO_VERB_OPEN) == KwtError.LAUNCH_OK)
        {
          launched = true;
        }
        else
        {
          DialogFactory.OpenInfoDialog(NLS.Get("ED_5"));
        }
      }
            
      trace.Path(LAUNCH, "<-");

      return launched;
    }

    /// <summary>
    /// Refresh drops cached process data before HasExited is read; a thrown exception is traced and
    /// reported as not running, as is a null process.
    /// </summary>
    private bool IsProcessRunning()
    {
      bool isRunning = false;
      const string IS_PROCESS_RUNNING = "IsProcessRunning";
      trace.Path(IS_PROCESS_RUNNING, "->");

      if (process != null)
      {
        try
        {
          process.Refresh();
          if (process.HasExited)
          {
            isRunning = false;
          }
          else 
          {
            isRunning = true;
          }
        }
        catch (Exception ex)
        {
          trace.TraceThrowable (IS_PROCESS_RUNNING, ex);    
        }

      }

      trace.Debug (IS_PROCESS_RUNNING, "   '" + isRunning.ToString() + "'");
      trace.Path (IS_PROCESS_RUNNING, "<-");
      return isRunning;
    }
     
    /// <summary>
    /// Polled to detect that the editor has ended. Once it has, this method saves or closes the
    /// entry, releases the slot and clears open, so it acts beyond a query.
    /// </summary>
    public bool IsOpen()
    {
      bool isOpened = false;
      bool dirty = false;
      const string c = "IsOpen";
      trace.Path(c, "->");

      if (!open)
      {
        return false;
      }

      // For adapters the adapter's own state decides; a closed adapter gets only a close
      // transition, without any change check.
      if (loioEntry.HasDocumentBridge())
      {
        isOpened = editorAdapter.IsEditorOpened();
        if (!isOpened)
        {
          loioEntry.CloseTransition();
          editorSlots.EditorSlotOnClose(number);
          open = false;
        }
        else
        {
          open = true;
        }
      }
      else if (loioEntry.HasHtmlEditor())
      {
        if (!isOpened)
        {
          loioEntry.CloseTransition();
          editorSlots.EditorSlotOnClose(number);
          open = false;
        }
        else
        {
          open = true;
        }
      }
      else if (loioEntry.HasNotePad())
      {
        // For the note pad only the translation file is compared with referenceTicks.
        isOpened = IsProcessRunning();
        if (!isOpened)
        {
          dirty = IsTranslationFileChanged();
          if (dirty)
          {
            DoSave();
          }
          else
          {
            loioEntry.CloseTransition();
          }
          editorSlots.EditorSlotOnClose(number);
          open = false;
        }
        else
        {
          open = true;
        }
      }
      else
      {
        // Other process editors may write the .ttx copy or the translation file; the entry is
        // dirty when the copy exists and was written after the start, or when the translation file
        // was. Example: started at ticks 100, copy written at 150 gives dirty and DoSave.
        isOpened = IsProcessRunning();
        if (!isOpened)
        {
          string l_ttx_file_name = Utils.FileConcatenate (loioEntry.GetKxf().GetKxfPath (),
            loioEntry.GetTranslationFileName()) + TTX_EXT;
          if (!File.Exists(l_ttx_file_name))
          {
            dirty = IsTranslationFileChanged();
          }
          else
          {
            dirty = IsFileChanged(loioEntry.GetTranslationFileName() + TTX_EXT);
            if (!dirty)
            {
              dirty = IsTranslationFileChanged();
            }
          }
          if (dirty)
          {
            DoSave();
            open = false;
          }
          else
          {
            loioEntry.CloseTransition();
          }
          editorSlots.EditorSlotOnClose(number);
          open = false;
        }
        else
        {
          open = true;
        }
      }
      trace.Path (c, open.ToString());
      trace.Path(c, "<-");
      return open;
    }

    /// <summary>
    /// Returns false only for HTML entries or when a started editor is still running after the ED_8
    /// prompt; with no loaded documents or nothing open it returns true at once.
    /// </summary>
    public bool CloseEditor()
    {
      const string CLOSE_EDITOR = "CloseEditor";
      trace.Path(CLOSE_EDITOR, "->");

      Dictionary<string, LoioEntry> dic = Translate.GetDocuments();
      if (null == dic || dic.Count == 0)
      {
        trace.Path(CLOSE_EDITOR, "<-");
        return true;
      }

      if (!open)
      {
        trace.Path(CLOSE_EDITOR, "<-");
        return true;
      }

      // The adapter is closed first; open then mirrors whether it still reports opened, which
      // decides the slot release below.
      if (loioEntry.HasDocumentBridge())
      {
        CloseEditorAdapter();
        open = IsEditorAdapterOpened();
      }
      else if (loioEntry.HasHtmlEditor())
      {
        return false;
      }
      else if (loioEntry.HasNotePad())
      {
        // A running editor gets one prompt to close it; if it is still running afterwards, the
        // close is refused. Once it is closed, a changed translation is saved.
        open = IsProcessRunning();
        if (open)
        {
          DialogFactory.OpenInfoDialog(NLS.Get("ED_8"));
          open = IsProcessRunning();
          if (IsProcessRunning())
          {
            trace.Path(CLOSE_EDITOR, "<-");
            return false;
          }
        }
        if (IsTranslationFileChanged())
        {
          DoSave();
        }
      }
      else
      {
        // Same prompt-and-save sequence as the note pad branch; only the translation file itself
        // is checked for changes here, not its .ttx copy.
        open = IsProcessRunning();
        if (open)
        {
          DialogFactory.OpenInfoDialog(NLS.Get("ED_8"));
          open = IsProcessRunning();
          if (IsProcessRunning())
          {
            trace.Path(CLOSE_EDITOR, "<-");
            return false;
          }
        }
        if (IsTranslationFileChanged())
        {
          DoSave();
        }
      }
      // The close transition and slot release run only when nothing is left open, so an adapter
      // still reporting opened keeps its slot; open is cleared afterwards either way.
      if (!open)
      {
        loioEntry.GetStatus().CloseTransition();
        editorSlots.EditorSlotOnClose(number);
      }
      open = false;

      trace.Path(CLOSE_EDITOR, "<-");
      return true;
    }

    /// <summary>
    /// Runs DoSave between KwtBeginTransaction and KwtEndTransaction; HandleSaveEvent calls it when
    /// the translation document is saved.
    /// </summary>
    internal void DocDstOnPostLocalSave()
    {
      const string DOC_DST_ON_POST_LOCAL_SAVE = "DocDstOnPostLocalSave";
      trace.Path(DOC_DST_ON_POST_LOCAL_SAVE, "->");

      Translate.KwtBeginTransaction();

      DoSave();

      Translate.KwtEndTransaction();

      trace.Path(DOC_DST_ON_POST_LOCAL_SAVE, "<-");
    }

    /// <summary>
    /// Closes the adapter inside a transaction and clears open, so the next IsOpen returns false at
    /// once and CheckSlots frees the slot.
    /// </summary>
    private void DocOnPostClose()
    {
      const string DOC_ON_POST_CLOSE = "DocOnPostClose";
      trace.Path(DOC_ON_POST_CLOSE, "->");

      Translate.KwtBeginTransaction();

      CloseEditorAdapter();

      open = false;

      Translate.KwtEndTransaction();

      trace.Path(DOC_ON_POST_CLOSE, "<-");
    }

    /// <summary>
    /// Returns true only when the entry has hyperlinks and extraction leaves a non-empty hyperlinks
    /// list. title is reset first, so it stays empty when nothing sets it.
    /// </summary>
    private bool ExtractHyperlinksAndTitle()
    {
      bool pass = false;
      const string EXTRACT_HYPERLINKS_AND_TITLE = "ExtractHyperlinksAndTitle";
      trace.Path(EXTRACT_HYPERLINKS_AND_TITLE, "->");

      List<string> list = null;

      title = string.Empty;

      if (loioEntry.HasHyperlink())
      {
        if (loioEntry.HasHtmlEditor())
        {
          // The file yields links followed by the title as last element, and fills comps as a side
          // effect, so it must run before ListToComponentList. Example: links a, b and title T
          // give [a, b, T], hyperlinks a and b, title T.
          list = ExtractHyperlinksAndTitleFromFile(translationFileName);
          hyperlinks = ListToHyperlinkList(list);
          components = ListToComponentList(comps);
          // list is null when parsing failed; then there is no title in it.
          int count = list == null ? 0 : list.Count;
          if (count > 0)
            title = list.ElementAt(count - 1);
          // An empty parsed title falls back to the title stored in the entry.
          if (string.IsNullOrEmpty(title))
          {
            title = loioEntry.GetTitle();
          }
        }
        else if (loioEntry.HasDocumentBridge())
        {
          title = loioEntry.GetTitle();
          hyperlinks = editorAdapter.GetHyperlinks();
        }
        else
        {
          MessageHandler.Message ("No hyperlink handling defined for documents of this type", MessageType.WARNING, true);
        }
        if (hyperlinks == null || hyperlinks.Count == 0)
        {
          pass = false;
        }
        else
        {
          pass = true;
        }
      }

      trace.Path(EXTRACT_HYPERLINKS_AND_TITLE, "<-");

      return pass;
    }

    /// <summary>
    /// Moves the entry to content edit, stores title and hyperlinks, then moves it to saved. The
    /// title is written only when extraction passed; hyperlinks whenever the list exists, even when
    /// empty. A failed write only shows a message, and SaveTransition still runs.
    /// </summary>
    private void DoSave()
    {
      const string DO_SAVE = "DoSave";
      trace.Path(DO_SAVE, "->");

      loioEntry.ContentEditTransition();

      if (ExtractHyperlinksAndTitle() && !loioEntry.SaveTitle(title)) 
        MessageHandler.Message(NLS.Get("ED_10"));

      if (hyperlinks != null && !loioEntry.GetKxf().WriteHyperlinks (loioEntry.GetLoio(), loioEntry.GetPhio(true).GetPhio(), hyperlinks, components))
        MessageHandler.Message(NLS.Get ("ED_11"));

      loioEntry.SaveTransition();

      trace.Path(DO_SAVE, "<-");
    }
        
    /// <summary>
    /// Returns null after a warning when parsing fails; comps then keeps whatever it held before.
    /// </summary>
    private List<string> ExtractHyperlinksAndTitleFromFile(string file)
    {
      const string c = "ExtractHyperlinksAndTitleFromFile";
      trace.Path(c, "->");

      List<string> kwLinks = null;
      KwLinks kwLinksParser = new KwLinks();

      if (kwLinksParser.Parse(file))
      {
        kwLinks = kwLinksParser.GetLinks ();
        kwLinks.Add (kwLinksParser.GetTitle ());
        comps = kwLinksParser.GetComponents();
      }
      else
        MessageHandler.Message (NLS.Get ("ED_13"), MessageType.WARNING, true);

      trace.Path(c, "<-");
      return kwLinks;
    }

    /// <summary>
    /// Drops the last element, which holds the title: three entries give two hyperlinks, while zero
    /// or one entry or a null list give an empty list.
    /// </summary>
    private static List<Hyperlink> ListToHyperlinkList (List<string> list)
    {
      List<Hyperlink> hyperlinks = new List<Hyperlink> ();
      if (list != null) {
        int count = list.Count;
        if (count > 1) {
          for (int i = 0; i < count - 1; i++) {
            hyperlinks.Add (new Hyperlink (list.ElementAt (i)));
          }
        }
      }
      return hyperlinks;
    }
    /// <summary>
    /// Converts every entry, as this list carries no title; null gives an empty list.
    /// </summary>
    private static List<Component> ListToComponentList (List<string> list)
    {
      List<Component> components = new List<Component> ();
      if (list != null) {
        var count = list.Count;
        for (int i = 0; i < count; i++) {
          components.Add (new Component (list.ElementAt (i)));
        }
      }
      return components;
    }

    /// <summary>
    /// Passes this editor as the listener. A failing factory is traced and leaves editorAdapter
    /// unset, so the method returns false without opening anything.
    /// </summary>
    private bool OpenEditorAdapter ()
    {
      bool editorOpened = false;
      if (loioEntry != null)
      {
        try
        {
          editorAdapter = AdapterFactory.GetEditor (
            loioEntry.GetDocumentFormat (),
            loioEntry.GetKxf ().GetSrcLang (),
            loioEntry.GetKxf ().GetDstLang (),
            this);
        }
        catch (Exception ex)
        {
          trace.TraceThrowable ("OpenEditorAdapter", ex);
        }
      }

      if (editorAdapter != null)
        editorOpened = editorAdapter.Open (originalFileName, translationFileName);

      return editorOpened;
    }

    /// <summary>
    /// The close transition runs whenever an entry exists, even without an adapter; the adapter is
    /// closed by the short translation file name.
    /// </summary>
    public void CloseEditorAdapter ()
    {
      if (loioEntry != null)
      {
        loioEntry.CloseTransition ();

        if (editorAdapter != null)        
          editorAdapter.Close (loioEntry.GetTranslationFileNameShort ());
      }
    }

    /// <summary>
    /// True only while the adapter is still opened and neither close-event flag is set;
    /// HandleCloseEvent sets those flags around DocOnPostClose, so a close already in progress is
    /// not repeated.
    /// </summary>
    public bool CanCloseEditorAdapter ()
    {
      bool can_close = false;

      if (editorAdapter != null)
        can_close = editorAdapter.IsStill_opened && 
          !editorAdapter.Close_event_dst &&
          !editorAdapter.Close_event_src;

      return can_close;
    }

    public bool IsEditorAdapterOpened ()
    {
      bool opened = false;
      if (editorAdapter != null)
        opened = editorAdapter.IsOpened ();
      return opened;
    }
    /// <summary>
    /// With no adapter this falls back to !IsOpen(), which can itself save or close the entry and
    /// free the slot when the started editor has ended.
    /// </summary>
    public bool? IsEditorAdapterSaved()
    {
      bool? saved = true;
      if (editorAdapter != null)
        saved = editorAdapter.IsSaved ();
      else
        saved = !IsOpen ();

      return saved;
    }

    /// <summary>
    /// Matches the closed document by substring, source path first; the matching close-event flag
    /// is set only while DocOnPostClose runs. Closes are ignored during a forced quit.
    /// </summary>
    public void HandleCloseEvent(string docName)
    {
      if (Translate.forceQuit || isCloseEvent || docName == null)
        return;

      isCloseEvent = true;

      if (docName.Contains(originalFileName))
      {
        editorAdapter.Close_event_src = true;
        DocOnPostClose();
        editorAdapter.Close_event_src = false;
      }
      else if (docName.Contains(translationFileName))
      {
        editorAdapter.Close_event_dst = true;
        DocOnPostClose();
        editorAdapter.Close_event_dst = false;
      }

      isCloseEvent = false;
    }

    /// <summary>
    /// Only saves of the translation document trigger DocDstOnPostLocalSave; source saves are
    /// ignored.
    /// </summary>
    public void HandleSaveEvent (string docName)
    {
      if (docName == null) return;

      if (docName.Contains (translationFileName))
        DocDstOnPostLocalSave ();
    }

    private bool IsTranslationFileChanged ()
    {
      return IsFileChanged (loioEntry.GetTranslationFileName ());
    }

    /// <summary>
    /// Resolves pFileName under the kxf path. A read error leaves the time at 0, which is never
    /// later than referenceTicks, so the file counts as unchanged; a missing file likewise yields
    /// an early default time.
    /// </summary>
    private bool IsFileChanged (string pFileName)
    {
      long modifiedFileTicks = 0;
      try
      {
        modifiedFileTicks = File.GetLastWriteTime (Utils.FileConcatenate (loioEntry.GetKxf ().GetKxfPath (), pFileName)).Ticks;
      }
      catch (Exception ex)
      {
        trace.TraceThrowable("IsFileChanged", ex);
      }
      return referenceTicks < modifiedFileTicks;
    }

  }
}
