/*
 * Holds one phio of a document: its role, identifiers, format, path, state, title, hyperlinks,
 * properties and the ordered list of file components. Init fills it from parsed data. The title
 * lives in a DESCRIPTION property that is written back through the owning KxfFile. The component
 * list is handed out as is, so callers such as LoioEntry change it in place.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;


namespace Kwt
{
    class PhioEntry
    {
        private KxfFile kxfFile;

        private KwtConst.Role role;
        private string phio;

        private string phioGuid;
        private string phioClass;

        private string documentFormat;
        private string title;
        /// <summary>
        /// Never replaced by Init, so an entry starts with no files and gains them only through
        /// Add.
        /// </summary>
        private List<PhioFile> components = new List<PhioFile>();
        private List<Hyperlink> hyperlinks = new List<Hyperlink>();
        private List<Property> properties= new List<Property>();
        private string path;
        private string state;

        private KwtTrace trace = KwtTrace.GetInstance("PhioEntry");


        /// <summary>
        /// Maps the role name and stores the data. DST_PREV sets the role but returns false before
        /// anything else is stored, which leaves the other fields at their defaults. An
        /// unrecognised name leaves the role unchanged and still returns true.
        /// </summary>
        public bool Init(string pPhio,
            string pRoleName,
            string pPhioGuid,
            string pPhioClass,
            string pDocumentFormat,
            string pTitle,
            string pPath,
            string pState,
            List<Hyperlink> pHyperlinks,
            List<Property> pProperties,
            KxfFile pKxfFile)
        {
            if (pRoleName == "DST_CURR")
            {
                this.role = KwtConst.Role.DST_CURR;
            }
            else if (pRoleName == "SRC_CURR")
            {
                this.role = KwtConst.Role.SRC_CURR;
            }
            else if (pRoleName == "SRC_PREV")
            {
                this.role = KwtConst.Role.SRC_PREV;
            }
            else if (pRoleName == "DST_PREV")
            {
                this.role = KwtConst.Role.DST_PREV;
                return false;
            }
            this.kxfFile = pKxfFile;
            this.phio = pPhio;
            this.phioGuid = pPhioGuid;
            this.phioClass = pPhioClass;
            this.documentFormat = pDocumentFormat;
            this.state = pState;
            this.path = pPath;
            this.title = pTitle;
            this.hyperlinks = pHyperlinks;
            // Stored by reference, so properties that SetTitle adds also appear in the list the
            // caller passed in.
            this.properties = pProperties;
            return true;
        }

        public string GetState()
        {
            return state;
        }
        public void SetState(string pState)
        {
            state = pState;
        }

        public string GetPath()
        {
            return path;
        }

        public string GetPhio()
        {
            return phio;
        }

        /// <summary>
        /// A non-empty DESCRIPTION property, where SetTitle stores the title, comes first; then the
        /// title read with the phio, then an empty string.
        /// </summary>
        public string GetTitle()
        {
            foreach(Property prop in properties)
            {
                if (prop.GetName() == "DESCRIPTION" && !String.IsNullOrEmpty(prop.GetValue()))
                {
                    return prop.GetValue();
                }
            }
            if (!String.IsNullOrEmpty(title))
            {
                return title;
            }
            return string.Empty;
        }

        /// <summary>
        /// An existing DESCRIPTION is updated, a missing one is added; either way the properties
        /// are written through, into a new property section when the phio has none.
        /// </summary>
        public bool SetTitle(string loio, string pTitle)
        {

            bool ok = true;
            string methodName = "SetTitle";
            trace.Path(methodName, "->");
            trace.Debug(methodName, "Title: '" + pTitle + "'");
            foreach(Property prop in properties)
            {
                if (prop.GetName() == "DESCRIPTION")
                {
                    prop.SetValue(pTitle);
                    ok = this.kxfFile.WritePhioProperties(loio, phio, properties);
                    trace.Debug(methodName, "setTitle: '" + ok.ToString() + "'");
                    trace.Path(methodName, "<-");
                    return ok;
                }
            }
            // Reached only when no DESCRIPTION property exists yet. The new one is appended and
            // written with the rest.
            properties.Add(new Property("DESCRIPTION", pTitle, string.Empty));
            ok = this.kxfFile.WritePhioProperties(loio, phio, properties);
            trace.Debug(methodName, "Title: '" + title + "'");
            trace.Path(methodName, "<-");
            return ok;
        }

        public string GetDocumentFormat()
        {
            return documentFormat;
        }

        public PhioFile Add(string fileName, string fileFormat, string shortName)
        {
            PhioFile newFile = new PhioFile(fileName, fileFormat, shortName);
            components.Add(newFile);
            return newFile;
        }

        /// <summary>
        /// Returns the first file marked PRIM, else the first file, else an empty string. For
        /// example, [b, a PRIM] gives "a", and [b, c] gives "b".
        /// </summary>
        public string GetPrimFileName()
        {
            foreach(PhioFile file in components)
            {
                if (file.GetFileFormat() == "PRIM")
                {
                    return file.GetFileName();
                }
            }
            if (components.Count > 0)
            {
                PhioFile file = components.ElementAt(0);
                if (file != null)
                {
                    return file.GetFileName();
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Needs an exact, case-sensitive match with the stored name. A null name returns null
        /// without searching.
        /// </summary>
        public PhioFile GetFile(string fileName)
        {
            if (fileName == null)
            {
                return null;
            }
            foreach (PhioFile cf in components)
            {
                if (fileName == cf.GetFileName())
                {
                    return cf;
                }
            }
            return null;
        }

        public KwtConst.Role GetRole()
        {
            return role;
        }

        /// <summary>
        /// Returns the live list; Clear, Remove and reordering by callers act on this entry
        /// directly.
        /// </summary>
        public List<PhioFile> GetComponents()
        {
            return components;
        }
    }
}
