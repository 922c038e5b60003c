/*
 * Exercises the new-admission page, the student search that opens it, deletion, the admission form
 * as HTML and PDF, and the quick-admission page, all through Browser sessions and the Site helpers
 * that seed and read the database. Args fills every parameter of a page method, so a test names
 * only the values it checks, and Admit builds on it to save personal details. The longest test
 * follows the form's order: a photo upload, the personal details that create the student and take
 * the photo, three updates keyed by the returned id, then FindStudent to read everything back and
 * a second Admit with that id to update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace CAP.Tests
{
    public class AdmissionTests
    {
        const string Page = "Admissions_newadmission";
        static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==");

        /// <summary>Every parameter of the page's method ("" / 0 / false, as the form sends empty boxes), with the given values.</summary>
        static Dictionary<string, object> Args(string method, object values)
        {
            // Reads the parameters of the page's public method by reflection. A string parameter
            // gets "", a bool false, and any other type a boxed int 0.
            var args = typeof(Admissions_newadmission).GetMethod(method).GetParameters().ToDictionary(p => p.Name,
                p => p.ParameterType == typeof(string) ? "" : p.ParameterType == typeof(bool) ? (object)false : 0);
            // The given values replace the defaults by property name. A name that is not a
            // parameter is added rather than refused.
            foreach (var p in values.GetType().GetProperties())
                args[p.Name] = p.GetValue(values);
            return args;
        }

        /// <summary>
        /// studentId 0 saves a new student, and an existing id updates that student. The first item
        /// of the answer is the student id as text, or "" when the save is refused; the second is
        /// the photo path or the error text.
        /// </summary>
        static string[] Admit(Browser b, string rollNo, int studentId = 0, string mobileNo = "9876543210")
        {
            return b.Ajax(Page, "SaveStudentPersonalDetails", Args("SaveStudentPersonalDetails", new
            {
                studentId, rollNo, studentName = "Admission " + rollNo, courseId = 1, branchId = 2, semesterId = 1, gender = "F",
                dob = "15/06/2005", doa = "01/08/2026", category = "BC", caste = "BC-A", casteId = 5, seatType = 1, admissionStatus = "D",
                mobileNo, phc = "N", hostelType = "N", outingWith = "N", studentstatus = "R", joinedbatch = 2026
            })).ToObject<string[]>();
        }

        [Fact]
        public void PageOpensWithItsListsAndMode()
        {
            // The mode from the query string is expected back in the hidden hdnMode field.
            string html = Site.SignIn("1").Get("/Admissions/newadmission.aspx?mode=E");
            Assert.Contains("id=\"ctl00_CapPlaceHolder_ddlCourse\"", html);
            Assert.Contains(">BC</option>", html);
            Assert.Contains(">Convener</option>", html);
            Assert.Contains("id=\"ctl00_CapPlaceHolder_hdnMode\" name=\"ctl00$CapPlaceHolder$hdnMode\" value=\"E\"", html);
            Assert.Contains("onload=\"_onBodyLoad()\"", html);
        }

        [Fact]
        public void ListsOfTheForm()
        {
            var b = Site.SignIn("1");
            // ParentId 2 is the category id that FindStudent later reports as BC.
            Assert.Contains(">BC-A</option>", (string)b.Ajax(Page, "FillCastes", new { ParentId = 2 }));
            // These are the districts (type D) of state 1. loadFor PA is carried into the list's
            // id and into its onchange call for the next level, M.
            string districts = (string)b.Ajax(Page, "LoadLocations", new { parentId = 1, locationType = "D", loadFor = "PA" });
            Assert.Contains("id='ddlDistrictPA' onchange=\"_fillLocations(this,'M','PA')\"", districts);
            Assert.Contains(">Guntur</option>", districts);
            Assert.DoesNotContain("Hyderabad", districts);
            string hostels = (string)b.Ajax(Page, "FillHostelNames", new { hType = "G" });
            Assert.Contains("Girls Hostel", hostels);
            Assert.DoesNotContain("Boys Hostel", hostels);
            Assert.Contains(">B102</option>", (string)b.Ajax(Page, "FillRooms", new { hostelId = 1 }));
            Assert.True((int)b.Ajax(Page, "GetAdmissionNo") > 0);
        }

        [Fact]
        public void AdmitWithAllPartsAndPhotoThenFindAndUpdate()
        {
            var b = Site.SignIn("1");
            // The same bytes are refused under a .aspx name with status 400, and accepted under a
            // .png name with 200 and a name that begins with PH_.
            Assert.StartsWith("400", b.Upload("photo", "me.aspx", Png));
            Assert.StartsWith("200 PH_", b.Upload("photo", "me.png", Png));
            string[] saved = Admit(b, "ADM001");
            int id = int.Parse(saved[0]);
            // The second item gives a path under StudentPhotos for the photo uploaded earlier in
            // this session.
            Assert.Contains("StudentPhotos", saved[1]);
            Assert.Equal("", (string)b.Ajax(Page, "UpdateStudentParentsInformation", Args("UpdateStudentParentsInformation",
                new { studentId = id, fatherName = "Father ADM001", annualIncome = "50000" })));
            Assert.Equal("", (string)b.Ajax(Page, "UpdateAddresses", Args("UpdateAddresses", new
            {
                studentId = id, paDoorNo = "1-2", paStateId = 1, paDistrictId = 3, paStateName = "Andhra Pradesh",
                paDistrictName = "Guntur", acDoorNo = "9", acDistrictName = "Typed District"
            })));
            Assert.Equal("", (string)b.Ajax(Page, "UpdateAcadamicRecord", Args("UpdateAcadamicRecord", new
            {
                studentId = id, sscTotalMarks = 600, sscObtained = "540", sscPercent = "90", interObtained = "0", interPercent = "0", dObtained = "0", gObtained = "0"
            })));

            // The roll number is matched without regard to case: adm001 finds ADM001.
            var row = b.Ajax(Page, "FindStudent", new { rollNo = "adm001" })[0];
            Assert.Equal(id, (int)row["studentid"]);
            Assert.Equal("Father ADM001", (string)row["fathername"]);
            Assert.Equal(2, (int)row["categoryid"]);
            Assert.Equal("BC BC-A", (string)row["category"] + " " + (string)row["caste"]);
            // The password is the date of birth without its slashes: 15/06/2005 gives 15062005.
            Assert.Equal("15062005", (string)row["password"]);
            Assert.Equal(540m, (decimal)row["sscobtained"]);
            // A place chosen from a list keeps its id and no name; a typed one keeps its name.
            Assert.Equal("", (string)row["padistrict"]);
            Assert.Equal("Typed District", (string)row["acdistrict"]);
            // The permanent address joins the door number, district and state, each followed by
            // CRLF.
            Assert.Equal("1-2\r\nGuntur\r\nAndhra Pradesh\r\n", (string)row["permanentaddress"]);
            Assert.Contains("/StudentPhotos/", (string)b.Ajax(Page, "ShowPhotoPath", new { rollNo = "ADM001", studentId = id }));

            // Saving again with the id updates that student: the answer is the same id, the new
            // mobile number is stored, and there is still a single roll-number row.
            Assert.Equal(id.ToString(), Admit(b, "ADM001", id, "9123456780")[0]);
            Assert.Equal("9123456780", Site.Sql("select mobileno from students join tblrollnumbers using (studentid) where rollno = 'ADM001'"));
            // A count comes back as a 64-bit integer, so it is compared with 1L; a boxed int 1
            // would not equal it.
            Assert.Equal(1L, Site.Sql("select count(*) from tblrollnumbers where rollno = 'ADM001'"));
        }

        [Fact]
        public void RollNumberOfAnotherStudentIsRefused()
        {
            Site.AddStudent("ADM002", "Admission Two");
            string[] saved = Admit(Site.SignIn("1"), "ADM002");
            Assert.Equal("", saved[0]);
            Assert.Contains("duplicate", saved[1]);
        }

        [Fact]
        public void StudentSearchOpensTheAdmissionForm()
        {
            int id = Site.AddStudent("ADM003", "Admission Three");
            // Another student whose admission number is ADM003's roll number: the roll number comes first.
            int other = Site.AddStudent("ADM003B", "Admission Three B");
            // The case gives the searched student admission number 7003 and the other student
            // admission number ADM003. So the text ADM003 is one student's roll number and the
            // other's admission number.
            Site.Sql("update students set admissionno = case studentid when @p0 then '7003' else 'ADM003' end where studentid in (@p0, @p1)", id, other);
            var b = Site.SignIn("1");
            var form = new Dictionary<string, string> { { "ctl00$CapPlaceHolder$stdid_txt", "ADM003" }, { "ctl00$CapPlaceHolder$submit_butt", "Submit" } };
            // The link is HTML-encoded in the page, so &amp; separates the query parameters.
            Assert.Contains("newadmission.aspx?stdId=" + id + "&amp;scrid=1&amp;rollno=ADM003", b.PostForm("/Admissions/StudentView.aspx", form));
            form["ctl00$CapPlaceHolder$stdid_txt"] = "7003";
            Assert.Contains("newadmission.aspx?stdId=" + id + "&amp;scrid=1&amp;rollno=ADM003", b.PostForm("/Admissions/StudentView.aspx", form));
            form["ctl00$CapPlaceHolder$stdid_txt"] = "ADM-NONE";
            Assert.Contains("Invalid Admission/Roll No", b.PostForm("/Admissions/StudentView.aspx", form));
        }

        [Fact]
        public void DeleteNeedsASignedInUser()
        {
            int id = Site.AddStudent("ADM004", "Admission Four");
            var args = new { rollno = "ADM004", StudentId = id, studenttype = "R" };
            // SignIn(null) gives a session that is not signed in, and the call answers SE.
            Assert.Equal("SE", (string)Site.SignIn(null).Ajax(Page, "DeleteStudent", args));
            Assert.Equal("", (string)Site.SignIn("1").Ajax(Page, "DeleteStudent", args));
            Assert.Equal(0L, Site.Sql("select count(*) from students where studentid = @p0", id));
        }

        [Fact]
        public void AdmissionFormAsHtmlAndPdf()
        {
            Site.AddStudent("ADM005", "Admission Five");
            var b = Site.SignIn("1");
            string html = (string)b.Ajax(Page, "ShowReport", new { rollNo = "ADM005" });
            Assert.Contains("Admission Five", html);
            Assert.Contains("BC-A", html);
            // The PDF call answers "" and leaves the file for Download.aspx to serve.
            Assert.Equal("", (string)b.Ajax(Page, "ShowReportPDF", new { rollNo = "ADM005" }));
            Assert.StartsWith("%PDF", b.Get("/Download.aspx"));
        }

        [Fact]
        public void QuickAdmission()
        {
            var b = Site.SignIn("1");
            string html = b.Get("/Admissions/newadmission1.aspx");
            Assert.Contains(">Mechanical Engineering</option>", html);
            Assert.Contains(">IV-II</option>", html);
            // Singleline lets .*? cross lines. Because it is lazy, it stops at the first
            // </select>, so only the batch list's options are counted.
            Assert.Equal(5, Regex.Matches(Regex.Match(html, "ddlBatch\">.*?</select>", RegexOptions.Singleline).Value, "<option").Count);
            // Batch 25 is stored as 2025, as the query below shows.
            Assert.Equal("", (string)b.Ajax("Admissions_newadmission1", "SaveStudent",
                new { StudentId = 0, StudentName = "Quick Admission", Gender = "F", BranchId = 3, SemesterId = 6, Batch = "25", FatherName = "Quick Father" }));
            Assert.Equal("1 3 6 2025 Quick Father", Site.Sql("select concat_ws(' ', courseid, branchid, semesterid, batch, fathername) from students " +
                "join tblrollnumbers using (studentid) join studentparents using (studentid) where studentname = 'Quick Admission'"));
        }
    }
}
