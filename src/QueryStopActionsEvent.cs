/*
 * Maps the stop-action list reply, made of repeated StopAction elements with Id and Desc
 * attributes; the duty screen shows Desc and sends back the matching Id.
 */
using System;
using System.Xml.Serialization;

namespace wlandroidui
{
    [Serializable()]
    [XmlRoot("Event")]
    public class QueryStopActionsEvent
    {
        [XmlAttribute("Id")]
        public int Id { get; set; }

        [XmlAttribute("Tag")]
        public int Tag { get; set; }

        [XmlAttribute("Response")]
        public string Response { get; set; }

        [XmlElement("StopAction")]
        public StopAction[] StopActions { get; set; }
    }

    public class StopAction
    {
        [XmlAttribute("Id")]
        public string Id { get; set; }

        [XmlAttribute("Desc")]
        public string Desc { get; set; }
    }
}
