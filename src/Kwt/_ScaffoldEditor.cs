// TEMPORARY scaffold so the tree compiles while issue 3 is written; the editor work deletes this file.
namespace Microsoft.Office.Interop.Word {
  public interface Application : _Application {}
  public interface _Application { void Quit(ref object a, ref object b, ref object c); }
  public interface Document : _Document { }
  public interface _Document { void Close(ref object a, ref object b, ref object c); bool Saved { get; } Hyperlinks Hyperlinks { get; } string FullName { get; } }
}
namespace Microsoft.Office.Interop.PowerPoint {
  public interface Collection : System.Collections.IEnumerable {}
  public interface Presentation {}
}
namespace Microsoft.Office.Interop.Visio {
  public interface Document {}
}
namespace Kwt {
  abstract class EditorAdapter {
    protected Listener listener; protected KwtTrace trace = KwtTrace.GetInstance("EditorAdapter"); protected bool isOpened;
    public bool IsStill_opened, Close_event_src, Close_event_dst;
    protected const string METH_CLOSE = "Close", METH_GET_HYPERLINKS = "GetHyperlinks", METH_IS_SAVED = "IsSaved";
    public bool IsOpened() { return isOpened; }
    public abstract bool Open(string original, string translation);
    public abstract void Close(string dstShortName);
    public abstract System.Collections.Generic.List<Hyperlink> GetHyperlinks();
    public abstract bool IsEditorOpened();
    public abstract bool? IsSaved();
  }
  static class AdapterFactory {
    public static EditorAdapter GetEditor(string format, string src, string dst, Listener l) { return null; }
  }
  partial class WordAdapter { public override bool Open(string o, string t) { return false; } }
}
