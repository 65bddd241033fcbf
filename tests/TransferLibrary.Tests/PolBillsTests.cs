using System.IO;
using System.Xml.Serialization;
using Xunit;

namespace TransferLibrary.Tests
{
    public class PolBillsTests
    {
        static PolBills Oku(string govde)
        {
            // The root's default namespace passes to the unprefixed children, which is what lets
            // them bind to PolBills members.
            string xml = "<PolBills xmlns=\"http://tempuri.org/\">" + govde + "</PolBills>";
            return (PolBills)new XmlSerializer(typeof(PolBills)).Deserialize(new StringReader(xml));
        }

        [Fact]
        public void ABillIsReadWithEveryFieldAndList()
        {
            PolBills fatura = Oku("<Policies_Id>1</Policies_Id><Renewals_Id>2</Renewals_Id><Groups_Id>3</Groups_Id><PolTrans_Id>4</PolTrans_Id>" +
                "<PolicyNo>P-1</PolicyNo><ProposalNo>T-1</ProposalNo><StartDate>2024-03-05</StartDate><EndDate>2025-03-05</EndDate>" +
                "<IssueDate>2024-03-04</IssueDate><Insurers><Insurer/><Insurer/></Insurers><Insureds><Insured/></Insureds>" +
                "<Products><Product/><Product/></Products><SumSP><string>1200.75</string></SumSP><SumTP><string>600.25</string>" +
                "<string>600.50</string></SumTP><SumBP><string>0</string></SumBP><BillDetails><BillDetail/><BillDetail/></BillDetails>");

            // Ids and dates stay as the raw strings from the XML; 2024-03-05 is neither parsed nor
            // reformatted.
            Assert.Equal(new[] { "1", "2", "3", "4", "P-1", "T-1", "2024-03-05", "2025-03-05", "2024-03-04" },
                new[] { fatura.Policies_Id, fatura.Renewals_Id, fatura.Groups_Id, fatura.PolTrans_Id, fatura.PolicyNo, fatura.ProposalNo,
                    fatura.StartDate, fatura.EndDate, fatura.IssueDate });
            // Each wrapper gives a list with one entry per child element, even for empty elements
            // such as <Insurer/>.
            Assert.Equal(new[] { 2, 1, 2, 2 }, new[] { fatura.Insurers.Insurer.Count, fatura.Insureds.Insured.Count, fatura.Products.Product.Count,
                fatura.BillDetails.BillDetail.Count });
            // The string children of SumSP, SumTP and SumBP come back through Values as decimals,
            // read with a decimal point, so 1200.75 stays 1200.75.
            Assert.Equal(new[] { 1200.75m }, fatura.SumSP.Values);
            Assert.Equal(new[] { 600.25m, 600.50m }, fatura.SumTP.Values);
            Assert.Equal(new[] { 0m }, fatura.SumBP.Values);
        }

        [Fact]
        public void AnElementInAnotherNamespaceOrAMissingWrapperLeavesNull()
        {
            PolBills fatura = Oku("<PolicyNo xmlns=\"http://baska.org/\">P-1</PolicyNo><ProposalNo>T-1</ProposalNo>");

            // PolicyNo is skipped because its namespace differs, while ProposalNo inherits tempuri
            // and is read.
            Assert.Null(fatura.PolicyNo);
            Assert.Equal("T-1", fatura.ProposalNo);
            // An absent wrapper gives null, not an empty list.
            Assert.Null(fatura.Insurers);
            Assert.Null(fatura.SumSP);
            Assert.Null(fatura.BillDetails);
        }

        [Fact]
        public void DateHelpersReorderAndPadTheDate()
        {
            // Only the part before T is used. Year, month and day are reversed and padded to two
            // digits, so 2024-3-5 becomes 05/03/2024.
            Assert.Equal("05/03/2024", new tEmaa().TarihFormatDuzenle("2024-03-05T00:00:00"));
            Assert.Equal("05/03/2024", new tEmaa().TarihFormatDuzenle("2024-3-5T10:30:00"));
            // The tQuickHayat helper separates with dots and also drops a time that follows a
            // space.
            Assert.Equal("15.11.2024", new tQuickHayat().TarihFormatDuzenle("2024-11-15"));
            Assert.Equal("05.03.2024", new tQuickHayat().TarihFormatDuzenle("2024-3-5 10:30"));
        }
    }
}
