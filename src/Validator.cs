using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace WebHistorian
{
   /// <summary>
   /// Any field inside of a Module may be tagged with a ValidationParams object.  This object holds a collection of
   /// "ValidationParam" objects.
   /// </summary>
   public class ValidationParams : List<ValidationParam>
   {
        /// <summary>
        /// An indexer for the list, so the Modules code can get objects "by their IP address/name/something".
        /// </summary>
        /// <param name="name">The name/type of the ValidationParam object in the collection to locate.</param>
        public ValidationParam this[string name]
        {
            get
            {
                // Returns the first param whose ParamName matches exactly, or null if none does; a
                // later duplicate name cannot be reached through this indexer.
                return (this.Find (delegate (ValidationParam param) { return param.ParamName == name; }));
            }
        }
    }


   /// <summary>
   /// Encapsulates a specific parameter against which to run validation rules.  A configuration file that describes
   /// firmware product dbs creates many characteristics as inputs to process our "naming seeds".   Each of these
   /// inputs may also have validation rules to ensure the analysis was applied sensibly.
   /// </summary>
   public class ValidationParam
   {
      private string paramName;
      private string paramValue;
      private ValidationCondition condition;
      private string message;

      /// <summary>
      /// The name is an attribute of the validationparam element, while value, condition and
      /// message are child elements.
      /// </summary>
      [XmlAttribute("name")]
      public string ParamName
      {
         get { return paramName; }
         set { paramName = value; }
      }

      /// <summary>
      /// If the value element is absent, ParamValue stays null, as do Condition and Message when
      /// their elements are missing.
      /// </summary>
      [XmlElement("value")]
      public string ParamValue
      {
         get { return paramValue; }
         set { paramValue = value; }
      }

      [XmlElement("condition")]
      public ValidationCondition Condition
      {
         get { return condition; } 
         set { condition = value; }
      }

      [XmlElement("message")]
      public string Message
      {
         get { return message; }
         set { message = value; }
      }
   }
} //end of Validator
