using System.Collections.Generic;
using System.Xml.Serialization;

namespace WebHistorian
{
    /// <summary>
    /// A collection of Module configuration objects.   The ModuleValidator class is composed of a Modules object.
    /// </summary>
    public class Modules : List<Module>
    {
        /// <summary>
        /// An indexer for the list, so the Modules code can get objects "by their IP address/name/something".
        /// </summary>
        /// <param name="name">The name of the item to locate in this list.</param>
        public Module this[string name]
        {
            get
            {
                // Returns the first module whose Name equals name exactly (case-sensitive), or
                // null if none does; a duplicate name after the first is never returned.
                return (this.Find(delegate(Module test) { return test.Name == name; }));
            }
        }
    }
}
