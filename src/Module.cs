using System.Xml.Serialization;

namespace WebHistorian
{
    /// <summary>
    /// Describes rules for checking the product db created by a firmware module.   The rule set, analysis type, and configuration
    /// information is all defined in the .xml validator configuration file.
    /// </summary>
    public class Module
    {
        /// <summary>
        /// Read from the module's name attribute; the string indexer on Modules matches against
        /// this value exactly.
        /// </summary>
        private string name;
        /// <summary>
        /// Bound to the validationrules element; every validationrule child is deserialized as an
        /// XPathValidationRule.
        /// </summary>
        private XPathValidationRules rules;

        // This "Name" property is an example of an attribute that is bound to the "Module" XmlNode.
        [XmlAttribute("name")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        // Expose the "validation rules" as a child-element of the module element.
        [XmlArray("validationrules")]
        [XmlArrayItem("validationrule")]
        public XPathValidationRules Rules
        {
            get { return this.rules; }
            set { this.rules = value; }
        }
    }

} //end of Module
