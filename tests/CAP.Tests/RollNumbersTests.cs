/*
 * Checks roll-number generation, section assignment and student status through the running site.
 * Each test seeds students straight into the database with Site.AddStudent and signs in as user
 * "1". It then calls the pages' Ajax methods through Browser and asserts on the returned HTML, or
 * reads columns back with Site.Sql. The roll-number test's steps must run in order, since each
 * Generate call sees the numbers written by the one before.
 */
using System;
using Xunit;

namespace CAP.Tests
{
    public class RollNumbersTests
    {
        /// <summary>
        /// Seeds a course-1 student, then clears its roll number to null, so the next generation
        /// run for that branch and semester has to number it; returns the student id.
        /// </summary>
        static int Unnumbered(string name, int branchId, int semesterId)
        {
            int id = Site.AddStudent("RN-" + name, name, 1, branchId, semesterId);
            Site.Sql("update tblrollnumbers set rollno = null where studentid = @p0", id);
            return id;
        }

        static string Generate(Browser b, int branchId, int semesterId, string year, string type)
        {
            // Returns the reply as HTML; the course is fixed at 1, and type picks the series ("R"
            // or "L" in these tests).
            return (string)b.Ajax("GenerateRollNos", "GenerateRollNumbers", new { CourseId = 1, BranchId = branchId, YearCode = year, SemesterId = semesterId, AdmissionType = type });
        }

        [Fact]
        public void GenerateNumbersTheUnnumberedStudentsInNameOrderAfterTheLastNumber()
        {
            var b = Site.SignIn("1");
            string html = b.Get("/Admissions/GenerateRollNos.aspx");
            Assert.Contains("onload=\"RollNumbersOnLoad()\"", html);
            // The year list must offer the year four below the current one, taken from UTC moved
            // on by 330 minutes.
            Assert.Contains("<option value=\"" + (DateTime.UtcNow.AddMinutes(330).Year - 4) + "\">", html);
            Assert.Contains("ddlBranch", (string)b.Ajax("GenerateRollNos", "FillBranches", new { CourseId = 1 }));
            // A postback keeps the page's Ajax script.
            Assert.Contains("ajax/GenerateRollNos,CAP.ashx", b.PostForm("/Admissions/GenerateRollNos.aspx", new System.Collections.Generic.Dictionary<string, string>()));

            Unnumbered("RN ZARA", 3, 2);
            Unnumbered("RN ARUN", 3, 2);
            html = Generate(b, 3, 2, "2019", "R");
            // Numbering follows names, not insertion order: ZARA was added first, yet ARUN gets
            // 19R03001. That number is "19" from 2019, the type "R", branch 3 as "03", then a
            // three-digit sequence.
            Assert.Matches("19R03001</td><td>RN ARUN<.*19R03002</td><td>RN ZARA<", html);

            // A later student goes on from the last number; numbers given stay; laterals have their own.
            Unnumbered("RN BALU", 3, 2);
            int lateral = Unnumbered("RN LATA", 3, 2);
            Site.Sql("update tblrollnumbers set studenttype = 'L' where studentid = @p0", lateral);
            html = Generate(b, 3, 2, "2019", "R");
            // The second run lists the whole batch: ARUN and ZARA keep their numbers, and BALU
            // goes on at 003.
            Assert.Matches("19R03001</td><td>RN ARUN<.*19R03002</td><td>RN ZARA<.*19R03003</td><td>RN BALU<", html);
            Assert.DoesNotContain("RN LATA", html);
            // LATA, now typed L, is left out of the R run and starts the L series at 001.
            Assert.Contains("19L03001</td><td>RN LATA<", Generate(b, 3, 2, "2019", "L"));

            // A semester with no students to number gives an empty reply.
            Assert.Equal("", Generate(b, 3, 8, "2019", "R"));
        }

        [Fact]
        public void SectionsOfABatchAndMovingStudentsToASection()
        {
            var b = Site.SignIn("1");
            Assert.Contains("onload=\"_onBodyLoad()\"", b.Get("/Academics/Sections.aspx"));
            int year = DateTime.UtcNow.Year;
            Assert.Contains("Section 3</option></select>", (string)b.Ajax("Academics_Sections", "FillSections", new { courseId = 1, batch = year, branchId = 1 }));
            Assert.Equal("<select id='ddlSection'><option value='1'>Section 1</option></select>",
                (string)b.Ajax("Academics_Sections", "FillSections", new { courseId = 1, batch = year - 9, branchId = 1 }));

            int a = Site.AddStudent("SEC-1", "SEC ONE", 1, 2, 5), c = Site.AddStudent("SEC-2", "SEC TWO", 1, 2, 5);
            Site.AddStudent("SEC-3", "SEC THREE", 1, 2, 5);
            // Ids go as a comma list with a trailing comma; an empty reply means the update went
            // through.
            Assert.Equal("", (string)b.Ajax("Academics_Sections", "UpdateStudentsSection", new { StudentIds = a + "," + c + ",", Section = 2 }));
            string lists = (string)b.Ajax("Academics_Sections", "getStudents", new { CourseId = 1, BranchId = 2, SectionId = 2, SemesterId = 5, AllowNew = true, noOfSections = 2 });
            Assert.Contains("id='lstLeft'  multiple='multiple'><option value='" + a + "'>SEC-1 - SEC ONE</option><option value='" + c + "'>SEC-2 - SEC TWO</option></select>", lists);
            // lstLeft holds the students of section 2 and lstRight the rest of branch 2, semester
            // 5. SEC-3's id was not kept, so it is matched by pattern.
            Assert.Matches("id='lstRight'  multiple='multiple'><option value='\\d+'>SEC-3 - SEC THREE</option></select>", lists);
        }

        [Fact]
        public void StatusIsSetForTheTickedStudents()
        {
            var b = Site.SignIn("1");
            Assert.Contains("CourseBranchSemester1_ddlBranch", b.Get("/Admissions/updatestudentstatus.aspx"));
            int a = Site.AddStudent("ST-1", "ST ONE", 1, 2, 7), c = Site.AddStudent("ST-2", "ST TWO", 1, 2, 7);
            string list = (string)b.Ajax("Admissions_updatestudentstatus", "ShowStudentsList", new { branchId = 2, semesterId = 7, sectionId = 0 });
            Assert.Contains("value='" + a + "'", list);
            Assert.Equal("", (string)b.Ajax("Admissions_updatestudentstatus", "UpdateStatus", new { arrStudentId = new[] { a }, status = 3 }));
            // Status 3 stores studenttype "D" only for the ticked student; the unticked one keeps
            // "R".
            Assert.Equal("D", Site.Sql("select studenttype from tblrollnumbers where studentid = @p0", a).ToString());
            Assert.Equal("R", Site.Sql("select studenttype from tblrollnumbers where studentid = @p0", c).ToString());
            Assert.Contains("No data found", (string)b.Ajax("Admissions_updatestudentstatus", "ShowStudentsList", new { branchId = 2, semesterId = 8, sectionId = 0 }));
        }
    }
}
