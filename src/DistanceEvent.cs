/*
 * Maps a distance reply that carries start- and end-of-day odometers, distance travelled and
 * personal usage, each as a numeric element.
 */
using System;
using System.Xml.Serialization;

namespace wlandroidui
{
    [Serializable()]
    [XmlRoot("Event")]
    public class DistanceEvent
    {
        [XmlAttribute("Id")]
        public int Id { get; set; }

        [XmlAttribute("Tag")]
        public int Tag { get; set; }

        [XmlAttribute("Response")]
        public string Response { get; set; }

        [XmlElement("StartOfDayOdometer")]
        public Distance StartOfDayOdometer { get; set; }

        [XmlElement("EndOfDayOdometer")]
        public Distance EndOfDayOdometer { get; set; }

        [XmlElement("DistanceTravelled")]
        public Distance DistanceTravelled { get; set; }

        [XmlElement("PersonalUsage")]
        public PersonalUsage PersonalUsage { get; set; }
    }

    public class PersonalUsage
    {
        [XmlElement("Used")]
        public Distance Used { get; set; }
    }

    public class Distance
    {
        /// <summary>
        /// The element text is parsed as an XML double, so
        /// &lt;DistanceTravelled&gt;312.4&lt;/DistanceTravelled&gt; gives 312.4.
        /// </summary>
        [XmlText]
        public double Value { get; set; }
    }
}
