/*
 * Maps the full equipment list reply: the Id, Type and Desc attributes of each Equipment element
 * become one EquipmentEx, and Type may be absent.
 */
using System;
using System.Xml.Serialization;

namespace wlandroidui
{
    [Serializable()]
    [XmlRoot("Event")]
    public class QueryEquipmentListEvent
    {
        [XmlAttribute("Id")]
        public int Id { get; set; }

        [XmlAttribute("Tag")]
        public int Tag { get; set; }

        [XmlAttribute("Response")]
        public string Response { get; set; }

        /// <summary>
        /// Null when the reply has no Equipment elements; the trip screen treats that the same as a
        /// missing list.
        /// </summary>
        [XmlElement("Equipment")]
        public EquipmentEx[] Equipment { get; set; }
    }

    // A Java object, as the equipment spinner's adapter hands its items out as such.
    public class EquipmentEx : Java.Lang.Object
    {
        [XmlAttribute("Id")]
        public string Id { get; set; }

        [XmlAttribute("Type")]
        public string Type { get; set; }

        [XmlAttribute("Desc")]
        public string Desc { get; set; }
    }
}
