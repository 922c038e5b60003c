/*
 * Tests importing student data from spreadsheets. Xlsx builds a minimal workbook in memory from
 * anonymous objects; the tests upload it through a signed-in browser, call the page's import
 * methods, then check the database with Site.Sql and the admission page's FindStudent call. The
 * OleDb alias points at System.Data.OleDb types from the assembly under the cap extern alias, and
 * the first test checks that they read such a workbook. Each test uses roll numbers with its own
 * prefix.
 */
extern alias cap;
using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;
using OleDb = cap::System.Data.OleDb;

namespace CAP.Tests
{
    public class ImportTests
    {
        /// <summary>
        /// The ajax class name of the offline admission page, the same one its page script points
        /// to.
        /// </summary>
        const string Page = "ASP.Admissions_offlineadmission";
        /// <summary>
        /// Header names of the new layout in column order; row objects supply values through
        /// properties of exactly these names.
        /// </summary>
        const string NewLayout = "RollNo,SurName,StudentName,FullName,AdmissionNo,Gender,BloodGroup,DateOfBirth,Category,Religion,MotherTongue,Mole1,Mole2,HTNo,Rank," +
            "Caste,AdmissionStatus,DateOfAdmission,seattype,PhoneNo,MobileNo,subcaste,Scholarship,EmailId,EntranceType,BankACNo,RationCardNo,AadharCardNo," +
            "passportno,agentcode,FatherName,Occupation,ParentMobileNo,FatherEmail,MotherName,Moccupation,MotherMobileNo,GurdianName,GurdianPhoneNo," +
            "GurdianAddress,Income,fatheraadharno,motheraadharno,PDoorNo,PStreet,PVillage,Pmandal,Pdistrict,PState,PPin,CDoorNo,CStreet,CVillage,CMandal," +
            "CDistrict,CState,CPin,PAddress,CAddress,SSCHTNo,SSCBoard,SSCYOP,SSCSchool,SSCMaxMarks,SSCObtainedMarks,InterHTNo,InterBoard,InterYOP," +
            "InterCollege,InterMaxMarks,InterObtainedMarks,DegreeRegNo,DegreeUniv,DegreeYOP,DegreeCollege,DegreeMaxMarks,DegreeObtainedMarks,tenthgrade," +
            "intergrade,tenthgradeletter,intergradeletter";
        const string OldLayout = "RollNo,StudentName,Gender,FatherName,Occupation,Income,DateOfBirth,Religion,Address,PhoneNo,MobileNo,Rank,HTNo,SeatType,Caste," +
            "ParentEmail,IDMarks,DateOfAdmission,Tenthmarks,InterMarks,Scholarship,AdmissionType,EmailId,EntranceType,BloodGroup,ParentMobile,GurdianName," +
            "Relation,LastStudied,SubCaste,DegreeMarks";

        /// <summary>
        /// A minimal .xlsx: one sheet, the header row, then a row per object (its properties name the columns);
        /// digits are written as numbers, other values as inline strings, empty values as no cell.
        /// </summary>
        static byte[] Xlsx(string sheet, string header, params object[] rows)
        {
            string[] cols = header.Split(',');
            var data = new StringBuilder();
            // r of -1 writes the header from the column names; the row number is r + 2, so the
            // header is row 1 and the first object row 2.
            for (int r = -1; r < rows.Length; r++)
            {
                data.Append("<row r='" + (r + 2) + "'>");
                for (int c = 0; c < cols.Length; c++)
                {
                    // Property lookup is by exact, case-sensitive name, so a column the object has
                    // no property for gets no cell at all.
                    var p = r < 0 ? null : rows[r].GetType().GetProperty(cols[c]);
                    // at is the cell reference: column 0 is A, 25 is Z, 26 is AA and 27 is AB,
                    // since 27 / 26 - 1 = 0 gives A and 27 % 26 = 1 gives B.
                    string v = r < 0 ? cols[c] : p == null ? "" : p.GetValue(rows[r]).ToString(), at = (c < 26 ? "" : ((char)('A' + c / 26 - 1)).ToString()) + (char)('A' + c % 26) + (r + 2);
                    // Digit-only text such as 9876543210 or 450 becomes a number cell; text like
                    // 15/06/2005 or 1-2 becomes an inline string, encoded so that &, < and the
                    // apostrophe in Agent's stay valid XML.
                    if (Regex.IsMatch(v, "^[0-9]+$"))
                        data.Append("<c r='" + at + "'><v>" + v + "</v></c>");
                    else if (v != "")
                        data.Append("<c r='" + at + "' t='inlineStr'><is><t>" + HttpUtility.HtmlEncode(v) + "</t></is></c>");
                }
                data.Append("</row>");
            }
            // The start of a relationship element; each use completes its Type with officeDocument
            // or worksheet and adds the target.
            const string rel = "<Relationship Id='r1' Type='http://schemas.openxmlformats.org/officeDocument/2006/relationships/";
            // Pairs of entry name and content: content types, package relationships, workbook
            // relationships, the workbook naming the sheet, and the sheet data, stored as
            // sheet1.xml whatever the sheet's name.
            var parts = new[] {
                "[Content_Types].xml", "<Types xmlns='http://schemas.openxmlformats.org/package/2006/content-types'><Default Extension='rels' ContentType='application/vnd.openxmlformats-package.relationships+xml'/>" +
                    "<Override PartName='/xl/workbook.xml' ContentType='application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml'/>" +
                    "<Override PartName='/xl/worksheets/sheet1.xml' ContentType='application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml'/></Types>",
                "_rels/.rels", "<Relationships xmlns='http://schemas.openxmlformats.org/package/2006/relationships'>" + rel + "officeDocument' Target='xl/workbook.xml'/></Relationships>",
                "xl/_rels/workbook.xml.rels", "<Relationships xmlns='http://schemas.openxmlformats.org/package/2006/relationships'>" + rel + "worksheet' Target='worksheets/sheet1.xml'/></Relationships>",
                "xl/workbook.xml", "<workbook xmlns='http://schemas.openxmlformats.org/spreadsheetml/2006/main' xmlns:r='http://schemas.openxmlformats.org/officeDocument/2006/relationships'>" +
                    "<sheets><sheet name='" + sheet + "' sheetId='1' r:id='r1'/></sheets></workbook>",
                "xl/worksheets/sheet1.xml", "<worksheet xmlns='http://schemas.openxmlformats.org/spreadsheetml/2006/main'><sheetData>" + data + "</sheetData></worksheet>" };
            using (var ms = new MemoryStream())
            {
                // The archive is disposed before ToArray so that its central directory is written
                // to the stream; bytes read inside this block would not be a complete zip.
                using (var zip = new ZipArchive(ms, ZipArchiveMode.Create))
                    for (int i = 0; i < parts.Length; i += 2)
                        using (var w = new StreamWriter(zip.CreateEntry(parts[i]).Open()))
                            w.Write(parts[i + 1]);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// A new-layout row with a 10-digit mobile number, 450 of 600 SSC marks and an address of
        /// door number and district; rollNo also goes into the name and the father's name.
        /// </summary>
        static object Student(string rollNo, string mobileNo = "9876543210", string seatType = "Convener")
        {
            return new { RollNo = rollNo, SurName = "Rao", StudentName = "Kiran " + rollNo, Gender = "Female", DateOfBirth = "15/06/2005", Category = "BC", subcaste = "BC-A",
                seattype = seatType, MobileNo = mobileNo, FatherName = "Father " + rollNo, Income = "50000", PDoorNo = "1-2", Pdistrict = "Guntur",
                SSCMaxMarks = "600", SSCObtainedMarks = "450" };
        }

        static string ImportNew(Browser b, byte[] sheet)
        {
            // The upload reply starts with 200 NA_; the import then reads Sheet1 into course 1,
            // branch 1, semester 1, batch 2026 and section 2, and replies with an empty string
            // when all rows were taken.
            Assert.StartsWith("200 NA_", b.Upload("sheet", "students.xlsx", sheet));
            return (string)b.Ajax(Page, "ImportStudentsDataNew", new { courseId = 1, branchId = 1, semesterId = 1, fileExt = ".xlsx", sheetName = "Sheet1", _batch = 2026, sectionId = 2, studenttype = "R" });
        }

        [Fact]
        public void SheetReplacementReadsHeaderTextAndEmptyCells()
        {
            string file = Path.Combine(Path.GetTempPath(), "imports-" + Guid.NewGuid() + ".xlsx");
            File.WriteAllBytes(file, Xlsx("Data", "RollNo,Marks,Empty", new { RollNo = "R1", Marks = "450" }));
            var con = new OleDb.OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;data source=" + file + ";Extended Properties='Excel 8.0;HDR=YES'");
            con.Open();
            var table = new DataTable();
            // The query names the sheet data$ while the workbook calls it Data, so sheet names
            // match regardless of case; Fill counts the one row below the header.
            Assert.Equal(1, new OleDb.OleDbDataAdapter(new OleDb.OleDbCommand("select * from [data$]", con)).Fill(table));
            Assert.Equal(new[] { "RollNo", "Marks", "Empty" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // The number cell 450 comes back as the string 450, and the column with a header but
            // no cell as DBNull.
            Assert.Equal("450", table.Rows[0]["Marks"]);
            Assert.Equal(DBNull.Value, table.Rows[0]["Empty"]);
            // A sheet the workbook doesn't have throws InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => new OleDb.OleDbDataAdapter("select * from [Other$]", con).Fill(new DataSet()));
            File.Delete(file);
        }

        [Fact]
        public void PagesOpenWithTheirControls()
        {
            var b = Site.SignIn("1");
            string html = b.Get("/Admissions/offlineadmission.aspx");
            Assert.Contains("id=\"ctl00_CapPlaceHolder_CourseBranchSemester1_ddlCourse\"", html);
            Assert.Contains("ajax/ASP.Admissions_offlineadmission,CAP.ashx", html);
            // The year is taken at UTC+5:30, and the year list must reach back nine years from it.
            Assert.Contains(">" + (DateTime.UtcNow.AddMinutes(330).Year - 9) + "</option>", html);
            Assert.Contains("id=\"ctl00_CapPlaceHolder_ctlFile\"", b.Get("/Admissions/setrejoindate.aspx"));
        }

        [Fact]
        public void ImportThreeStudentsOfTheNewLayout()
        {
            var b = Site.SignIn("1");
            var withAgent = new { RollNo = "IMPN04", StudentName = "Agent's", seattype = "Convener", agentcode = "AG01" };
            Assert.Equal("", ImportNew(b, Xlsx("Sheet1", NewLayout, Student("IMPN01"), Student("IMPN02"), Student("IMPN03", seatType: "M"), withAgent)));
            Assert.Equal(1, Site.Sql("select agentid from students join tblrollnumbers using (studentid) where rollno = 'IMPN04'"));
            var row = b.Ajax("Admissions_newadmission", "FindStudent", new { rollNo = "IMPN03" })[0];
            // Surname and name are joined with a space; Female is stored as F and the seat type M
            // as Management, while sectionid comes from the import call.
            Assert.Equal("Rao Kiran IMPN03", (string)row["studentname"]);
            Assert.Equal("F", (string)row["gender"]);
            Assert.Equal("Management", (string)row["seattype"]);
            Assert.Equal(2, (int)row["sectionid"]);
            Assert.Equal("Father IMPN03", (string)row["fathername"]);
            // Only the address parts given appear, each followed by CRLF: 1-2 and Guntur.
            Assert.Equal("1-2\r\nGuntur\r\n", (string)row["permanentaddress"]);
            // 450 of 600 gives 75 percent.
            Assert.Equal(75m, (decimal)row["sscpercent"]);
            // count returns a 64-bit value, hence 4L: the three rows from Student and the agent's
            // row.
            Assert.Equal(4L, Site.Sql("select count(*) from tblrollnumbers where rollno like 'IMPN0%'"));
            // The subcaste BC-A is stored as casteid 5.
            Assert.Equal(5, Site.Sql("select casteid from students join tblrollnumbers using (studentid) where rollno = 'IMPN03'"));
        }

        [Fact]
        public void BadRowsAreRefusedAndLeaveNothing()
        {
            var b = Site.SignIn("1");
            // The reply gives the bad row's roll number, then the rule it broke.
            Assert.Equal("IMPB02:Student mobile number length should be 10", ImportNew(b, Xlsx("Sheet1", NewLayout, Student("IMPB01"), Student("IMPB02", "987654321"))));
            Assert.Equal("IMPB03-Personal Data:Invalid seat type(IMPB03)", ImportNew(b, Xlsx("Sheet1", NewLayout, Student("IMPB03", seatType: "Sponsored"))));
            var badParent = new { RollNo = "IMPB04", StudentName = "Parent", seattype = "Convener", ParentMobileNo = "12345" };
            // ParentMobileNo is checked as the father's mobile number.
            Assert.Equal("IMPB04:Father mobile number length should be 10", ImportNew(b, Xlsx("Sheet1", NewLayout, badParent)));
            Assert.Equal(0L, Site.Sql("select count(*) from tblrollnumbers where rollno in ('IMPB02', 'IMPB03', 'IMPB04')"));
        }

        [Fact]
        public void OldLayoutImportsAllRowsOrNone()
        {
            var b = Site.SignIn("1");
            var args = new { courseId = 1, branchId = 2, semesterId = 3, fileExt = ".xlsx", sheetName = "Students", _batch = 2025 };
            b.Upload("sheet", "old.xlsx", Xlsx("Students", OldLayout, new { RollNo = "IMPO01", StudentName = "Old One", Gender = "M", FatherName = "Old Father", SeatType = "Management", Caste = "SC" }));
            Assert.Equal("Students data imported successfully !", (string)b.Ajax(Page, "ImportStudentsData", args));
            // Management becomes seat type id 2 and caste SC category id 3 with category SC; with
            // no DateOfAdmission cell, doa comes out as 2025-09-20.
            Assert.Equal("2 2025-09-20 3 SC", Site.Sql("select concat_ws(' ', seattypeid, doa, categoryid, category) from students join tblrollnumbers using (studentid) where rollno = 'IMPO01'"));

            b.Upload("sheet", "old.xlsx", Xlsx("Students", OldLayout, new { RollNo = "IMPO02", StudentName = "Old Two", Gender = "F", FatherName = "F" },
                new { RollNo = "IMPO01", StudentName = "Old Again", Gender = "M", FatherName = "F" }));
            // IMPO01 is already there, so the second file is refused and IMPO02, its first row, is
            // not kept either.
            Assert.Contains("duplicate", (string)b.Ajax(Page, "ImportStudentsData", args));
            Assert.Equal(0L, Site.Sql("select count(*) from tblrollnumbers where rollno = 'IMPO02'"));

            // An empty gender cell is imported; a row that cannot be read undoes the rows before it.
            b.Upload("sheet", "old.xlsx", Xlsx("Students", OldLayout, new { RollNo = "IMPO03", StudentName = "Old Three", FatherName = "F" }));
            Assert.Equal("Students data imported successfully !", (string)b.Ajax(Page, "ImportStudentsData", args));
            b.Upload("sheet", "old.xlsx", Xlsx("Students", OldLayout, new { RollNo = "IMPO04", StudentName = "Old Four", Gender = "F", FatherName = "F" },
                new { RollNo = "IMPO05", StudentName = "Old Five", Gender = "F", FatherName = "F", Tenthmarks = "many" }));
            // Tenthmarks of many cannot be read: the reply starts with that row's roll number, and
            // IMPO04, taken before it from the same file, is undone.
            Assert.StartsWith("IMPO05:", (string)b.Ajax(Page, "ImportStudentsData", args));
            Assert.Equal(0L, Site.Sql("select count(*) from tblrollnumbers where rollno = 'IMPO04'"));
        }

        [Fact]
        public void RejoinDatesByHandAndFromASheet()
        {
            int[] ids = { Site.AddStudent("IMPR01", "Rejoin One"), Site.AddStudent("IMPR02", "Rejoin Two"), Site.AddStudent("IMPR03", "Rejoin Three") };
            var b = Site.SignIn("1");
            Assert.Equal("", (string)b.Ajax("Admissions_setrejoindate", "InsertReJoinDate", new { arrRollNo = new[] { "IMPR01", "IMPR02" }, joinDate = "05/07/2026" }));
            // Substring(4) drops the four-character prefix, 200 and a space, leaving the name the
            // upload was stored under.
            string name = b.Upload("rejoin", "rejoin.xlsx", Xlsx("sheet1", "rollno,rejoindate", new { rollno = "IMPR02", rejoindate = "10/07/2026" }, new { rollno = "IMPR03", rejoindate = "12/07/2026" })).Substring(4);
            Assert.Equal("", (string)b.Ajax("Admissions_setrejoindate", "ImportRejoindate", new { filename = name }));
            // Ordered by student id: IMPR01 keeps its hand-entered date, and IMPR02's sheet date
            // replaces 05/07 rather than adding a row, since three students give exactly three
            // dates.
            Assert.Equal("2026-07-05 2026-07-10 2026-07-12", Site.Sql("select string_agg(rejoindate::text, ' ' order by studentid) from rejoindates where studentid = any(@p0)", ids));
        }
    }
}
