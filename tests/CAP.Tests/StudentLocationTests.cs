/*
 * Checks the student location report: its page with the cascading location lists, and the Ajax
 * methods that group students by where their permanent address lies. Students are seeded in batch
 * 2091 with address ids set directly. The report is then fetched for all places, for one district,
 * and for batch 2092, where no student was added.
 */
using System.Linq;
using Xunit;

namespace CAP.Tests
{
    public class StudentLocationTests
    {
        const string Page = "Admissions_rptStudentLocation";

        // A student of the batch whose permanent address lies in the village (state, district, mandal, village ids).
        static void AddStudentAt(string rollNo, string name, int batch, int state, int district, int mandal, int village)
        {
            // Course 1, branch 1 and semester 1 come from AddStudent's defaults; only the batch is
            // set here.
            int id = Site.AddStudent(rollNo, name, batch: batch);
            Site.Sql("update studentaddresses set pastateid = @p1, padistrictid = @p2, pamandalid = @p3, pavillageid = @p4, permanentaddress = @p5 where studentid = @p0",
                id, state, district, mandal, village, "Door 1 of " + name);
        }

        static string Show(string method, int state, int district, string stateName, string districtName, int batch)
        {
            // Signs in afresh for each call. Mandal and village go as 0 with empty names, so only
            // state and district narrow the report.
            return (string)Site.SignIn("1").Ajax(Page, method, new { StateId = state, DistId = district, MandalId = 0, VillId = 0,
                StateName = stateName, DistName = districtName, MandalName = "", VillName = "", courseid = 1, batch = batch });
        }

        [Fact]
        public void PageOpensWithTheLocationLists()
        {
            string html = Site.SignIn("1").Get("/Admissions/rptStudentLocation.aspx");
            Assert.Contains("id=\"ctl00_CapPlaceHolder_WUCLocations1_ddlState\"", html);
            Assert.Contains(">Andhra Pradesh</option>", html);
            Assert.Contains("id=\"ctl00_CapPlaceHolder_WUCLocations1_ddlVillage\"", html);
            Assert.Contains("id=\"ddlCourse\"", html);
            Assert.Contains("onload=\"_onBodyLoad()\"", html);
            Assert.Contains("ajax/WUCLocations,CAP.ashx", html);
            Assert.Contains("B.Tech", Site.SignIn("1").Ajax("AjaxGeneral", "GetCourses").ToString());
        }

        [Fact]
        public void EachListHoldsThePlacesUnderTheOneAbove()
        {
            var districts = Site.SignIn("1").Ajax("WUCLocations", "GetLocations", new { locationType = "D", parentId = 1 });
            // The districts under state 1 come back as exactly Guntur, then Krishna, in that
            // order.
            Assert.Equal(new[] { "Guntur", "Krishna" }, districts.Select(d => (string)d["LocationName"]).ToArray());
        }

        [Fact]
        public void StudentsAreListedAtTheirPlacesAndNarrowedToADistrict()
        {
            AddStudentAt("LOC01", "LOC GUNTUR STUDENT", 2091, 1, 3, 6, 10);
            AddStudentAt("LOC02", "LOC KRISHNA STUDENT", 2091, 1, 4, 8, 12);

            // Every level with its heading: state, district, mandal, village, then the students.
            string all = Show("ShowStudentLocation_Old", 0, 0, "", "", 2091);
            // These are the positions of each place and student in the report text; Guntur's
            // group, down to its student, must come before Krishna's.
            int[] at = { all.IndexOf("Guntur"), all.IndexOf("Kolakaluru"), all.IndexOf("LOC GUNTUR STUDENT"),
                all.IndexOf("Krishna"), all.IndexOf("Gannavaram"), all.IndexOf("LOC KRISHNA STUDENT") };
            Assert.Equal(at.OrderBy(i => i), at);
            // The ordering check alone would pass if every name were missing, so none may be
            // absent.
            Assert.DoesNotContain(-1, at);
            // Telangana, a state with no seeded student in this batch, does not appear.
            Assert.DoesNotContain("Telangana", all);

            string guntur = Show("ShowStudentLocation", 1, 3, "Andhra Pradesh", "Guntur", 2091);
            Assert.Contains("District : Guntur", guntur);
            Assert.Contains("LOC01", guntur);
            Assert.DoesNotContain("LOC KRISHNA STUDENT", guntur);

            // Another batch: the report with no student in it.
            string none = Show("ShowStudentLocation", 1, 3, "Andhra Pradesh", "Guntur", 2092);
            // The heading still comes back when the batch has nobody in it.
            Assert.Contains("STUDENT LOCATION REPORT", none);
            Assert.DoesNotContain("LOC01", none);
        }
    }
}
