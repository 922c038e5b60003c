/*
 * Writes and reads a student's record, which spans students, tblrollnumbers, studentparents,
 * studentaddresses and studentacademics, all keyed by studentid. InsertUpdateStudentPersonalData
 * creates or changes the students and tblrollnumbers rows together, so the student id must exist
 * before the parents, address and academic records are saved. Those records go through Upsert,
 * which inserts the student's one row or overwrites every listed column of it. GetStudentDetails
 * joins the tables back into one row, and SaveStudent is a shorter path that creates the students,
 * tblrollnumbers and studentparents rows in one statement. The write methods return a message
 * string, with "" meaning success.
 */
using System;
using System.Data;

namespace NsCAPDAL
{
    public partial class CAPAdminDAL
    {
        #region Students

        /// <summary>Inserts a row keyed by studentid, or updates it when the student has one.</summary>
        string Upsert(string table, string columns, params object[] values)
        {
            // Callers pass the column names comma-separated with no spaces, because each piece is
            // placed after "excluded." just as it stands.
            string[] cols = columns.Split(',');
            // @p0 is always the studentid, so the first value passed must be the student id,
            // followed by one value per column in list order.
            string pars = "@p0", excluded = "";
            for (int i = 0; i < cols.Length; i++)
            {
                // For columns "a,b" this builds pars "@p0, @p1, @p2" and excluded "excluded.a,
                // excluded.b".
                pars += ", @p" + (i + 1);
                excluded += (i == 0 ? "" : ", ") + "excluded." + cols[i];
            }
            // In PostgreSQL, on conflict (studentid) needs a unique index or constraint on
            // studentid in the target table. When a row exists, every listed column takes the new
            // value, including empty ones.
            return Execute("insert into " + table + " (studentid, " + columns + ") values (" + pars + ") on conflict (studentid) do update set (" +
                columns + ") = row(" + excluded + ")", values);
        }

        /// <summary>
        /// Adds a student (studentId 0: the new id comes back in studentId) or updates one: personal data and
        /// the class (roll number, course, branch, semester, section, batch, student type).
        /// </summary>
        public string InsertUpdateStudentPersonalData(int studentId, string rollNo, string studentName, int courseId, int branchId,
            int semesterId, string admissionNo, char gender, string bloodGroup, string dob, string category, string nationality,
            string religion, string motherTongue, string idMarks, string htNo, string rank, string caste, string doa, int seatTypeId,
            char admissionStatus, string phoneNo, string mobileNo, int casteId, bool scholarship, string emailId, string entranceType,
            string lastStudied, int distance, string bankAcNo, string rationCardNo, string aadharNo, char phc, char hostelType,
            char outingWith, int userId, ref int newStudentId, ref char isOldStudent, string surName, string name, int sectionId,
            int agentId, char admissionSource, char studentType, string subCaste, int batch, string password, string passportNo)
        {
            // The position of each value is its parameter number: studentId is @p0, admissionNo is
            // @p1, and so on up to studentType at @p45. The cols, vals and roll strings below
            // refer to these positions, so an insertion here shifts every later number.
            object[] v = { studentId, admissionNo, studentName, surName, name, gender, bloodGroup, dob, category, caste, casteId, subCaste,
                nationality, religion, motherTongue, idMarks, entranceType, htNo, rank, doa, seatTypeId, admissionStatus, phoneNo, mobileNo,
                emailId, scholarship, lastStudied, distance, bankAcNo, rationCardNo, aadharNo, passportNo, phc, hostelType, outingWith,
                agentId, admissionSource, batch, password, userId, rollNo, courseId, branchId, semesterId, sectionId, studentType };
            // The 39 column names line up one-to-one with the 39 expressions in vals.
            const string cols = "admissionno, studentname, surname, name, gender, bloodgroup, dob, category, caste, casteid, categoryid, subcaste, " +
                "nationality, religion, mothertongue, identificationmarks, entrancetype, eamcethallticketno, eamcetrank, doa, seattypeid, " +
                "admissionstatus, landlineno, mobileno, emailid, scholarship, laststudied, distance, bankacno, rationcardno, aadharno, " +
                "passportno, phc, hosteltype, outingwith, agentid, admissionsource, joinedbatch, password";
            // Empty dob and doa strings become null dates, and a casteId or seatTypeId of 0
            // becomes null. categoryid is the parent of the chosen caste; when there is none, it
            // is the top-level caste named by category. For example, casteId 12 with parentid 3
            // gives 3.
            const string vals = "@p1, @p2, @p3, @p4, @p5, @p6, nullif(@p7, '')::date, @p8, @p9, nullif(@p10, 0), " +
                "coalesce((select parentid from castes where casteid = @p10), (select casteid from castes where parentid is null and castename = @p8 limit 1)), " +
                "@p11, @p12, @p13, @p14, @p15, @p16, @p17, @p18, nullif(@p19, '')::date, nullif(@p20, 0), @p21, @p22, @p23, @p24, @p25, @p26, " +
                "@p27, @p28, @p29, @p30, @p31, @p32, @p33, @p34, @p35, @p36, @p37, @p38";
            // The roll number, course, branch, semester, section, batch and type are kept in
            // tblrollnumbers, so @p37 (batch) fills both joinedbatch and the batch here. An empty
            // roll number is stored as null.
            const string roll = "nullif(@p40, ''), @p41, @p42, @p43, @p44, @p37, @p45";
            try
            {
                // With id 0, one statement inserts the students row, created by @p39, then inserts
                // its tblrollnumbers row from the returned studentid. Both rows are made together,
                // and the new id goes into newStudentId. Otherwise the two rows are updated in
                // place, and Execute's message is returned as it is.
                if (studentId == 0)
                    newStudentId = Convert.ToInt32(GetScalar("with s as (insert into students (" + cols + ", createdby) values (" + vals + ", @p39) returning studentid) " +
                        "insert into tblrollnumbers (studentid, rollno, courseid, branchid, semesterid, sectionid, batch, studenttype) select studentid, " + roll +
                        " from s returning studentid", v));
                else
                    return Execute("update students set (" + cols + ") = row(" + vals + ") where studentid = @p0; " +
                        "update tblrollnumbers set (rollno, courseid, branchid, semesterid, sectionid, batch, studenttype) = row(" + roll + ") where studentid = @p0", v);
                // Reached only on the insert path, where "" signals success.
                return "";
            }
            catch (Exception ex)
            {
                // An exception on either path, such as a date string PostgreSQL cannot cast, comes
                // back as the message text.
                return ErrorMessage(ex);
            }
        }

        /// <summary>
        /// Saves the father's, mother's and guardian's details and the income. Whether the row is
        /// inserted or updated depends only on whether studentparents already has a row for
        /// studentId.
        /// </summary>
        public string UpdateParentDetails(int studentId, string fatherName, string fatherOccupation, string fatherMobileNo, string fatherEmail,
            string motherName, string motherOccupation, string motherMobileNo, string guardianName, string guardianContactNo,
            string guardianAddress, double annualIncome, char isOldStudent, string fatherAadharNo, string motherAadharNo)
        {
            // The values follow the column list one for one, from fatherName at @p1 to
            // motherAadharNo at @p13.
            return Upsert("studentparents", "fathername,fatheroccupation,fathermobileno,fatheremail,mothername,motheroccupation,mothermobileno," +
                "guardianname,guardiancontactno,guardianaddress,annualincome,fatheraadharno,motheraadharno", studentId, fatherName, fatherOccupation,
                fatherMobileNo, fatherEmail, motherName, motherOccupation, motherMobileNo, guardianName, guardianContactNo, guardianAddress,
                annualIncome, fatherAadharNo, motherAadharNo);
        }

        /// <summary>The permanent (pa) and correspondence (ac) addresses; a place's name is kept when it was typed in (id 0).</summary>
        public string UpdateStudentAddress(int studentId, string paDoorNo, string paStreet, int paStateId, int paDistrictId, int paMandalId,
            int paVillageId, string paPin, string acDoorNo, string acStreet, int acStateId, int acDistrictId, int acMandalId, int acVillageId,
            string acPin, string paState, string paDistrict, string paMandal, string paVillage, string acState, string acDistrict,
            string acMandal, string acVillage, string permanentAddress, string presentAddress, char isOldStudent)
        {
            // Both the location ids and the typed place names are stored, together with the two
            // full address texts. The 24 values follow the column order.
            return Upsert("studentaddresses", "padoorno,pastreet,pastateid,padistrictid,pamandalid,pavillageid,papin,acdoorno,acstreet,acstateid," +
                "acdistrictid,acmandalid,acvillageid,acpin,pastate,padistrict,pamandal,pavillage,acstate,acdistrict,acmandal,acvillage," +
                "permanentaddress,presentaddress", studentId, paDoorNo, paStreet, paStateId, paDistrictId, paMandalId, paVillageId, paPin,
                acDoorNo, acStreet, acStateId, acDistrictId, acMandalId, acVillageId, acPin, paState, paDistrict, paMandal, paVillage,
                acState, acDistrict, acMandal, acVillage, permanentAddress, presentAddress);
        }

        /// <summary>SSC, intermediate, diploma (d) and graduation (g) records.</summary>
        public string UpdateStudentAcadamicRecord(int studentId, string sscHTNo, string sscBoard, int sscYOP, string sscInstitution,
            int sscTotalMarks, double sscObtained, double sscPercent, string interHTNo, string interBoard, int interYOP,
            string interInstitution, int interTotalMarks, double interObtained, double interPercent, string dHTNo, string dBoard, int dYOP,
            string dInstitution, int dTotalMarks, double dObtained, string gHTNo, string gBoard, int gYOP, string gInstitution,
            int gTotalMarks, double gObtained, char isOldStudent, double sscGradePoints, double interGradePoints, string sscGradeLetter,
            string interGradeLetter)
        {
            // Zeros stored here for years, marks and percentages show as blanks in
            // GetAdmissionRegister, which wraps them in nullif. The grade points and letters come
            // last in both lists.
            return Upsert("studentacademics", "sschtno,sscboard,sscyop,sscinstitution,ssctotalmarks,sscobtained,sscpercent,interhtno,interboard," +
                "interyop,interinstitution,intertotalmarks,interobtained,interpercent,dhtno,dboard,dyop,dinstitution,dtotalmarks,dobtained," +
                "ghtno,gboard,gyop,ginstitution,gtotalmarks,gobtained,sscgradepoints,intergradepoints,sscgradeletter,intergradeletter",
                studentId, sscHTNo, sscBoard, sscYOP, sscInstitution, sscTotalMarks, sscObtained, sscPercent, interHTNo, interBoard, interYOP,
                interInstitution, interTotalMarks, interObtained, interPercent, dHTNo, dBoard, dYOP, dInstitution, dTotalMarks, dObtained,
                gHTNo, gBoard, gYOP, gInstitution, gTotalMarks, gObtained, sscGradePoints, interGradePoints, sscGradeLetter, interGradeLetter);
        }

        /// <summary>
        /// Everything saved of the student with this roll number or, failing that, this admission number, one row
        /// (lower-case column names, with the course, branch, semester and seat type names); message tells when there is none.
        /// </summary>
        public DataTable GetStudentDetails(string rollNo, ref string message)
        {
            // using (studentid) merges the key into one column, and the small subqueries bring in
            // only each name column. The trimmed text is matched without regard to case against
            // the roll number or the admission number. Sorting true first puts a roll-number match
            // ahead, so "A12", if it is one student's roll number and another's admission number,
            // returns the first student.
            DataTable dt = GetDataTable("select * from students join tblrollnumbers using (studentid) left join studentparents using (studentid) " +
                "left join studentaddresses using (studentid) left join studentacademics using (studentid) " +
                "left join (select courseid, coursename from courses) c using (courseid) left join (select branchid, branchname from branches) b using (branchid) " +
                "left join (select semesterid, semestername from semesters) m using (semesterid) left join (select seattypeid, seattype from seattypes) t using (seattypeid) " +
                "where upper(@p0) in (upper(rollno), upper(admissionno)) order by upper(rollno) = upper(@p0) desc limit 1", rollNo.Trim());
            // A found row leaves message as "".
            message = dt.Rows.Count == 0 ? "Invalid Admission/Roll No" : "";
            return dt;
        }

        /// <summary>
        /// Finds the screens whose linkpage equals the given text exactly.
        /// </summary>
        public DataTable GetScreenDetailsByLinkPage(string linkPage)
        {
            return GetDataTable("select screenid as \"ScreenId\", screenname as \"ScreenName\", linkpage as \"LinkPage\" from screens where linkpage = @p0", linkPage);
        }

        /// <summary>Deletes a student and all the student's rows.</summary>
        public string DeleteStudent(string rollNo, int studentId, string studentType, int userId)
        {
            // The row is chosen by studentId alone.
            return Execute("delete from students where studentid = @p0", studentId);
        }

        /// <summary>The next admission number: one more than the highest numeric one.</summary>
        public int GetAdmissionNo()
        {
            // Only admission numbers of one to nine digits count, so a value like "A200" is
            // skipped and the cast to int cannot overflow. For example, 104 and "A200" give 105,
            // and no numeric admission numbers give 1.
            return Convert.ToInt32(GetScalar("select coalesce(max(admissionno::int), 0) + 1 from students where admissionno ~ '^[0-9]{1,9}$'"));
        }

        /// <summary>Table 0 the branches of a course, table 1 its semesters.</summary>
        public DataSet GetBranchesAndSemestersByCourseId(int courseId)
        {
            // Hands back whatever GetBranches returns for the course.
            return GetBranches(courseId);
        }

        /// <summary>Quick admission: a student with a name, gender, class, batch (two digits) and father's name.</summary>
        public string SaveStudent(int studentId, string studentName, char gender, int branchId, int semesterId, string batch, string fatherName)
        {
            // A two-digit batch such as "24" is stored as 2024 in both joinedbatch and the
            // roll-number batch, and the course is taken from the branch. PostgreSQL runs every
            // data-modifying WITH part, so r inserts its row even though the final select does not
            // read it.
            return Execute("with s as (insert into students (studentname, gender, joinedbatch) values (@p0, @p1, 2000 + @p4::int) returning studentid), " +
                "r as (insert into tblrollnumbers (studentid, courseid, branchid, semesterid, batch) select studentid, (select courseid from branches where branchid = @p2), @p2, @p3, 2000 + @p4::int from s) " +
                "insert into studentparents (studentid, fathername) select studentid, @p5 from s", studentName.Trim(), gender, branchId, semesterId, batch, fatherName.Trim());
        }

        #endregion
    }
}
