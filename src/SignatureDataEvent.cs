/*
 * Maps a reply that holds one SignatureData element, keeping its SigningTime attribute and its
 * text content as raw strings.
 */
using System;
using System.Xml.Serialization;

namespace wlandroidui
{
    [Serializable()]
    [XmlRoot("Event")]
    public class SignatureDataEvent
    {
        [XmlAttribute("Id")]
        public int Id { get; set; }

        [XmlAttribute("Tag")]
        public int Tag { get; set; }

        [XmlAttribute("Response")]
        public string Response { get; set; }

        [XmlElement("SignatureData")]
        public SignatureData SignatureData { get; set; }
    }

    public class SignatureData
    {
        [XmlAttribute("SigningTime")]
        public string SigningTime { get; set; }

        [XmlText]
        public string Value { get; set; }
    }
}
