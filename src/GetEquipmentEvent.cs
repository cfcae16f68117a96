/*
 * Reply shape that maps only the common Id, Tag and Response attributes of an Event root, with no
 * child data.
 */
using System;
using System.Xml.Serialization;

namespace wlandroidui
{
    [Serializable()]
    [XmlRoot("Event")]
    public class GetEquipmentEvent
    {
        [XmlAttribute("Id")]
        public int Id { get; set; }

        [XmlAttribute("Tag")]
        public int Tag { get; set; }

        [XmlAttribute("Response")]
        public string Response { get; set; }
    }
}
