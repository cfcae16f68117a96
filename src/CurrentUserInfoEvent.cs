/*
 * Binds an XML root element named Event to an object through XmlSerializer, reading Id, Tag and
 * Response as attributes and the user details as child elements.
 */
using System;
using System.Xml.Serialization;

namespace wlandroidui
{
     [Serializable()]
     [XmlRoot("Event")]
      public class CurrentUserInfoEvent
     {
         /// <summary>
         /// Id and Tag must parse as integers; a non-numeric attribute value makes deserialization
         /// fail.
         /// </summary>
         [XmlAttribute("Id")]
         public int Id { get; set; }

         [XmlAttribute("Tag")]
         public int Tag { get; set; }

         [XmlAttribute("Response")]
         public string Response { get; set; }

         [XmlElement("UserId")]
         public string UserId { get; set; }

         [XmlElement("Name")]
         public string Name { get; set; }

         [XmlElement("HomeTerminal")]
         public string HomeTerminal { get; set; }

         [XmlElement("Branch")]
         public string Branch { get; set; }

         [XmlElement("Address")]
         public string Address { get; set; }

         [XmlElement("TimeZone")]
         public string TimeZone { get; set; }
     }

}
