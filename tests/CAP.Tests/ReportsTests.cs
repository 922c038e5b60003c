/*
 * Checks the admissions reports, the college strength counts and lists, and the scholarship list.
 * Each test makes a course of its own with NewCourse, admits students into it with Admit at chosen
 * dates, genders, categories, castes and seat types, then calls a report's ajax method and looks
 * for cells or figures in the returned HTML. GenReport fixes the year code at 2011, and Figure
 * reads a count out of the strength pages' links.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace CAP.Tests
{
    public class ReportsTests
    {
        const string Report = "Admissions_AdmissionsReport", Strength = "Admissions_collegestrength", Scholarship = "Admissions_schstudents";

        // A course of its own (one branch; semesters I-I and II-I), so that other tests' students don't count.
        static int[] NewCourse(string name)
        {
            int c = (int)Site.Sql("insert into courses (coursename, shortname) values (@p0, @p0) returning courseid", name);
            int b = (int)Site.Sql("insert into branches (courseid, branchname, shortname) values (@p0, @p1, @p1) returning branchid", c, name + "BR");
            int s1 = (int)Site.Sql("insert into semesters (courseid, semestername, semesterno) values (@p0, 'I-I', 1) returning semesterid", c);
            // Returns course id, branch id, the I-I semester id and the II-I semester id, in that
            // order; semester numbers 1 and 3 put them in years 1 and 2 of the strength pages.
            return new[] { c, b, s1, (int)Site.Sql("insert into semesters (courseid, semestername, semesterno) values (@p0, 'II-I', 3) returning semesterid", c) };
        }

        static int Admit(string roll, int[] c, int semester, string gender, int category, int caste, int seatType, string doa)
        {
            // Every student goes into batch 2026; the admission date is set afterwards, and the id
            // is returned so callers can change the row further.
            int id = Site.AddStudent(roll, "NAME " + roll, c[0], c[1], semester, 2026, gender, category, caste, seatType);
            Site.Sql("update students set doa = @p0::date where studentid = @p1", doa, id);
            return id;
        }

        static string GenReport(Browser b, int course, string date, string gender = "A", int seat = 0, string category = "-All-", int caste = 0, string type = "A", string branches = "")
        {
            // yrCode 2011 limits the report to that admission year; BranchNames sends one name,
            // BRANCH, only when branch ids are given, and the report shows it as a heading. The
            // defaults leave all of the test course's students of that year in.
            return (string)b.Ajax(Report, "GenReport", new { crseId = course, branchId = 0, admDate = date, seatTyp = seat, categry = category, yrCode = 2011,
                BranchNames = branches == "" ? "" : "BRANCH|", BranchIds = branches, CourseName = "C", Gender = gender, CasteId = caste, AllowPrint = true, admissiontype = type });
        }

        // The figure of a college strength link: its arguments before and after the title.
        static int Figure(string html, string before, string after)
        {
            // Matches showStudentsList(before,'title',after) then "><u> and digits, with any title
            // free of apostrophes, and returns the digits; a missing link gives 0. For example,
            // before c,b,1,'M','A' and after 'All' read the count of all year-1 boys.
            Match m = Regex.Match(html, Regex.Escape("showStudentsList(" + before + ",'") + "[^']*'," + Regex.Escape(after + ")\"><u>") + "(\\d+)");
            return m.Success ? int.Parse(m.Groups[1].Value) : 0;
        }

        [Fact]
        public void AdmissionsReportListsAdmittedStudentsByBranch()
        {
            var b = Site.SignIn("1");
            string page = b.Get("/Admissions/AdmissionsReport.aspx");
            foreach (string id in new[] { "ddlCourse", "ddlSeatType", "ddlCategory", "ddlYear", "ddlCCourse", "ddlCCategory", "ddlCSeatType", "ddlCatCourse", "ddlCatyear" })
                Assert.Contains("id=\"ctl00_CapPlaceHolder_" + id + "\"", page);
            Assert.Contains("ajax/AjaxGeneral,CAP.ashx", page);

            int[] c = NewCourse("RPA");
            // An OC student has no sub-caste.
            Site.Sql("update students set casteid = null, caste = '' where studentid = @p0", Admit("RPA1", c, c[2], "M", 1, 1, 1, "2011-07-01"));
            Site.Sql("update students set studentname = 'RAO & RAO' where studentid = @p0", Admit("RPA2", c, c[3], "F", 2, 5, 2, "2011-07-01"));
            Admit("RPA3", c, c[2], "M", 2, 5, 1, "2011-07-02");
            Assert.Contains("<option value='" + c[1] + "'>RPABR</option>", (string)b.Ajax(Report, "fillBranchesByCourse", new { crseId = c[0], CmpOrNor = 0 }));
            // The date 01/07/2011 keeps RPA1 and RPA2 but not RPA3, admitted on 02/07/2011, and
            // the ampersand in RPA2's name comes back encoded.
            string html = GenReport(b, c[0], "01/07/2011", branches: c[1] + "|");
            Assert.Contains(">BRANCH</td>", html);
            Assert.Contains("RPA1", html);
            Assert.Contains("RPA2", html);
            Assert.Contains(">RAO &amp; RAO<", html);
            // The Category cells: the category, not the sub-caste.
            Assert.Contains("<td class='cellBorder'>OC</td><td class='cellBorder'>Male</td>", html);
            Assert.Contains("<td class='cellBorder'>BC</td><td class='cellBorder'>Female</td>", html);
            Assert.DoesNotContain("RPA3", html);
            Assert.Contains("onclick=\"_onCancelClick()\"", html);
        }

        [Fact]
        public void AdmissionsReportFiltersAndSaysWhenNoneMatch()
        {
            var b = Site.SignIn("1");
            int[] c = NewCourse("RPB");
            Admit("RPB1", c, c[2], "M", 2, 5, 1, "2011-07-01");
            Site.Sql("update students set admissionstatus = 'L' where studentid = @p0", Admit("RPB2", c, c[2], "F", 2, 6, 2, "2011-07-01"));
            Admit("RPB3", c, c[2], "F", 3, 3, 1, "2012-07-01");
            // Each call changes one filter from the defaults: gender F drops the boy RPB1, seat 1
            // drops RPB2 of seat type 2, BC with caste 6 drops RPB1 of caste 5, the defaults drop
            // RPB3 admitted in 2012, and type L drops RPB1, whose status was left alone.
            Assert.DoesNotContain("RPB1", GenReport(b, c[0], "", gender: "F"));
            Assert.DoesNotContain("RPB2", GenReport(b, c[0], "", seat: 1));
            Assert.DoesNotContain("RPB1", GenReport(b, c[0], "", category: "BC", caste: 6));
            Assert.DoesNotContain("RPB3", GenReport(b, c[0], ""));
            Assert.DoesNotContain("RPB1", GenReport(b, c[0], "", type: "L"));
            // No student of the course matches category SC in 2011, so the report gives its
            // message.
            Assert.Contains("No results found !", GenReport(b, c[0], "", category: "SC"));
        }

        [Fact]
        public void ComparativeAnalysisCountsEachYearInGridAndChart()
        {
            var b = Site.SignIn("1");
            int[] c = NewCourse("RPC");
            Admit("RPC1", c, c[2], "M", 1, 1, 1, "2011-07-01");
            Admit("RPC2", c, c[2], "F", 2, 5, 2, "2011-07-01");
            Admit("RPC3", c, c[2], "M", 2, 6, 1, "2012-07-01");
            string html = (string)b.Ajax(Report, "getCmpReport", new { category = "BC", seatType = 0, brchId = 0, crseId = c[0], seatTypeName = "-All-", CasteId = 0 });
            Assert.Contains("<th>All Seat Types</th><th>All BC</th>", html);
            // 2011 has RPC1 and RPC2 in all seat types but only RPC2 is BC, giving 2 and 1; the
            // grid row and the chart's data rows carry the same figures.
            Assert.Contains("<th>2011</th><td align='right'>2</td><td align='right'>1</td>", html);
            Assert.Contains("<td>2011</td><td>2</td><td>1</td>", html);
            Assert.Contains("<td>2012</td><td>1</td><td>1</td>", html);
            // Seat type 1 and caste 6 in 2011: RPC1 is the only one of seat type 1, and nobody of
            // caste 6 was admitted that year, giving 1 and 0.
            html = (string)b.Ajax(Report, "getCmpReport", new { category = "BC", seatType = 1, brchId = c[1], crseId = c[0], seatTypeName = "Convener", CasteId = 6 });
            Assert.Contains("<td>2011</td><td>1</td><td>0</td>", html);
            // A course with no admissions gives an empty reply.
            Assert.Equal("", (string)b.Ajax(Report, "getCmpReport", new { category = "BC", seatType = 0, brchId = 0, crseId = NewCourse("RPC0")[0], seatTypeName = "-All-", CasteId = 0 }));
            // Nine years of admissions: more years than colours.
            int[] n = NewCourse("RPN");
            // Nine admissions, one a year, still give a row for the last year, 2009.
            for (int year = 2001; year <= 2009; year++)
                Admit("RPN" + year, n, n[2], "M", 1, 1, 1, year + "-07-01");
            Assert.Contains("<td>2009</td><td>1</td><td>0</td>", (string)b.Ajax(Report, "getCmpReport", new { category = "BC", seatType = 0, brchId = 0, crseId = n[0], seatTypeName = "-All-", CasteId = 0 }));
        }

        [Fact]
        public void CategoryStudentsCountsBoysAndGirlsOfTheYear()
        {
            var b = Site.SignIn("1");
            int[] c = NewCourse("RPD");
            Admit("RPD1", c, c[2], "M", 2, 5, 1, "2012-07-01");
            Admit("RPD2", c, c[2], "F", 2, 6, 1, "2012-07-01");
            Admit("RPD3", c, c[2], "F", 3, 3, 1, "2012-07-01");
            Admit("RPD4", c, c[2], "M", 2, 5, 1, "2013-07-01");
            // For 2012, BC has boy RPD1 and girl RPD2 and SC has girl RPD3, a total of 1 boy and 2
            // girls; RPD4, admitted in 2013, is left out.
            string html = (string)b.Ajax(Report, "GetCategoriesReport", new { AdmissionYear = 2012, courseId = c[0] });
            Assert.Contains(">BC Total</td><td align='right'>1</td><td align='right'>1</td>", html);
            Assert.Contains(">SC Total</td><td align='right'>0</td><td align='right'>1</td>", html);
            Assert.Contains("'2'>Total</td><td align='right'>1</td><td align='right'>2</td>", html);
            Assert.Contains("CancelReport(this)", html);
        }

        [Fact]
        public void CollegeStrengthCountsStudentsByYearAndHostelAndListsThem()
        {
            var b = Site.SignIn("1");
            Assert.Contains("onload=\"_onRBClick(&#39;A&#39;)\"", b.Get("/Admissions/collegestrength.aspx"));
            int[] c = NewCourse("RPE");
            Site.Sql("update students set hostelid = 1 where studentid = @p0", Admit("RPE1", c, c[2], "M", 1, 1, 1, "2026-07-01"));
            Admit("RPE2", c, c[2], "F", 2, 5, 2, "2026-07-01");
            Site.Sql("insert into studenttransport (studentid, haltid) values (@p0, 1)", Admit("RPE4", c, c[2], "F", 2, 5, 2, "2026-07-01"));
            Admit("RPE3", c, c[3], "M", 2, 5, 1, "2025-07-01");
            // at starts each link of this course and branch; year, gender and list type follow it.
            string html = (string)b.Ajax(Strength, "ShowAllStrength"), at = c[0] + "," + c[1] + ",";
            // Year 1 has RPE1 (boy, hostel 1), RPE2 (girl, no hostel or halt) and RPE4 (girl, halt
            // 1); year 2 has RPE3. So: boys 1, girls 2, hostel boys 1, hostel girls 0,
            // own-transport girls 1 (RPE2), transport girls 1 (RPE4), year-2 boys 1.
            Assert.Equal(new[] { 1, 2, 1, 0, 1, 1, 1 }, new[] { Figure(html, at + "1,'M','A'", "'All'"), Figure(html, at + "1,'F','A'", "'All'"),
                Figure(html, at + "1,'M','H'", "'Hostel'"), Figure(html, at + "1,'F','H'", "'Hostel'"), Figure(html, at + "1,'F','O'", "'Own Transport'"),
                Figure(html, at + "1,'F','T'", "'Transport'"), Figure(html, at + "2,'M','A'", "'All'") });
            Assert.Contains("RPE1", (string)b.Ajax(Strength, "ShowStudentsList", new { courseid = c[0], branchid = c[1], yearid = 1, gender = "M", listtype = "H", category = "-", seattypeid = 0 }));
            // Own-transport boys, here with branch 0, leave out the hosteller RPE1.
            string own = (string)b.Ajax(Strength, "ShowStudentsList", new { courseid = c[0], branchid = 0, yearid = 1, gender = "M", listtype = "O", category = "-", seattypeid = 0 });
            Assert.DoesNotContain("RPE1", own);
        }

        [Fact]
        public void CollegeStrengthByCasteAndSeatTypeAndTheirLists()
        {
            var b = Site.SignIn("1");
            int[] c = NewCourse("RPF");
            Admit("RPF1", c, c[2], "M", 2, 5, 1, "2026-07-01");
            Admit("RPF2", c, c[2], "M", 2, 6, 2, "2026-07-01");
            Admit("RPF3", c, c[2], "F", 1, 1, 1, "2026-07-01");
            string at = c[0] + "," + c[1] + ",1,", html = (string)b.Ajax(Strength, "ShowCastewiseStrength");
            // The BC row counts RPF1 of caste 5 and RPF2 of caste 6 together: 2 boys.
            Assert.Equal(2, Figure(html, at + "'M','A'", "'BC','BC',0"));
            Assert.Equal(1, Figure(html, at + "'F','A'", "'OC','OC',0"));
            html = (string)b.Ajax(Strength, "ShowStrengthBySeatType");
            // Management is seat type 2 (RPF2) and Convener seat type 1 (RPF3, the girl).
            Assert.Equal(1, Figure(html, at + "'M','A'", "'Management','-',2"));
            Assert.Equal(1, Figure(html, at + "'F','A'", "'Convener','-',1"));
            // seattypeid 2 lists RPF2 but not RPF1 of seat type 1; category BC then leaves out
            // RPF3, who is OC.
            string list = (string)b.Ajax(Strength, "ShowStudentsList", new { courseid = c[0], branchid = c[1], yearid = 1, gender = "M", listtype = "A", category = "-", seattypeid = 2 });
            Assert.True(list.Contains("RPF2") && !list.Contains("RPF1"));
            list = (string)b.Ajax(Strength, "ShowStudentsList", new { courseid = c[0], branchid = c[1], yearid = 1, gender = "F", listtype = "A", category = "BC", seattypeid = 0 });
            Assert.DoesNotContain("RPF3", list);
        }

        [Fact]
        public void ScholarshipStudentsOfAClassCategoryAndCaste()
        {
            var b = Site.SignIn("1");
            string page = b.Get("/Admissions/schstudents.aspx");
            Assert.Contains(">B.Tech</option>", page);
            Assert.Contains("id=\"ctl00_CapPlaceHolder_ddlCategory\"", page);
            int[] c = NewCourse("RPG");
            // RPG1 (category 2, caste 5) and RPG2 (category 3) hold scholarships; RPG3 does not.
            Site.Sql("update students set scholarship = true where studentid in (@p0, @p1)", Admit("RPG1", c, c[2], "M", 2, 5, 1, "2026-07-01"), Admit("RPG2", c, c[2], "F", 3, 3, 1, "2026-07-01"));
            Admit("RPG3", c, c[2], "M", 2, 5, 1, "2026-07-01");
            Site.Sql("update students set studentname = 'RAO & RAO' where admissionno = 'RPG1'");
            // Category BC with caste 0 lists RPG1 only: RPG2 is not BC and RPG3 has no
            // scholarship.
            string html = (string)b.Ajax(Scholarship, "ShowScholarshipStudents", new { CourseId = c[0], BranchId = 0, SemesterId = c[2], Course = "RPG", Branch = "", Semester = "I-I", Category = "BC", CasteId = 0, AllowPrint = true });
            Assert.True(html.Contains("RPG1") && !html.Contains("RPG2") && !html.Contains("RPG3"));
            Assert.Contains(">RAO &amp; RAO<", html);
            Assert.Contains("CancelReport(this)", html);
            // Caste 6 matches nobody, since RPG1 has caste 5.
            Assert.Contains("No data found !", (string)b.Ajax(Scholarship, "ShowScholarshipStudents", new { CourseId = c[0], BranchId = c[1], SemesterId = c[2], Course = "RPG", Branch = "RPGBR", Semester = "I-I", Category = "BC", CasteId = 6, AllowPrint = true }));
            Assert.Contains(">BC-A</option>", (string)b.Ajax(Scholarship, "FillCastes", new { ParentId = 2 }));
        }
    }
}
