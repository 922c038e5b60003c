/*
 * Adds, deletes and looks up students for imports. ImportStudent writes one student across five
 * tables in a single PostgreSQL statement whose data-modifying CTEs all use the new studentid, and
 * hands that id back through its ref parameter. DeleteStudents and SaveRejoinDate take their
 * students as text lists, while the seat type and agent lookups return plain ordered tables.
 */
using System;
using System.Data;

namespace NsCAPDAL
{
    public partial class CAPAdminDAL
    {
        #region Imports

        /// <summary>
        /// Adds a student of the older import sheet: personal data, class, parents, addresses and marks in one
        /// statement; the new id comes back in newStudentId. The seat type is its short name; the caste names the category.
        /// </summary>
        public string ImportStudent(int studentId, string studentName, char gender, string fatherName, string occupation, double income,
            string dob, string religion, string permanentAddress, string phoneNo, string mobileNo, string presentAddress, string photo,
            int rank, string htNo, char seatType, string caste, string parentEmail, string idMarks, int courseId, int branchId, string doa,
            ref long newStudentId, int tenthMarks, int interMarks, int casteId, bool scholarship, char admissionType, int semesterId,
            string emailId, string entranceType, string bloodGroup, string parentMobile, string guardianName, string guardianRelation,
            string lastStudied, string rollNo, int batch, string subCaste, double degreeMarks)
        {
            // Any exception from the statement or the id conversion reaches the catch before
            // newStudentId is assigned, so on failure it keeps the value the caller passed in.
            try
            {
                // Parameters are positional, so the argument list must stay in @p0..@p36 order.
                // @p10 (the caste) fills both category and caste, and it also picks the id of the
                // top-level caste of that name for categoryid. @p21 sets both joinedbatch and the
                // roll-number batch. An empty dob, doa or roll number, or a casteId of 0, becomes
                // NULL. A rank of 0 is sent as an empty string, and an unknown seat short name
                // leaves seattypeid NULL.
                newStudentId = Convert.ToInt64(GetScalar("with s as (insert into students (studentname, gender, dob, religion, landlineno, mobileno, photo, " +
                    "eamcetrank, eamcethallticketno, seattypeid, category, caste, categoryid, casteid, subcaste, identificationmarks, doa, scholarship, " +
                    "admissionstatus, emailid, entrancetype, bloodgroup, laststudied, joinedbatch, admissionsource) values (@p0, @p1, nullif(@p2, '')::date, " +
                    "@p3, @p4, @p5, @p6, @p7, @p8, (select seattypeid from seattypes where shortname = @p9 limit 1), @p10, @p10, " +
                    "(select casteid from castes where parentid is null and castename = @p10 limit 1), nullif(@p11, 0), @p12, @p13, nullif(@p14, '')::date, " +
                    "@p15, @p16, @p17, @p18, @p19, @p20, @p21, 'F') returning studentid), " +
                    "r as (insert into tblrollnumbers (studentid, rollno, courseid, branchid, semesterid, batch) select studentid, nullif(@p22, ''), @p23, @p24, @p25, @p21 from s), " +
                    "p as (insert into studentparents (studentid, fathername, fatheroccupation, annualincome, fatheremail, fathermobileno, guardianname) " +
                    "select studentid, @p26, @p27, @p28, @p29, @p30, @p31 from s), " +
                    "a as (insert into studentaddresses (studentid, permanentaddress, presentaddress) select studentid, @p32, @p33 from s), " +
                    "m as (insert into studentacademics (studentid, sscobtained, interobtained, gobtained) select studentid, @p34, @p35, @p36 from s) " +
                    "select studentid from s",
                    studentName.Trim(), gender, dob, religion, phoneNo, mobileNo, photo, rank == 0 ? "" : rank.ToString(), htNo, seatType.ToString(), caste,
                    casteId, subCaste, idMarks, doa, scholarship, admissionType, emailId, entranceType, bloodGroup, lastStudied, batch, rollNo.Trim(),
                    courseId, branchId, semesterId, fatherName, occupation, income, parentEmail, parentMobile, guardianName, permanentAddress,
                    presentAddress, tenthMarks, interMarks, degreeMarks));
                // An empty string tells the caller the student was saved.
                return "";
            }
            catch (Exception ex)
            {
                return ErrorMessage(ex);
            }
        }

        /// <summary>Deletes the students of a comma-separated id list ("41,42,").</summary>
        public string DeleteStudents(string studentIds, char flag)
        {
            // Leading and trailing commas are trimmed before the split, so "41,42," becomes the
            // array {41,42}.
            return Execute("delete from students where studentid = any(string_to_array(trim(both ',' from @p0), ',')::int[])", studentIds);
        }

        /// <summary>
        /// ImportStudent matches its seatType character against the shortname column here.
        /// </summary>
        public DataTable GetSeatTypes()
        {
            return GetDataTable("select seattypeid, seattype, shortname from seattypes order by seattypeid");
        }

        public DataTable GetAgents()
        {
            return GetDataTable("select agentid, agentname, agentcode from agents order by agentname");
        }

        /// <summary>Sets the rejoin date of the students whose roll numbers the given SQL list names ('R1','R2').</summary>
        public string SaveRejoinDate(string rollNos, string rejoinDate)
        {
            // Each roll number that matches adds a rejoin row, and a student who already has one
            // gets the new date instead. Roll numbers with no match add nothing.
            return Execute("insert into rejoindates (studentid, rejoindate) select studentid, @p0::date from tblrollnumbers where rollno in (" + rollNos +
                ") on conflict (studentid) do update set rejoindate = excluded.rejoindate", rejoinDate);
        }

        #endregion
    }
}
