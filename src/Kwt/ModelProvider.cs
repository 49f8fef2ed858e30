using System;
using System.Collections.Generic;
using System.Linq;

namespace Kwt
{
    /// <summary>
    /// Holds the tree shown for the currently loaded package.
    /// </summary>
    static class ModelProvider
    {
        private static List<KxfItem> items = new List<KxfItem>();

        public static List<KxfItem> GetKxfItems()
        {
            return items;
        }

        /// <summary>
        /// A null file, as after a failed load or an ended session, leaves the tree empty. Otherwise
        /// the tree is rebuilt as a single package whose children are one node per loio, each with
        /// its files.
        /// </summary>
        public static List<KxfItem> Load(KxfFile kxfFile)
        {
            items = new List<KxfItem>();
            if (kxfFile == null)
            {
                return items;
            }

            KxfItem package = new KxfPackage(
                true,
                "OPENED",
                kxfFile.GetPathName(),
                kxfFile.GetTitle());

            KxfItem component;
            KxfItem componentFile;
            for (int i = 0; i < kxfFile.GetNumberOfLoios(); i++)
            {
                // Stops early, without adding the package, when the declared count exceeds the
                // loaded loios.
                if (i < 0 || i >= kxfFile.GetLoios().Count)
                {
                    return items;
                }
                LoioEntry loioEntry = kxfFile.GetLoios().ElementAt(i);

                component = new KxfComponent(
                    true,
                    loioEntry.GetStateIcon(),
                    loioEntry.GetTitle(),
                    loioEntry.GetTechnicalName(),
                    loioEntry.GetLoioGuid());

                    // This is null when a loio has neither a DST_CURR nor a SRC_CURR phio; such a
                    // document gets no file nodes.
                    PhioEntry phio = loioEntry.GetPhio(true);
                for (int j = 0; phio != null && j < phio.GetComponents().Count; j++)
                {
                    PhioFile file = phio.GetComponents().ElementAt(j);
                    string image;
                    if (file.GetFileFormat() == "PRIM")
                    {
                        image = "PRIMARY";
                    }
                    else
                    {
                        image = "INVISIBLE";
                    }
                    componentFile = new KxfComponentFile(
                        false,
                        image,
                        file.GetFileName(),
                        file.GetFileName(),
                        loioEntry.GetLoioGuid());
                    component.AddChild(componentFile);
                }
                package.AddChild(component);
            }
            items.Add(package);
            return items;
        }
    }
}
