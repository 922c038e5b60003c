/*
 * Checks the admission register page through a signed-in Browser: the course list on the page, the
 * branch options loaded by Ajax, the register's HTML forms for a year and entry type, and the PDF
 * written under src/TempPhotos and served by Download.aspx. The register and PDF tests seed
 * students with Site.AddStudent in batch years of their own (2093 and 2094, with 2095 left empty).
 * The row and page counts they assert hold only while no other students share those years.
 */
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using iTextSharp.text.pdf;
using Xunit;

namespace CAP.Tests
{
    public class AdmissionRegisterTests
    {
        /// <summary>
        /// Class name the Ajax calls go to: the page's folder and name joined by an underscore, as
        /// for Admissions/admissionregister.aspx.
        /// </summary>
        const string Page = "Admissions_admissionregister";

        /// <summary>
        /// Property names must match the page method's parameter names exactly, underscores
        /// included. Branch 0 is the -All- option that FillBranches lists first.
        /// </summary>
        static object Choice(int year, string entryType)
        {
            return new { _courseId = 1, _branchId = 0, _year = year, entryType = entryType };
        }

        [Fact]
        public void PageOpensWithCoursesAndFillsBranches()
        {
            var b = Site.SignIn("1");
            string html = b.Get("/Admissions/admissionregister.aspx");
            Assert.Contains("id=\"ctl00_CapPlaceHolder_ddlCourse\"", html);
            Assert.Contains(">B.Tech</option>", html);
            Assert.Contains("_fillBranches(this)", html);
            string branches = (string)b.Ajax(Page, "FillBranches", new { CourseId = 1 });
            Assert.Contains("<option value='0'>-All-</option><option value='1'>Computer Science and Engineering</option>", branches);
        }

        [Fact]
        public void RegisterListsTheYearsStudentsByBranchInEachForm()
        {
            var b = Site.SignIn("1");
            int id = Site.AddStudent("REG01", "REG DIRECT STUDENT", batch: 2093);
            Site.Sql("update students set admissionstatus = 'D' where studentid = @p0", id);
            Site.AddStudent("REG02", "REG LATERAL STUDENT", branchId: 2, batch: 2093, seatTypeId: 2);
            Site.Sql("update students set admissionstatus = 'L' where admissionno = 'REG02'");

            string html = (string)b.Ajax(Page, "ShowAdmissionRegister", Choice(2093, "A"));
            Assert.Contains("REG DIRECT STUDENT", html);
            Assert.Contains("<td>15/06/2005</td><td>Fifteenth June Two Thousand Five</td>", html);
            Assert.Contains("<td>First Year</td><td>Convener</td>", html);
            Assert.Contains("<td>Second Year</td><td>Management</td>", html);
            // Every seeded seat type has its cell: 18 cells a student.
            foreach (int seatTypeId in new[] { 3, 4, 5 })
                Site.AddStudent("REGS" + seatTypeId, "REG SEAT TYPE " + seatTypeId, batch: 2093, seatTypeId: seatTypeId);
            html = (string)b.Ajax(Page, "ShowAdmissionRegister", Choice(2093, "A"));
            foreach (string seatType in new[] { "Spot", "Free", "Double" })
                Assert.Contains("<td>Second Year</td><td>" + seatType + "</td>", html);
            // Register rows are found by the reportData1 class, and the five rows are REG01, REG02
            // and the three REGS students. The count matches only bare <td> tags, so a cell
            // written with attributes would not be among the 18.
            var rows = Regex.Matches(html, "class='reportData1'>(.*?)</tr>");
            Assert.Equal(5, rows.Count);
            foreach (Match row in rows)
                Assert.Equal(18, Regex.Matches(row.Groups[1].Value, "<td>").Count);
            // Students are grouped by branch: REG01, added without a branchId, appears before the
            // row that ends with the Electronics and Communication Engineering name.
            Assert.True(html.IndexOf("REG DIRECT") < html.IndexOf(">Electronics and Communication Engineering</td></tr>"));

            // Entry type D: the direct student only; the detailed forms list the same students.
            foreach (string form in new[] { "ShowAdmissionRegisterNew", "ShowAdmissionRegisterNew_A3" })
            {
                html = (string)b.Ajax(Page, form, Choice(2093, "D"));
                Assert.Contains("REG01", html);
                Assert.DoesNotContain("REG02", html);
            }
        }

        [Fact]
        public void PdfHasOnePartPerBranchWithItsHeadingOnEachPage()
        {
            var b = Site.SignIn("1");
            Site.AddStudent("PDF01", "PDF CSE STUDENT", batch: 2094);
            Site.AddStudent("PDF02", "PDF ECE STUDENT", branchId: 2, batch: 2094);
            // arrbranchid and arrbranch are parallel, so the name at each index labels the branch
            // id at that index. Three branches are asked for, but only 1 and 2 have students, and
            // the PDF has two pages, so MECH adds none.
            var args = new { _courseId = 1, _branchId = 0, _year = 2094, _entryType = "A", arrbranchid = new[] { 1, 2, 3 },
                arrbranch = new[] { "CSE", "ECE", "MECH" }, coursename = "B.Tech" };
            string file = (string)b.Ajax(Page, "printpdf", args);
            Assert.Matches("^AdmissionRegister_2094_\\w+\\.pdf$", file);
            Assert.StartsWith("%PDF", b.Get("/Download.aspx"));

            // Walks up from the test's output folder to the folder that holds src/web.config. If
            // none is found, GetDirectoryName gives null at the drive root and Path.Combine
            // throws.
            string root = System.AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "src", "web.config")))
                root = Path.GetDirectoryName(root);
            var pdf = new PdfReader(Path.Combine(root, "src", "TempPhotos", file));
            Assert.Equal(2, pdf.NumberOfPages);
            // GetPageContent returns the page's content stream, read here as ASCII, so a heading
            // is found only where it is written as a plain string.
            Assert.Contains("Branch:CSE", Encoding.ASCII.GetString(pdf.GetPageContent(1)));
            string page2 = Encoding.ASCII.GetString(pdf.GetPageContent(2));
            // The academic year adds the next year's last two digits: 2094 gives 2094 - 95.
            Assert.Contains("ACADEMIC YEAR 2094 - 95", page2);
            Assert.Contains("Page No.: 2", page2);
            Assert.Contains("Branch:ECE", page2);

            // A year with no student: the PDF's message instead of a file name.
            args = new { _courseId = 1, _branchId = 0, _year = 2095, _entryType = "A", arrbranchid = new[] { 1 },
                arrbranch = new[] { "CSE" }, coursename = "B.Tech" };
            Assert.Equal("The document has no pages.", (string)b.Ajax(Page, "printpdf", args));
        }
    }
}
