namespace Kwt
{

    /// <summary>
    /// Document bridge to an editor program (Word, PowerPoint, Visio): opens the source and the
    /// translation side by side and tells the listener when the translation is saved or a document
    /// is closed.
    /// </summary>
    abstract class EditorAdapter
    {
        #region FIELDS

        protected const string METH_CLOSE          = "Close";
        protected const string METH_GET_HYPERLINKS = "GetHyperlinks";
        protected const string METH_IS_SAVED       = "IsSaved";

        /// <summary>
        /// Told about every save and close of the documents
        /// </summary>
        protected Listener listener;

        protected KwtTrace trace;

        /// <summary>
        /// True from a successful Open until the editor program is quit
        /// </summary>
        protected bool isOpened;

        /// <summary>
        /// Set when both documents are open in the editor
        /// </summary>
        public bool IsStill_opened;

        /// <summary>
        /// Set while the listener handles the close of the source document
        /// </summary>
        public bool Close_event_src;

        /// <summary>
        /// Set while the listener handles the close of the destination document
        /// </summary>
        public bool Close_event_dst;

        #endregion FIELDS


        #region METHODS

        protected EditorAdapter(Listener pListener)
        {
            this.listener = pListener;
            this.trace    = KwtTrace.GetInstance(this.GetType().Name);
        }

        public bool IsOpened()
        {
            return this.isOpened;
        }

        /// <summary>
        /// Starts the editor and opens the original read-only and the translation beside it
        /// </summary>
        /// <param name="original">Full path of the source document</param>
        /// <param name="translation">Full path of the destination document</param>
        /// <returns>True if both documents are open, false otherwise</returns>
        public abstract bool Open(string original, string translation);

        public abstract void Close(string dstShortName);

        public abstract System.Collections.Generic.List<Hyperlink> GetHyperlinks();

        public abstract bool IsEditorOpened();

        public abstract bool? IsSaved();

        #endregion METHODS
    }
}
