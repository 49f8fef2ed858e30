namespace Kwt
{
    /// <summary>
    /// Picks the document bridge for a document format
    /// </summary>
    static class AdapterFactory
    {
        /// <summary>
        /// Returns the adapter for DOC, PPT and VSD documents, null for any other format
        /// </summary>
        public static EditorAdapter GetEditor(string documentFormat, string srcLang, string dstLang, Listener listener)
        {
            switch (documentFormat)
            {
                case KwtConst.DOC:
                    return new WordAdapter(listener);

                case KwtConst.PPT:
                    return new PowerPointAdapter(listener);

                case KwtConst.VSD:
                    return new VisioAdapter(listener);

                default:
                    return null;
            }
        }
    }
}
