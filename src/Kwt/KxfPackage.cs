/*
 * Builds a package node: a KxfItem with a null loio and only the package flag set.
 */
namespace Kwt
{
    class KxfPackage : KxfItem
    {
        public KxfPackage(bool hasChildren, string image, string text, string description)
            : base(hasChildren, image, text, null, description, true, false, false)
        {
        }
    }
}
