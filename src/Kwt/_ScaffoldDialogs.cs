// TEMPORARY scaffold so the tree compiles while issue 4 is written; the dialogs work deletes this file.
namespace Kwt {
  class FormOptions : System.Windows.Forms.Form { public string Language, UserId, Period; public void SetUiTexts() {} }
  class FormTranslateTitle : System.Windows.Forms.Form { public string Title, NewTitle; public void SetUiTexts() {} }
}
