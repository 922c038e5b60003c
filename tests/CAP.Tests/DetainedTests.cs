/*
 * Walks the detained-students screens in one signed-in browser: the pages open, four MBA students
 * of batch 2025 are marked detained for attendance, credits or both, the report lists them by
 * reason, and one is promoted to semester 11 and drops out of the detained list. The steps build
 * on one another's rows, so their order matters.
 */
using Xunit;

namespace CAP.Tests
{
    public class DetainedTests
    {
        const string Report = "Admissions_rptdetainedlist";

        /// <summary>
        /// Lists course 2, batch 2025; branch and semester ids of 0 still return the students added
        /// to branch 4 and semester 10, and detainedBy filters by reason, with an empty string
        /// listing all.
        /// </summary>
        static string List(Browser b, string detainedBy)
        {
            return (string)b.Ajax(Report, "ShowDetainedStudents", new { courseId = 2, detainedBy, branchid = 0, semesterid = 0, batch = 2025 });
        }

        [Fact]
        public void DetainListAndPromote()
        {
            var b = Site.SignIn("1");
            Assert.Contains("txtAttendance", b.Get("/Admissions/detainedstudentsentry.aspx"));
            Assert.Contains("src=\"../Admissions/graduatestudents.js\"", b.Get("/Admissions/detainedstudents.aspx"));
            Assert.Contains("Detained Students List", b.Get("/Admissions/rptdetainedlist.aspx?ttype=D"));
            foreach (string r in new[] { "DT-1", "DT-2", "DT-3" })
                Site.AddStudent(r, "NAME " + r, 2, 4, 10, 2025);
            int promoted = Site.AddStudent("DT-4", "NAME DT-4", 2, 4, 10, 2025);

            // Numbers match regardless of case, so dt-3 finds DT-3; the empty reply says every
            // number was found.
            Assert.Equal("", (string)b.Ajax("Admissions_detainedstudentsentry", "DetainedStudentsEntry", new { attendanceDetainees = "DT-1", creditsDetainees = "DT-2,DT-4", bothDetainees = "dt-3" }));
            // DT-2 still shows Credits only in the list below, so this call leaves its reason
            // unchanged.
            Assert.Contains("DT-NONE", (string)b.Ajax("Admissions_detainedstudentsentry", "DetainedStudentsEntry", new { attendanceDetainees = "DT-2,DT-NONE", creditsDetainees = "", bothDetainees = "" }));
            string list = List(b, "");
            Assert.Contains("DT-1</td><td class='cellBorder' align='left'>NAME DT-1</td><td class='cellBorder' align='left'>MBA</td><td class='cellBorder' align='left'>I-II</td><td >Attendance<", list);
            Assert.Contains("NAME DT-2</td><td class='cellBorder' align='left'>MBA</td><td class='cellBorder' align='left'>I-II</td><td >Credits<", list);
            Assert.Contains("NAME DT-3</td><td class='cellBorder' align='left'>MBA</td><td class='cellBorder' align='left'>I-II</td><td >Attendace, Credits<", list);
            // Reason C leaves out DT-1, detained for attendance only.
            Assert.DoesNotContain("DT-1", List(b, "C"));

            // Signed in with null, the caller gets SE instead of an empty reply.
            Assert.Equal("SE", (string)Site.SignIn(null).Ajax("Admissions_detainedstudents", "PromoteDetainedStudents", new { strStudentIds = promoted + ",", strSemesterIds = "11,", arrJoinDates = new[] { "20/06/2026" } }));
            Assert.Equal("", (string)b.Ajax("Admissions_detainedstudents", "PromoteDetainedStudents", new { strStudentIds = promoted + ",", strSemesterIds = "11,", arrJoinDates = new[] { "-", "20/06/2026" } }));
            Assert.Equal("11 2025", Site.Sql("select semesterid || ' ' || batch from tblrollnumbers where studentid = @p0", promoted));
            Site.Sql("update students set studentname = 'RAO & RAO' where admissionno = 'DT-2'");
            string left = (string)b.Ajax("Admissions_detainedstudents", "ShowDetainedStudents", new { CourseId = 2 });
            Assert.Contains("DT-2", left);
            Assert.Contains("<td>RAO &amp; RAO</td>", left);
            // The promoted DT-4 has left the list of detained students, while DT-2 remains.
            Assert.DoesNotContain("DT-4", left);
        }

        [Fact]
        public void RejoinedListShowsTheRejoinDates()
        {
            // Course 1, branch 3 and semester 4 show as B.Tech, MECH and II-II, and the rejoin
            // date comes back as day/month/year.
            int id = Site.AddStudent("RJ-1", "REJOINED ONE", 1, 3, 4, 2025);
            Site.Sql("insert into rejoindates (studentid, rejoindate) values (@p0, date '2026-07-01')", id);
            Assert.Contains("RJ-1</td><td class='cellBorder' align='left'>REJOINED ONE</td><td class='cellBorder' align='left'>B.Tech</td><td class='cellBorder' align='left'>MECH</td><td class='cellBorder' align='left'>II-II</td><td class='cellBorder'>01/07/2026<",
                (string)Site.SignIn("1").Ajax(Report, "ShowRejoinedStudents"));
        }
    }
}
