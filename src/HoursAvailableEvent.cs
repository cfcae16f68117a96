/*
 * Maps an hours-available reply: the user, a driving summary and a list of rules, each rule with
 * text for time used and time available. All time values are kept as the raw element text and are
 * not parsed here.
 */
using System;
using System.Xml.Serialization;

namespace wlandroidui
{
    [Serializable()]
    [XmlRoot("Event")]
    public class HoursAvailableEvent
    {
        [XmlAttribute("Id")]
        public int Id { get; set; }

        [XmlAttribute("Tag")]
        public int Tag { get; set; }

        [XmlAttribute("Response")]
        public string Response { get; set; }

        [XmlElement("UserId")]
        public string UserId { get; set; }

        [XmlElement("Summary")]
        public Summary Summary { get; set; }

        [XmlElement("Rules")]
        public Rules Rules { get; set; }
    }

    public class Summary
    {
        [XmlElement("Driving")]
        public SummaryDriving Driving { get; set; }
    }

    public class SummaryDriving
    {
        [XmlElement("Available")]
        public string Available { get; set; }
    }

    public class Rules
    {
        /// <summary>
        /// Each Rule child becomes one array entry in document order; with no Rule children the
        /// array stays null.
        /// </summary>
        [XmlElement("Rule")]
        public Rule[] Rule { get; set; }
    }

    public class Rule
    {
        [XmlElement("Desc")]
        public string Desc { get; set; }

        [XmlElement("Used")]
        public string Used { get; set; }

        [XmlElement("Available")]
        public string Available { get; set; }
    }
}
