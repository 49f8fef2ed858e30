namespace Kwt {
    /// <summary>Provide data for a file of a KA procedure.</summary>
    internal class KxfComponentFile:KxfItem {

        /// <summary>Complete initialization.</summary>
        /// <param name="hasChildren">yes, if item owns children</param>
        /// <param name="image">for GUI representation</param>
        /// <param name="text">for GUI</param>
        /// <param name="description">for GUI</param>
        /// <param name="loio">identify a procedure</param>
        public KxfComponentFile(bool hasChildren, string image, string text, string description, string loio) 
            : base(hasChildren, image, text, loio, description, false, false, true) {
        }
    }
}
