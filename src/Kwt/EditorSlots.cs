using System;
using System.Collections.Generic;
using System.Linq;

namespace Kwt
{
  /// <summary>
  /// Definition of 3 editor slots
  /// A slot is a synchronous place where an object of type 'Editor' is stored
  /// Up to three editors can be opened at the same time for translation
  /// </summary>
  internal class EditorSlots
  {
    /// <summary>
    /// Slots fill in order 1, 2, 3; each Editor knows its number and clears its own slot through
    /// EditorSlotOnClose.
    /// </summary>
    private Editor editorSlot1;
    private Editor editorSlot2;
    private Editor editorSlot3;
    private KwtTrace trace = KwtTrace.GetInstance("EditorSlots");

    /// <summary>
    /// Open one of the 3 possible editor slots
    /// 
    /// Building an editor object and storing it in the first free slot.
    /// </summary>
    /// <param name="loioEntry">The data object that shall be connected to the editor</param>
    /// <returns>boolean checking the openning process</returns>
    public bool OpenSlot(LoioEntry loioEntry)
    {
      bool returnValue = true;
      const string c = "OpenSlot";
      trace.Path(c, "->");

      if (this.editorSlot1 == null)
      {
        this.editorSlot1 = new Editor(this, 1);
        // When opening fails, the slot is cleared so the next OpenSlot can reuse it.
        if (!editorSlot1.OpenForTranslation(loioEntry))
        {
          returnValue = false;
          this.editorSlot1 = null;
        }
      }
      else
      {
        if (this.editorSlot2 == null)
        {
          this.editorSlot2 = new Editor(this, 2);
          if (!this.editorSlot2.OpenForTranslation(loioEntry))
          {
            returnValue = false;
            this.editorSlot2 = null;
          }
        }
        else
        {
          if (editorSlot3 == null)
          {
            editorSlot3 = new Editor(this, 3);
            if (!editorSlot3.OpenForTranslation(loioEntry))
            {
              returnValue = false;
              editorSlot3 = null;
            }
          }
          else
          {
            DialogFactory.OpenInfoDialog(NLS.Get("ES_1"));
            returnValue = false;
          }
        }
      }
      this.trace.Path(c, "<-");
      return returnValue;
    }

    /// <summary>
    /// Close all three editor slots
    /// 
    /// Possibly give user a chance to save data when closing.
    /// </summary>
    /// <returns>true when every editor closed</returns>
    public bool CloseAllSlots()
    {
      bool closed = false;
      bool anyNotClosed = false;
      const string c = "CloseAllSlots";
      trace.Path(c, "->");

      if (this.editorSlot1 != null)
      {
        closed = this.editorSlot1.CloseEditor();
        anyNotClosed |= !closed;
        // A slot whose editor refused to close keeps it, so it is still tracked.
        if (closed)
        {
          this.editorSlot1 = null;
        }
      }
      if (this.editorSlot2 != null)
      {
        closed = this.editorSlot2.CloseEditor();
        anyNotClosed |= !closed;
        if (closed)
        {
          this.editorSlot2 = null;
        }
      }
      if (this.editorSlot3 != null)
      {
        closed = this.editorSlot3.CloseEditor();
        anyNotClosed |= !closed;
        if (closed)
        {
          this.editorSlot3 = null;
        }
      }
      this.trace.Path(c, "<-");
      return !anyNotClosed;
    }

    /// <summary>
    /// Controling the existance of an editor object in one of the three editor slots
    /// 
    /// Going linear trough the editor slots, checking if the editor is closed and then setting back the slot.
    /// </summary>
    /// <returns>boolean with information if an editor slott existed</returns>
    public bool CheckSlots()
    {
      bool returnValue = true;

      // Every slot is checked even after one is found open; the result is true only when no slot
      // is still open.
      if (this.editorSlot1 != null)
      {
        if (this.editorSlot1.IsOpen() == false)
        {
          this.editorSlot1 = null;
          // Each closed slot triggers an update of every loaded document entry.
          UpdateAll();
        }
        else
        {
          returnValue = false;
        }
      }

      if (this.editorSlot2 != null)
      {
        if (this.editorSlot2.IsOpen() == false)
        {
          this.editorSlot2 = null;
          UpdateAll();
        }
        else
        {
          returnValue = false;
        }
      }

      if (this.editorSlot3 != null)
      {
        if (this.editorSlot3.IsOpen() == false)
        {
          this.editorSlot3 = null;
          UpdateAll();
        }
        else
        {
          returnValue = false;
        }
      }

      return returnValue;
    }

    /// <summary>
    /// Function for updating all clients
    /// 
    /// Updates every loaded document entry.
    /// </summary>
    private static void UpdateAll()
    {
      Dictionary<string, LoioEntry> dictionary = Translate.GetDocuments();
      if (dictionary != null)
      {
        foreach (LoioEntry loioEntry in dictionary.Values)
        {
          loioEntry.Update();
        }
      }
    }

    /// <summary>
    /// Local function, that sets an editor slot back.
    /// </summary>
    /// <param name="number">Number of the slot, which shall be rested</param>
    public void EditorSlotOnClose(int number)
    {
      const string c = "EditorSlotOnClose";
      trace.Path(c, "->");
      trace.Debug(c, "Slot number: " + number);

      switch (number)
      {
        case 1:
          this.editorSlot1 = null;
          break;

        case 2:
          this.editorSlot2 = null;
          break;

        case 3:
          this.editorSlot3 = null;
          break;

        default:
          trace.Debug(c, "Invalide slot number: " + number);
          break;
      }

      trace.Path(c, "<-");
    }

    /// <summary>
    /// Closes the Word, PowerPoint or Visio adapter of each slot that is still open and not already
    /// handling a close event; editors started as a process are left alone.
    /// </summary>
    /// <remarks>only called from KWTranslator-Close-procedure</remarks>
    public void CloseOpenedAppl()
    {
      // A slot is only handled when its adapter is still open and not already handling a close
      // event for the source or translation.
      if (this.editorSlot1 != null && this.editorSlot1.CanCloseEditorAdapter())
      {
        if (this.editorSlot1.IsEditorAdapterOpened())
        {
          this.editorSlot1.CloseEditorAdapter();
        }

        if (!this.editorSlot1.IsEditorAdapterOpened())
        {
          this.editorSlot1 = null;
        }
      }

      if (this.editorSlot2 != null && this.editorSlot2.CanCloseEditorAdapter())
      {
        if (this.editorSlot2.IsEditorAdapterOpened())
        {
          this.editorSlot2.CloseEditorAdapter();
        }

        if (!this.editorSlot2.IsEditorAdapterOpened())
        {
          this.editorSlot2 = null;
        }
      }

      if (this.editorSlot3 != null && this.editorSlot3.CanCloseEditorAdapter())
      {
        if (this.editorSlot3.IsEditorAdapterOpened())
        {
          this.editorSlot3.CloseEditorAdapter();
        }

        if (!this.editorSlot3.IsEditorAdapterOpened())
        {
          this.editorSlot3 = null;
        }
      }
    }

    /// <summary>
    /// Check, if the open documents need a save.
    /// </summary>
    /// <returns>bool with an esteemation if the all open documents are saved</returns>
    public bool? IsSaved()
    {
      bool? result = true;

      if (this.editorSlot1 != null)
      {
        result = this.editorSlot1.IsEditorAdapterSaved();
      }

      // Checking stops at the first slot that is not saved, so a null (unknown) or false result is
      // returned as is.
      if ((result == true) && (this.editorSlot2 != null))
      {
        result = this.editorSlot2.IsEditorAdapterSaved();
      }

      if ((result == true) && (this.editorSlot3 != null))
      {
        result = this.editorSlot3.IsEditorAdapterSaved();
      }

      return result;
    }

    /// <summary>
    /// Determine the names of translation files opened for edit
    /// </summary>
    /// <returns>a string list of file names</returns>
    internal string GetTranslationFileName()
    {
      // Each name ends with a newline; an empty string means no slots are in use.
      string names = "";

      if (editorSlot1 != null)
      {
        names = editorSlot1.loioEntry.GetTranslationFileNameShort() + Environment.NewLine;
      }

      if (editorSlot2 != null)
      {
        names = names + editorSlot2.loioEntry.GetTranslationFileNameShort() + Environment.NewLine;
      }

      if (editorSlot3 != null)
      {
        names = names + editorSlot3.loioEntry.GetTranslationFileNameShort() + Environment.NewLine;
      }

      return names;
    }
  }
}
