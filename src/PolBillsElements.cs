using System.Collections.Generic;
using System.Xml.Serialization;

namespace TransferLibrary
{
    /// <summary>
    /// The element types of a PolBills document. Each wrapper holds the list of its child
    /// elements, and each total holds its string elements, every one a decimal value.
    /// </summary>
    public class Insurers
    {
        [XmlElement(ElementName = "Insurer", Namespace = "http://tempuri.org/")]
        public List<Insurer> Insurer { get; set; }
    }

    public class Insurer
    {
    }

    public class Insureds
    {
        [XmlElement(ElementName = "Insured", Namespace = "http://tempuri.org/")]
        public List<Insured> Insured { get; set; }
    }

    public class Insured
    {
    }

    public class Products
    {
        [XmlElement(ElementName = "Product", Namespace = "http://tempuri.org/")]
        public List<Product> Product { get; set; }
    }

    public class Product
    {
    }

    public class BillDetails
    {
        [XmlElement(ElementName = "BillDetail", Namespace = "http://tempuri.org/")]
        public List<BillDetail> BillDetail { get; set; }
    }

    public class BillDetail
    {
    }

    public class Sum
    {
        [XmlElement(ElementName = "string", Namespace = "http://tempuri.org/")]
        public List<decimal> Values { get; set; }
    }

    public class SumSP : Sum
    {
    }

    public class SumTP : Sum
    {
    }

    public class SumBP : Sum
    {
    }
}
