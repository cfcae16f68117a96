/*
 * Maps a reply that lists dates as repeated Date elements; the text of each becomes one
 * UnsignedDate, and with no Date elements the array stays null.
 */
using System;
using System.Xml.Serialization;

namespace wlandroidui
{
    [Serializable()]
    [XmlRoot("Event")]
    public class UnsignedDatesEvent
    {
        [XmlAttribute("Id")]
        public int Id { get; set; }

        [XmlAttribute("Tag")]
        public int Tag { get; set; }

        [XmlAttribute("Response")]
        public string Response { get; set; }

        [XmlElement("Date")]
        public UnsignedDate[] Dates { get; set; }
    }

    public class UnsignedDate
    {
        [XmlText]
        public string Date { get; set; }
    }
}
