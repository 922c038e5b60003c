/*
 * Checks the transfer, address-change and checklist screens of Admissions through the running
 * site. Each page is first opened and checked for a marker it must contain. Transfers are then
 * saved and listed by type, and an unknown roll number is refused. A student signed in with their
 * roll number edits their own contact details, while user "1" is turned away.
 */
using Xunit;

namespace CAP.Tests
{
    public class TransfersTests
    {
        [Theory]
        [InlineData("stdtransfer.aspx", "function Save_Transfer()")]
        [InlineData("rptstdtransfer.aspx", "id=\"ddlType\"")]
        [InlineData("addresschange.aspx", "id=\"divAddresses\"")]
        [InlineData("checklist.aspx", "CourseBranchSemester1_ddlSemester")]
        [InlineData("rptstdchecklist.aspx", "CourseBranchSemester1_ddlCourse")]
        [InlineData("uploadcertificates.aspx", "UPLOAD CERTIFICATES")]
        public void PagesOpen(string page, string control)
        {
            // Each sign-in is a new session, so every page is opened on its own.
            Assert.Contains(control, Site.SignIn("1").Get("/Admissions/" + page));
        }

        [Fact]
        public void TransferTwoStudentsAndListThem()
        {
            Site.AddStudent("TRF01", "TRANSFER ONE");
            Site.AddStudent("TRF02", "TRANSFER TWO");
            var b = Site.SignIn("1");
            // An empty reply means the transfer was saved.
            Assert.Equal("", (string)b.Ajax("Admissions_stdtransfer", "SaveTransfer", new { rollNo = "TRF01", remarks = "LEFT", transferDate = "05/12/2026", transferType = "T" }));
            Assert.Equal("", (string)b.Ajax("Admissions_stdtransfer", "SaveTransfer", new { rollNo = "TRF02", remarks = "", transferDate = "06/12/2026", transferType = "S" }));
            // Type "A" lists transfers of every type.
            string all = (string)b.Ajax("Admissions_rptstdtransfer", "ShowReport", new { transferType = "A" });
            Assert.Contains("TRANSFER ONE", all);
            Assert.Contains("05/12/2026", all);
            Assert.Contains("Discontinue", all);
            string transfers = (string)b.Ajax("Admissions_rptstdtransfer", "ShowReport", new { transferType = "T" });
            Assert.Contains("TRF01", transfers);
            Assert.DoesNotContain("TRF02", transfers);
            // The "D" report holds TRF02, saved with type "S", and leaves out the "T" transfer.
            string discontinued = (string)b.Ajax("Admissions_rptstdtransfer", "ShowReport", new { transferType = "D" });
            Assert.Contains("TRF02", discontinued);
            Assert.DoesNotContain("TRF01", discontinued);
        }

        [Fact]
        public void TransferOfAnUnknownRollNumberIsRefused()
        {
            // The refusal comes back as the reply's value, not as an Ajax error, so Ajax does not
            // throw.
            Assert.Equal("Invalid roll number", (string)Site.SignIn("1").Ajax("Admissions_stdtransfer", "SaveTransfer",
                new { rollNo = "TRFNONE", remarks = "", transferDate = "05/12/2026", transferType = "T" }));
        }

        [Fact]
        public void StudentChangesOwnMobileNumber()
        {
            Site.AddStudent("ADR01", "ADDRESS ONE");
            // Signing in with the roll number gives a session tied to student ADR01.
            var b = Site.SignIn("ADR01");
            Assert.Equal("", (string)b.Ajax("Admissions_addresschange", "SaveAddresses", new { mobileNo = "9848012345", emailId = "adr01@example.com" }));
            string html = (string)b.Ajax("Admissions_addresschange", "ShowAddresses", new { AllowEdit = true });
            Assert.Contains("value='9848012345'", html);
            Assert.Contains("value='adr01@example.com'", html);
        }

        [Fact]
        public void ContactDetailsNeedAStudentSession()
        {
            var b = Site.SignIn("1");
            // User "1", which is not a student, gets the code "SE" from both reading and saving.
            Assert.Equal("SE", (string)b.Ajax("Admissions_addresschange", "ShowAddresses", new { AllowEdit = true }));
            Assert.Equal("SE", (string)b.Ajax("Admissions_addresschange", "SaveAddresses", new { mobileNo = "1", emailId = "" }));
        }
    }
}
