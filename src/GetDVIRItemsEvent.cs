/*
 * Binds an Event root via XmlSerializer into a two-level tree: Category children described by
 * attributes, each holding InspectionItem children of the type shared with the inspection list
 * event.
 */
using System;
using System.Xml.Serialization;

namespace wlandroidui
{
    [Serializable()]
    [XmlRoot("Event")]

    public class GetDVIRItemsEvent
    {

        [XmlAttribute("Id")]
        public int Id { get; set; }

        [XmlAttribute("Tag")]
        public int Tag { get; set; }

        [XmlAttribute("Response")]
        public string Response { get; set; }

        [XmlElement("Category")]
        public Category[] Category { get; set; }

    }

    public class Category
    {
        [XmlAttribute("EquipmentTypeId")]
        public int EquipmentTypeId { get; set; }

        [XmlAttribute("EquipmentType")]
        public string EquipmentType { get; set; }

        [XmlAttribute("CategoryId")]
        public string CategoryId { get; set; }

        /// <summary>
        /// C# forbids a member named like its enclosing class, so the Category attribute is mapped
        /// to CategoryName.
        /// </summary>
        [XmlAttribute("Category")]
        public string CategoryName { get; set; }

        [XmlElement("InspectionItem")]
        public InspectionItem[] InspectionItem { get; set; }

    }
}
