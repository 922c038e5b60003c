/*
 * Tests the certificate checklist page and its report: recording certificates for several
 * students, marking one as returned, the class and single-student reports, unknown roll numbers,
 * and the link to a scanned file. Save wraps SaveCheckList, whose arguments are arrays read
 * together by index.
 */
using System;
using System.IO;
using Xunit;

namespace CAP.Tests
{
    public class CertificatesTests
    {
        const string Page = "Admissions_checklist", Report = "Admissions_rptstdchecklist";

        /// <summary>
        /// arrhtno is always the same two items, whatever the lengths of the other arrays.
        /// </summary>
        static string Save(Browser b, int[] students, int[] cids, string[] dates, string[] types, string[] status, string[] prev)
        {
            return (string)b.Ajax(Page, "SaveCheckList", new { arrStudentId = students, arrCId = cids, arrDate = dates, arrType = types,
                arrhtno = new[] { "HT1", "-" }, arrstatus = status, arrprevdot = prev });
        }

        // A class (MECH, II-I, batch 2030) gets an original and a xerox; one original is returned.
        [Fact]
        public void RecordForAClassReturnOneAndSeeTheReports()
        {
            // Three students share the same four class values; ShowStudentsList below asks for
            // branch 3 and semester 3 and finds them.
            int one = Site.AddStudent("CHK01", "CHECK ONE", 1, 3, 3, 2030), two = Site.AddStudent("CHK02", "CHECK TWO", 1, 3, 3, 2030);
            Site.AddStudent("CHK03", "CHECK THREE", 1, 3, 3, 2030);
            var b = Site.SignIn("1");
            Assert.Contains("SSC Marks Memo", (string)b.Ajax(Page, "FillCertificates", new { AllowNew = true }));
            Assert.Contains("CHK03", (string)b.Ajax(Page, "ShowStudentsList", new { branchId = 3, semesterId = 3 }));
            // Certificates 1 and 2 are recorded with types O and Z on 01/12/2026, plus a cid 0
            // entry with no date and '-' marks.
            Assert.Equal("", Save(b, new[] { one, two }, new[] { 1, 2, 0 }, new[] { "01/12/2026", "01/12/2026", "" }, new[] { "O", "Z", "-" },
                new[] { "-", "-", "-" }, new[] { "", "", "" }));
            Assert.Contains(">Received<", (string)b.Ajax(Page, "ShowStudentList", new { RollNo = "CHK02" }));
            // The second save gives the first student's certificate 1 status R, the new date
            // 10/12/2026, and 01/12/2026 as the previous date.
            Assert.Equal("", Save(b, new[] { one }, new[] { 1 }, new[] { "10/12/2026" }, new[] { "O" }, new[] { "R" }, new[] { "01/12/2026" }));
            Assert.Contains(">Returned<", (string)b.Ajax(Page, "ShowStudentList", new { RollNo = "CHK01" }));

            string report = (string)b.Ajax(Report, "ShowCheckList", new { courseName = "B.Tech", branchId = 0, semesterId = 3,
                arrBranchId = new[] { 3 }, arrBranchName = new[] { "MECH" }, batch = 2030 });
            // Each date is followed by a mark in brackets, which can be empty; a student with no
            // certificate gets - in the cell.
            Assert.Contains("10/12/2026(T)", report);
            Assert.Contains("01/12/2026(R)", report);
            Assert.Contains("01/12/2026()", report);
            Assert.Contains("CHECK THREE</td><td class='cellBorder'>-</td>", report);
            string student = (string)b.Ajax(Report, "ShowStudentCheckList", new { rollno = "CHK01" });
            Assert.Contains(">Received<", student);
            Assert.Contains(">Returned<", student);
            Assert.Contains("Not received any certificate", (string)b.Ajax(Report, "ShowStudentCheckList", new { rollno = "CHK03" }));
        }

        [Fact]
        public void UnknownRollNumbers()
        {
            var b = Site.SignIn("1");
            Assert.Contains("Invalid roll.no", (string)b.Ajax(Page, "ShowStudentList", new { RollNo = "CHKNONE" }));
            // The page and the report word an unknown roll number differently.
            Assert.Contains("No data found", (string)b.Ajax(Report, "ShowStudentCheckList", new { rollno = "CHKNONE" }));
        }

        [Fact]
        public void ScannedFileIsLinkedWhenItExists()
        {
            int id = Site.AddStudent("CHK04", "CHECK FOUR");
            // Two scanned entries are added, and only chk04.pdf is created on disk below.
            Site.Sql("insert into studentcertificates (studentid, cid, originalzerox, filefullname) values (@p0, 1, 'S', 'chk04.pdf'), (@p0, 2, 'S', 'none.pdf')", id);
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "src", "web.config")))
                root = Path.GetDirectoryName(root);
            Directory.CreateDirectory(Path.Combine(root, "src", "scannedfiles"));
            File.WriteAllText(Path.Combine(root, "src", "scannedfiles", "chk04.pdf"), "");
            string html = (string)Site.SignIn("1").Ajax(Page, "ShowStudentList", new { RollNo = "CHK04" });
            // The folder is removed before the assertions, so a failing assertion does not leave
            // it behind.
            Directory.Delete(Path.Combine(root, "src", "scannedfiles"), true);
            Assert.Contains("href='../scannedfiles/chk04.pdf'", html);
            Assert.DoesNotContain("none.pdf", html);
        }
    }
}
