/*
 * Binds an Event root via XmlSerializer into inspections, each mapping child elements for
 * equipment, time, location, odometer and sign-off, plus a Defects wrapper and a Signature block.
 * Defects nests InspectionItem elements, whose attributes describe one defect each. The same
 * InspectionItem type is reused as a Category child in the DVIR items event.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace wlandroidui
{
    [Serializable()]
    [XmlRoot("Event")]

    public class GetDVIRListEvent
    {

        [XmlAttribute("Id")]
        public int Id { get; set; }

        [XmlAttribute("Tag")]
        public int Tag { get; set; }

        [XmlAttribute("Response")]
        public string Response { get; set; }

        [XmlElement("Inspection")]
        public Inspection[] Inspection { get; set; }

    }

    public class Inspection
    {
        [XmlElement("EquipmentId")]
        public string EquipmentId { get; set; }

        [XmlElement("InsRowId")]
        public string InsRowId { get; set; }

        [XmlElement("InsTime")]
        public string InsTime { get; set; }

        [XmlElement("TimeStamp")]
        public string TimeStamp { get; set; }

        [XmlElement("Location")]
        public string Location { get; set; }

        [XmlElement("State")]
        public string State { get; set; }

        [XmlElement("Equipment")]
        public string Equipment { get; set; }

        /// <summary>
        /// Odometer is a double, so XmlSerializer parses it with invariant XML number rules; an
        /// empty or non-numeric value makes deserialization fail.
        /// </summary>
        [XmlElement("Odometer")]
        public double Odometer { get; set; }

        [XmlElement("Signed")]
        public string Signed { get; set; }



        /// <summary>
        /// Unlike the arrays elsewhere, defects sit inside a Defects element, whose InspectionItem
        /// children fill a List.
        /// </summary>
        [XmlElement("Defects")]
        public Defects Defects { get; set; }

        [XmlElement("Signature")]
        public Signature Signature { get; set; }

    }

    public class Defects
    {
        [XmlElement("InspectionItem")]
        public List<InspectionItem> InspectionItem { get; set; }

    }
    public class InspectionItem
    {
        [XmlAttribute("Id")]
        public string Id { get; set; }

        [XmlAttribute("CategoryId")]
        public string CategoryId { get; set; }

        [XmlAttribute("DefAbbr")]
        public string DefAbbr { get; set; }

        [XmlAttribute("Defect")]
        public string Defect { get; set; }

        [XmlAttribute("DefectLevel")]
        public string DefectLevel { get; set; }

        [XmlAttribute("Comment")]
        public string Comment { get; set; }



    }

    /// <summary>
    /// Date and SignatureData are kept as plain strings, so no date or binary conversion happens
    /// during deserialization.
    /// </summary>
    public class Signature
    {

        [XmlElement("Date")]
        public string Date { get; set; }

        [XmlElement("SignatureType")]
        public string SignatureType { get; set; }

        [XmlElement("SignatureData")]
        public string SignatureData { get; set; }



    }
}
