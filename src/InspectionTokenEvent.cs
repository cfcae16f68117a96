/*
 * Binds an Event root via XmlSerializer around one Token child that holds an expiry and the token
 * text.
 */
using System;
using System.Xml.Serialization;

namespace wlandroidui
{
    [Serializable()]
    [XmlRoot("Event")]
    public class InspectionTokenEvent
    {

        [XmlAttribute("Id")]
        public int Id { get; set; }

        [XmlAttribute("Tag")]
        public int Tag { get; set; }

        [XmlAttribute("Response")]
        public string Response { get; set; }

        [XmlElement("Token")]
        public Token Token { get; set; }

        }

        public class Token
        {
            [XmlAttribute("Expiry")]
            public string Expiry { get; set; }

            /// <summary>
            /// XmlText maps the Token element's inner text here, alongside the Expiry attribute on
            /// that same element.
            /// </summary>
            [XmlText]
            public string Value { get; set; }
        }
    }
