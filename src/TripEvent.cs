/*
 * Maps a trip reply made of repeated Job elements, each with job and reference ids, a co-driver
 * and a wrapped EquipmentList.
 */
using System;
using System.Xml.Serialization;

namespace wlandroidui
{
    [Serializable()]
    [XmlRoot("Event")]
    public class TripEvent
    {
        [XmlAttribute("Id")]
        public int Id { get; set; }

        [XmlAttribute("Tag")]
        public int Tag { get; set; }

        [XmlAttribute("Response")]
        public string Response { get; set; }

        [XmlElement("Job")]
        public Job[] Jobs { get; set; }
    }

    public class Job
    {
        [XmlElement("JobId")]
        public string JobId { get; set; }

        [XmlElement("RefId")]
        public string RefId { get; set; }

        [XmlElement("CoDriver")]
        public string CoDriver { get; set; }

        [XmlElement("EquipmentList")]
        public EquipmentList EquipmentList { get; set; }
    }

    public class EquipmentList
    {
        /// <summary>
        /// Equipment children sit inside the EquipmentList wrapper, unlike the flat Job list, and
        /// each carries only an Id attribute.
        /// </summary>
        [XmlElement("Equipment")]
        public Equipment[] Equipment { get; set; }
    }

    public class Equipment
    {
        [XmlAttribute("Id")]
        public string Id { get; set; }
    }
}
