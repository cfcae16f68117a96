/*
 * Maps a list of log entries from repeated LogEntry elements; each entry holds an id, time, duty
 * state, odometer, note and signed flag, mostly as raw text.
 */
using System;
using System.Xml.Serialization;

namespace wlandroidui
{
    [Serializable()]
    [XmlRoot("Event")]
    public class LogEvent
    {
        [XmlAttribute("Id")]
        public int Id { get; set; }

        [XmlAttribute("Tag")]
        public int Tag { get; set; }

        [XmlAttribute("Response")]
        public string Response { get; set; }

        [XmlElement("LogEntry")]
        public LogEntry[] LogEntries { get; set; }
    }

    public class LogEntry
    {
        [XmlElement("Id")]
        public string Id { get; set; }

        [XmlElement("Time")]
        public string Time { get; set; }

        [XmlElement("UserState")]
        public UserState UserState { get; set; }

        /// <summary>
        /// Null when the entry has no Odometer element, which is why the duty screen checks it
        /// before reading Value.
        /// </summary>
        [XmlElement("Odometer")]
        public Odometer Odometer { get; set; }

        [XmlElement("Note")]
        public string Note { get; set; }

        [XmlElement("Signed")]
        public string Signed { get; set; }
    }

    public class UserState
    {
        [XmlText]
        public string Value { get; set; }
    }

    public class Odometer
    {
        /// <summary>
        /// The text is parsed as an XML double, such as 84210.5; text that is not a number makes
        /// deserialization fail.
        /// </summary>
        [XmlText]
        public double Value { get; set; }
    }
}
