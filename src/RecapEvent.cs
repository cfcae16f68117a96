/*
 * Maps a recap reply: one RecapList element whose repeated Recap children each give a date, cycle
 * description, cycle total and time used that day, all as raw text.
 */
using System;
using System.Xml.Serialization;

namespace wlandroidui
{
    [Serializable()]
    [XmlRoot("Event")]
    public class RecapEvent
    {
        [XmlAttribute("Id")]
        public int Id { get; set; }

        [XmlAttribute("Tag")]
        public int Tag { get; set; }

        [XmlAttribute("Response")]
        public string Response { get; set; }

        [XmlElement("RecapList")]
        public RecapList RecapList { get; set; }
    }

    public class RecapList
    {
        /// <summary>
        /// Taken from the attribute itself, not counted from the Recap children that arrive.
        /// </summary>
        [XmlAttribute("NumberOfDays")]
        public int NumberOfDays { get; set; }

        [XmlElement("Recap")]
        public Recap[] Recaps { get; set; }
    }

    public class Recap
    {
        [XmlElement("Date")]
        public string Date { get; set; }

        [XmlElement("CycleDesc")]
        public string CycleDesc { get; set; }

        [XmlElement("CycleTotal")]
        public string CycleTotal { get; set; }

        [XmlElement("DayUsed")]
        public string DayUsed { get; set; }
    }
}
