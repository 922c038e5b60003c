/*
 * Exercises the identity-card page: its dropdown lists, the four kinds of card and the barcode
 * image page. Each card test adds its own branch of course 1 so that the class holds only its
 * students, signs in, and calls Cards, which asks the page to make the cards and, on success,
 * reads back the PDF that the download page then serves, one string per page. A reply other than
 * success comes back as the only string, so the empty case is checked the same way.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using iTextSharp.text.pdf;
using Xunit;

namespace CAP.Tests
{
    public class IdCardsTests
    {
        const string Page = "Admissions_GenerateIdCards";

        /// <summary>A branch of B.Tech of the test's own, so that its class holds only the test's students.</summary>
        static int NewBranch(string name)
        {
            // Returns the new branch id; the name serves as both branch name and short name.
            return (int)Site.Sql("insert into branches (courseid, branchname, shortname) values (1, @p0, @p0) returning branchid", name);
        }

        /// <summary>Makes the cards as the page does, then downloads the PDF: the text of each page.</summary>
        static string[] Cards(Browser b, int branchId, string card, string numbers = "", int hostelId = 0, string roomNo = "0", int routeId = 0, int haltId = 0)
        {
            // _type is F for staff cards and S for every student card (college, hostel,
            // transport); numbers holds typed roll numbers or staff codes, and when it is empty
            // the whole class is used.
            string reply = (string)b.Ajax(Page, "GenerateIdCards", new { CourseId = 1, BranchId = branchId, SemesterId = -1, BranchName = "", Course = "B.Tech",
                Numbers = numbers, _type = card == "F" ? "F" : "S", _cardtype = card, hostelId, roomNo, routeId, haltId });
            if (reply != "success")
                return new[] { reply };
            var pdf = new PdfReader(b.GetBytes("/Download.aspx"));
            // Each page's content stream is read as ASCII text; PDF text operands are written in
            // parentheses, which is why the checks look for values such as (IDCC01).
            return Enumerable.Range(1, pdf.NumberOfPages).Select(p => Encoding.ASCII.GetString(pdf.GetPageContent(p))).ToArray();
        }

        [Fact]
        public void PageOpensWithItsControlsAndScripts()
        {
            string html = Site.SignIn("1").Get("/Admissions/GenerateIdCards.aspx");
            Assert.Contains("onload=\"RollNumbersOnLoad()\"", html);
            Assert.Contains("onscroll=\"_onBodyScroll()\"", html);
            Assert.Contains(">Boys Hostel</option>", html);
            Assert.Contains(">R1</option>", html);
            Assert.Contains("id=\"btnExportToPDF\"", html);
            Assert.Contains("ajax/Admissions_GenerateIdCards,CAP.ashx", html);
        }

        [Fact]
        public void ListsFillBranchesSemestersRoomsAndHalts()
        {
            var b = Site.SignIn("1");
            // The reply joins two option lists with a tilde: branches first, then semesters.
            string[] lists = ((string)b.Ajax(Page, "FillBranches", new { CourseId = 2 })).Split('~');
            Assert.Contains(">Master of Business Administration</option>", lists[0]);
            Assert.Contains("<option value='12'>II-II</option>", lists[1]);
            string rooms = (string)b.Ajax(Page, "FillRooms", new { hostelId = 2 });
            Assert.Contains("<option value='G101'>", rooms);
            Assert.DoesNotContain("B101", rooms);
            Assert.Contains(">Gannavaram</option>", (string)b.Ajax(Page, "FillHalts", new { routeId = 2 }));
        }

        [Fact]
        public void CollegeCardsForAClassOrTypedRollNumbersOnePageAStudent()
        {
            int branch = NewBranch("IDC college");
            Site.AddStudent("IDCC01", "IDC ANIL", branchId: branch);
            Site.AddStudent("IDCC02", "IDC BALA", branchId: branch);
            int detained = Site.AddStudent("IDCC03", "IDC CHANDU", branchId: branch);
            // Marked as studenttype D, this third student is left out of the class cards, which
            // gives two pages for three students.
            Site.Sql("update tblrollnumbers set studenttype = 'D' where studentid = @p0", detained);
            var b = Site.SignIn("1");

            string[] pages = Cards(b, branch, "C");
            Assert.Equal(2, pages.Length);
            Assert.Contains("(IDCC01)", pages[0]);
            Assert.Contains("(IDC ANIL)", pages[0]);
            Assert.Contains("(IDCC02)", pages[1]);

            // Typed numbers match regardless of case and around spaces, and a typed detained
            // student is included; IDCC03, typed first, lands on the second page, so pages don't
            // follow the typed order.
            pages = Cards(b, branch, "C", "idcc03, IDCC02");
            Assert.Equal(2, pages.Length);
            Assert.Contains("(IDCC03)", pages[1]);
        }

        [Fact]
        public void HostelCardsForHostelStudentsOfAHostelAndRoom()
        {
            int branch = NewBranch("IDC hostel");
            Site.Sql("update students set hostelid = 1, roomno = 'B101' where studentid = @p0", Site.AddStudent("IDCH01", "IDC HARI", branchId: branch));
            Site.Sql("update students set hostelid = 2, roomno = 'G101' where studentid = @p0", Site.AddStudent("IDCH02", "IDC HEMA", branchId: branch, gender: "F"));
            Site.AddStudent("IDCH03", "IDC DAY SCHOLAR", branchId: branch);
            var b = Site.SignIn("1");

            // With no hostel chosen, both hostellers get a card and the day scholar none; the
            // first page names the hostel of its student.
            string[] pages = Cards(b, branch, "H");
            Assert.Equal(2, pages.Length);
            Assert.Contains("(Boys Hostel)", pages[0]);
            pages = Cards(b, branch, "H", hostelId: 2, roomNo: "G101");
            Assert.Single(pages);
            Assert.Contains("(IDCH02)", pages[0]);
            // An empty room gives a reply other than success, which Cards returns as the only
            // element.
            Assert.Contains("No data found", Cards(b, branch, "H", hostelId: 2, roomNo: "G102")[0]);
        }

        [Fact]
        public void TransportCardsForBusStudentsOfARouteAndHalt()
        {
            int branch = NewBranch("IDC transport");
            // The second value of each studenttransport row is the halt id, 1 and 3 here.
            Site.Sql("insert into studenttransport values (@p0, 1)", Site.AddStudent("IDCT01", "IDC TARUN", branchId: branch));
            Site.Sql("insert into studenttransport values (@p0, 3)", Site.AddStudent("IDCT02", "IDC TEJA", branchId: branch));
            Site.AddStudent("IDCT03", "IDC WALKER", branchId: branch);
            var b = Site.SignIn("1");

            string[] pages = Cards(b, branch, "T");
            Assert.Equal(2, pages.Length);
            // Page one shows the name of halt 1 and page two the route of halt 3.
            Assert.Contains("(Tenali)", pages[0]);
            Assert.Contains("(R2)", pages[1]);
            // The halt chosen filters, whatever hostel is chosen.
            pages = Cards(b, branch, "T", hostelId: 1, routeId: 2, haltId: 3);
            Assert.Single(pages);
            Assert.Contains("(IDCT02)", pages[0]);
        }

        [Fact]
        public void StaffCardsForABranchOrTypedCodes()
        {
            int branch = NewBranch("IDC staff");
            Site.Sql("insert into employees (employeecode, employeename, designation, branchid, joinedyear) values " +
                "('IDCE1', 'IDC PROF ONE', 'Professor', @p0, 2010), ('IDCE2', 'IDC PROF TWO', 'Lecturer', @p0, 2015)", branch);
            var b = Site.SignIn("1");

            string[] pages = Cards(b, branch, "F");
            Assert.Equal(2, pages.Length);
            Assert.Contains("(IDCE1)", pages[0]);
            Assert.Contains("(IDC PROF ONE)", pages[0]);
            // Typed codes with branch 0 find a staff member regardless of case.
            pages = Cards(b, 0, "F", "idce2");
            Assert.Single(pages);
            Assert.Contains("(IDCE2)", pages[0]);
        }

        [Fact]
        public void BarcodePageDrawsACodeOrWritesTheEncodedTimeInCode128B()
        {
            var b = Site.SignIn(null);
            using (var code = new Bitmap(new MemoryStream(b.GetBytes("/Admissions/barcode.aspx?code=VID001"))))
            {
                // Drawn in the Code 39 font, the middle row changes between dark and light about 60 times;
                // the same text in a plain font, about 34.
                int changes = 0;
                // Counts colour changes along pixel row 10, a pixel being dark when its red value
                // is below 128; the bound of 48 lies between the two counts given above.
                for (int x = 0; x < code.Width - 1; x++)
                    if ((code.GetPixel(x, 10).R < 128) != (code.GetPixel(x + 1, 10).R < 128)) changes++;
                Assert.True(changes > 48, changes + " changes: not drawn in the Code 39 font");
            }

            // Without a code the page writes its image to /images/generate.Jpeg, which is fetched
            // next.
            b.Get("/Admissions/barcode.aspx");
            using (var bars = new Bitmap(new MemoryStream(b.GetBytes("/images/generate.Jpeg"))))
            {
                // Start B is bar 2, space 1, bar 1, space 2, bar 1, space 4 modules (two pixels a module).
                var runs = new StringBuilder();
                // run counts the pixels of the current bar or space; when the next pixel changes
                // colour, run halved gives its modules and run restarts at 1 through the loop
                // step. A first bar of 4 pixels (x 0 to 3) appends 2, and a 2-pixel space after it
                // appends 1. The 24 pixels cover the 22 of the start pattern, so its last run also
                // ends within them.
                for (int x = 0, run = 1; x < 24; x++, run++)
                    if ((bars.GetPixel(x, 10).R < 128) != (bars.GetPixel(x + 1, 10).R < 128)) { runs.Append(run / 2); run = 0; }
                Assert.StartsWith("211214", runs.ToString());
            }
        }
    }
}
