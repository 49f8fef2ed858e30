namespace Kwt { 
    /// <summary>
    /// implements Property handling
    /// </summary>
    internal class Property {
        private string name;
        private string value;
        private string info;

        /// <summary>
        /// constructor
        /// </summary>
        public Property (string pName, string pValue, string pInfo) {
            name = pName;
            value = pValue;
            info = pInfo;
        }

        /// <summary>
        /// getter
        /// </summary>
        public string GetName () {
            return name;
        }

        /// <summary>
        /// getter
        /// </summary>
        public string GetValue () {
            return value;
        }

        /// <summary>
        /// setter, needed for browsing by page
        /// </summary>
        public void SetValue (string pValue) {
            value = pValue;
        }

        /// <summary>
        /// getter
        /// </summary>
        public string GetInfo () {
            return info;
        }
    }
}
