using System;
using System.Xml.Serialization;

namespace WebHistorian
{
    /// <summary>
    /// top-level xml configuration element
    /// </summary>
    [XmlRootAttribute("modulevalidators")]
    [Serializable]
    public class ModuleValidators
    {
        // This "field member" is one step to expose a collection of XmlNode objects from the XML configurationg file.
        // it is exposed via the "Modules" property.
        private Modules modules;

        /// <summary>
        /// Track the modules to be validated.  When ::Load() is called, the configuration file
        /// will be read into memory and deserialized into an object model.  This is that object model.
        /// </summary>
        [XmlArray("modules")]
        [XmlArrayItem("module")]
        public Modules Modules
        {
            // Stays null when the configuration document has no modules element, so check before
            // indexing.
            get { return modules; }
            set { modules = value; }
        }

        /// <summary>
        /// XmlSerializer requires a public parameterless constructor, so keep this even though it
        /// is empty.
        /// </summary>
        public ModuleValidators()
        {
        }

    } //end of ModuleValidators
}
