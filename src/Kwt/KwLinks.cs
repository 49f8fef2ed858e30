using System;
using System.Collections.Generic;

namespace Kwt {
    /// <summary>Supply information about links for given document links table.</summary>
    internal class KwLinks {
        /// <summary>Parse given file (Document Links) for the link and procedure information.</summary>
        /// <param name="path">The full file name and path.</param>
        /// <returns><b>true</b> successful</returns>
        public bool Parse(string path) {
            string METHOD = "Parse";
            trace.Path(METHOD, KwtConst.ENTERED);
            bool result = true;
            try {
                trace.Log(METHOD, "Hyperlinks:");
                // Both loops run over empty arrays, so the links and components lists stay as they
                // were and the path argument is never read.
                foreach (string link in new string[] { }) {
                    links.Add(link);
                    trace.Log(METHOD, link);
                }
                foreach (string component in new string[] { }) {
                    // Components are kept unique; a repeated name is neither added nor traced
                    // again.
                    if (!components.Contains(component)) {
                        components.Add(component);
                        trace.Log(METHOD, component);
                    }
                }
                // The title is never assigned, so it is always null.
                trace.Log(METHOD, "Title: " + title);
            } catch (Exception t) {
                result = false;
                trace.TraceThrowable(METHOD, t);
            }
            trace.Path(METHOD, KwtConst.LEFT);
            return result;
        }
        /// <summary>Supply title of given documents.</summary>
        /// <returns>Title of a single linked document or for a complete procedure.</returns>
        public string GetTitle() {
            return title;
        }
        /// <summary>Supply hyperlinks for a single document.</summary>
        /// <returns>List of hyperlinks.</returns>
        public List<string> GetLinks() {
            // The live list is returned, so callers that modify it change this object's state.
            return links;
        }
        // components for a complete procedure
        /// <summary>Supply components for a KA procedure.</summary>
        /// <returns>Components for a procedure.</returns>
        public List<string> GetComponents() {
            return components;
        }
        // fields

        private string title;
        private readonly List<string> links = new List<string>();
        private readonly List<string> components = new List<string>(); // components of a procedure

        private static readonly KwtTrace trace = KwtTrace.GetInstance(nameof(KwLinks));
    }
}
