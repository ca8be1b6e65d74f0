using System.Collections.Generic;
using System.Xml.Serialization;

namespace WebHistorian
{
    /// <summary>
    /// A single validation rule.  A collection of rules are defined in the configuration file and this class is the in-memory
    /// class used to store and interract with the configuration data inside the application.  Use the IsPassed property once
    /// the ValidationManager ::PerformModuleValidations() function has been called.
    /// </summary>
    public class ValidationRule
    {
        private ValidationParams validationParams;
        private string name;

        //passing or failing means nothing if the validation rule is not applied first.  This boolean is readable
        //to get the result from the application of a rule.
        private bool isPassed;


        // Expose a list of ValidationParam objects from the xml configuration file to the test application here.
        [XmlArray("validationparams")]
        [XmlArrayItem("validationparam")]
        public ValidationParams ValidationParams
        {
            get { return this.validationParams; }
            set { this.validationParams = value; }
        }

        // The name of the validation rule.
        [XmlAttribute("name")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }


        //PUBLIC PROPERTIES FOR THIS CLASS
        //////////////////////////////////////////////////////////////////////

        //hide from serialization...  we want to keep the output a little cleaner
        [XmlIgnore]
        public bool IsPassed
        {
            // Defaults to false for a freshly deserialized rule, because XmlIgnore keeps it out of
            // the file; it means nothing until a rule has been applied.
            get { return isPassed; }
            set { isPassed = value; }
        }

        //helper/generic function - doesnt do anything; "hasa..." dont override unless you have to
        public virtual bool ExecuteRule(string path)
        {
            // The base rule passes every path; subclasses override this to apply a real check.
            return true;
        }

    }
    #region XPATH VALIDATION RULE
    /// <summary>
    /// A concrete list type, so XmlSerializer can build a Module's validationrules array.
    /// </summary>
    public class XPathValidationRules : List<XPathValidationRule>
    {
    }
    public class XPathValidationRule : ValidationRule
    {
        #region implementation of ValidationRule::ExecuteRule() rule validation
        /// <summary>
        /// Accepts every path, exactly as the base rule does.
        /// </summary>
        public override bool ExecuteRule(string path)
        {
            return true;
        }

        #endregion
    }
    #endregion

} //end of Module
