/*
 * Holds one node of a display tree: an icon key, text, description, loio, three kind flags
 * (package, component, component file) and an ordered list of child nodes. Children are appended
 * with AddChild and handed out as a new object array. Equality is structural: two nodes match only
 * when every field and every child matches in order, and the hash uses only the text, so equal
 * nodes always hash alike.
 */
using System;
using System.Collections.Generic;
using System.Linq;



namespace Kwt
{
    class KxfItem
    {
        /// <summary>
        /// Set by the caller and not kept in step with the children list, so it can disagree with
        /// what AddChild has added.
        /// </summary>
        private bool hasChildren;
        private List<KxfItem> children = new List<KxfItem>();

        private bool package;
        private bool component;
        private bool componentFile;

        /// <summary>
        /// Every constructor call overwrites this default, so it only matters for a field read
        /// before construction ends.
        /// </summary>
        private string icon = "INVISIBLE";
        private string text = string.Empty;
        private string description = string.Empty;
        private string loio = string.Empty;

        public KxfItem(bool pHasChildren, string pIcon, string pText, string pLoio, string pDescription, bool pPackage, bool pComponent, bool pComponentFile)
        {
            hasChildren = pHasChildren;
            icon = pIcon;
            text = pText;
            loio = pLoio;
            description = pDescription;
            package = pPackage;
            component = pComponent;
            componentFile = pComponentFile;
        }

        /// <summary>
        /// ToArray copies the list, so changing the returned array leaves this node's children
        /// untouched; the child objects themselves are shared.
        /// </summary>
        public object[] GetChildren()
        {
            return this.children.ToArray();
        }

        public string GetImage()
        {
            return icon;
        }

        public string GetText()
        {
            return text;
        }

        public void AddChild(KxfItem child)
        {
            this.children.Add(child);
        }

        public string GetLoio()
        {
            return loio;
        }

        public string GetDescription()
        {
            return description;
        }

        /// <summary>
        /// Hashes the text, which Equals compares, so equal items hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return text == null ? 0 : text.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as KxfItem);
        }

        /// <summary>
        /// Two items are equal when their flags, icon, text, description, loio and whole child list match
        /// in order.
        /// </summary>
        public bool Equals(KxfItem item)
        {
            bool equals = false;

            // if parameter is null, return false.
            if (Object.ReferenceEquals(item, null))
            {
                return false;
            }

            equals = hasChildren == item.hasChildren &&
                icon == item.icon &&
                text == item.text &&
                description == item.description &&
                package == item.package &&
                component == item.component &&
                componentFile == item.componentFile;
            // A package passes a null loio, which equals only another null loio.
            if (equals)
            {
                equals = loio == item.loio;
            }
            if (equals)
            {
                // SequenceEqual calls the overridden Equals on each child pair, so the comparison
                // recurses through the whole subtree, and the same children in a different order
                // count as unequal.
                equals = children.SequenceEqual(item.children);
            }

            return equals;
        }
    }
}
