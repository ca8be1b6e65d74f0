/*
 * Declares validation enums; XmlEnum makes XmlSerializer write ValidationCondition as "none" or
 * "atleastone".
 */
using System.Xml.Serialization;

namespace WebHistorian {
    public enum ValidationCondition {
        [XmlEnum("none")]
        None = 0,
        [XmlEnum("atleastone")]
        AtleastOne = 1,
    }
    public enum ValidationModules {
        WebHistorian = 0,
        AutoRun = 1,
    }
}
