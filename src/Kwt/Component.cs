/*
 * Holds a name fixed at construction in a readonly field and returned by GetName.
 */
namespace Kwt {
    /// <summary>Store component name.</summary>
    internal class Component {
        public Component(string pName) {
            name = pName;
        }
        public string GetName() {
            return name;
        }

        // fields

        private readonly string name;

    }
}
