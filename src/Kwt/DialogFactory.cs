using System;
using System.Windows.Forms;

namespace Kwt
{
  /// <summary>
  /// Dialog factory for all message boxes.
  /// </summary>
  internal static class DialogFactory
  {
    public static DialogResult OpenAskToSaveDialog (string pFileName)
    {
      string str = "Do you want to save changes you made to " + Environment.NewLine + pFileName + "?";
      DialogResult dr;

      // A 1x1 top-most owner form keeps the question in front of the external editor windows;
      // disposing it also closes it.
      using(Form f = new Form())
      {
        f.Size = new System.Drawing.Size(1, 1);
        f.StartPosition = FormStartPosition.CenterScreen;
        f.Show ();
        f.Focus ();
        f.BringToFront ();
        f.TopMost = true;

        dr = MessageBox.Show(f, str, NLS.Get ("HL_12"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
      }

      return dr;
    }


  /// <summary>
  /// Display an error message.
  /// Method can only be called from the context of application main thread.
  /// </summary>
  /// <param name="message"> the message to display</param>
    public static void OpenErrorDialog (string message)
    {
      MessageBox.Show(message, NLS.Get ("HL_12"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
    }


    /// <summary>
    /// Display a message.
    /// Method can only be called from the context of application main thread.
    /// </summary>
    /// <param name="message"> the message to display</param>
    public static void OpenInfoDialog (string message)
    {
      MessageBox.Show(message, NLS.Get ("HL_12"), MessageBoxButtons.OK, MessageBoxIcon.Information);
    }


    /// <summary>
    /// Display a message.
    /// Method can only be called from the context of application main thread.
    /// </summary>
    /// <param name="message"> the message to display</param>
    public static void OpenWarningDialog (string message)
    {
      MessageBox.Show(message, NLS.Get ("HL_12"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }


    /// <summary>
    /// KWT Confirmation dialog
    /// 
    /// Displays a user dialog for confirmation of a particular action.
    /// </summary>
    /// <param name="message">Message to be displayed in the dialog</param>
    /// <returns>true, if the answer Yes is selected from the dialog, false if any other is clicked</returns>
    public static bool OpenConfirmDialog (string message)
    {
      // Cancel or closing the box counts as No, because only Yes returns true.
      return MessageBox.Show(message,  NLS.Get ("HL_12"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
    }


    /// <summary>
    /// KWT About Dialog
    /// 
    /// Opens a dialog box with some details about the KWT Translator Tool.
    /// </summary>
    public static void OpenAboutDialog ()
    {
      MessageBox.Show(NLS.Get ("ABOUT_DLG_MSG1") 
        + Environment.NewLine + NLS.Get ("ABOUT_DLG_MSG2")
        + Environment.NewLine
        + Environment.NewLine + NLS.Get ("ABOUT_DLG_MSG3")
        + Environment.NewLine + NLS.Get ("ABOUT_DLG_MSG4") + " " + KwtConst.APPL_RELEASE + KwtConst.APPL_VERSION
        + Environment.NewLine + NLS.Get ("ABOUT_DLG_MSG5")
        + Environment.NewLine
        + Environment.NewLine + NLS.Get ("ABOUT_DLG_MSG6"), NLS.Get ("ABOUT_DLG_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Information);
    }
  }
}
