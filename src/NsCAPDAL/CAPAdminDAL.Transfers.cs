/*
 * Records a student's transfer, lists transferred students, and reads or changes a student's
 * mobile number and e-mail, each found by roll number through tblrollnumbers. Writes go through
 * Execute, which returns an empty string on success or the database error's text. Reads come back
 * as a DataTable from GetDataTable. StudentTransfer first looks up the student id with a separate
 * GetScalar call, so an unknown roll number gives a plain message rather than a database error.
 */
using System;
using System.Data;

namespace NsCAPDAL
{
    public partial class CAPAdminDAL
    {
        #region Transfers

        /// <summary>Records (or corrects) a student's transfer: T transfer certificate, S short termed, P promoted.</summary>
        public string StudentTransfer(string rollNo, string remarks, string transferDate, char transferType)
        {
            // The roll number is trimmed, so one typed with spaces still matches; a null rollNo or
            // remarks throws here rather than returning a message. ExecuteScalar gives null when
            // no row matches.
            object studentId = GetScalar("select studentid from tblrollnumbers where rollno = @p0", rollNo.Trim());
            if (studentId == null)
                return "Invalid roll number";
            // The upsert keeps one transfer row per student: a second call for the same student
            // replaces the type, date and remarks instead of adding a row, and PostgreSQL accepts
            // "on conflict (studentid)" only with a unique index on that column. transferDate is
            // cast to date in SQL, so a string PostgreSQL cannot read as a date comes back as
            // Execute's error text.
            return Execute("insert into studenttransfers (studentid, transfertype, dot, remarks) values (@p0, @p1, cast(@p2 as date), @p3) " +
                "on conflict (studentid) do update set transfertype = excluded.transfertype, dot = excluded.dot, remarks = excluded.remarks",
                studentId, transferType.ToString(), transferDate, remarks.Trim());
        }

        /// <summary>The transferred students with all their details: A all, T transfer certificates, D the others (discontinued).</summary>
        public DataTable TransferStudentsList(char transferType)
        {
            // With 'A' every row passes. Otherwise two booleans are compared: 'T' keeps rows of
            // type T, while 'D' or any other letter keeps rows whose type is not T, such as S or
            // P. A null transfertype makes the comparison null and the row is dropped. The inner
            // joins drop transfers with no student or roll number. The left joins keep students
            // lacking a seat type, address, academics or parents, with nulls in those columns.
            // Total marks of 0 show as null.
            return GetDataTable("select r.rollno as \"RollNo\", s.admissionno as \"AdmissionNo\", s.studentname as \"StudentName\", s.gender as \"Gender\", " +
                "s.bloodgroup as \"BloodGroup\", to_char(s.dob, 'DD/MM/YYYY') as \"DOB\", s.category as \"Caste\", s.caste as \"CasteName\", " +
                "s.nationality as \"Nationality\", s.religion as \"Religion\", s.mothertongue as \"MotherTongue\", s.identificationmarks as \"IdentificationMarks\", " +
                "s.entrancetype as \"EntranceType\", s.eamcethallticketno as \"EAMCETHallTicketNumber\", s.eamcetrank as \"EAMCETRank\", " +
                "to_char(s.doa, 'DD/MM/YYYY') as \"DOA\", st.seattype as \"SeatType\", s.admissionstatus as \"AdmissionStatus\", " +
                "s.landlineno as \"LandlineNumber\", s.mobileno as \"MobileNumber\", s.scholarship as \"ScholarShip\", s.emailid as \"EmailId\", " +
                "s.distance as \"DistanceFromRes\", s.bankacno as \"BankACNo\", s.rationcardno as \"RationCardNo\", s.aadharno as \"AdharCardNo\", s.phc as \"PHC\", " +
                "a.permanentaddress as \"PermanentAddress\", a.presentaddress as \"CorrespondenceAddress\", " +
                "nullif(m.ssctotalmarks, 0) as \"TTotalMarks\", m.sscobtained as \"TObtained\", m.sschtno as \"THTNo\", m.sscboard as \"TBoard\", m.sscyop as \"TYOP\", " +
                "m.sscobtained as \"Percentage1\", m.sscpercent as \"TenthPerc\", m.sscinstitution as \"TInstitution\", " +
                "nullif(m.intertotalmarks, 0) as \"ITotalMarks\", m.interobtained as \"IObtained\", m.interhtno as \"IHTNo\", m.interboard as \"IBoard\", m.interyop as \"IYOP\", " +
                "m.interobtained as \"Percentage2\", m.interpercent as \"InterPerc\", m.interinstitution as \"IInstitution\", " +
                "nullif(m.dtotalmarks, 0) as \"DTotalMarks\", m.dobtained as \"DObtained\", m.dhtno as \"DHTNo\", m.dboard as \"DBoard\", m.dyop as \"DYOP\", m.dinstitution as \"DInstitution\", " +
                "nullif(m.gtotalmarks, 0) as \"GTotalMarks\", m.gobtained as \"GObtained\", m.ghtno as \"GHTNo\", m.gboard as \"GBoard\", m.gyop as \"GYOP\", m.ginstitution as \"GInstitution\", " +
                "p.fathername as \"FatherName\", p.fatheroccupation as \"FatherOccupation\", p.annualincome as \"AnnualIncome\", p.fathermobileno as \"FatherMobileNumber\", " +
                "p.mothername as \"MotherName\", p.motheroccupation as \"MotherOccupation\", p.mothermobileno as \"MotherMobileNumber\", " +
                "t.transfertype as \"TransferType\", to_char(t.dot, 'DD/MM/YYYY') as \"DOT\", t.remarks as \"Remarks\" " +
                "from studenttransfers t join students s using (studentid) join tblrollnumbers r using (studentid) left join seattypes st using (seattypeid) " +
                "left join studentaddresses a using (studentid) left join studentacademics m using (studentid) left join studentparents p using (studentid) " +
                "where @p0 = 'A' or (t.transfertype = 'T') = (@p0 = 'T') order by t.dot, r.rollno", transferType.ToString());
        }

        #endregion

        #region Student's contact details

        /// <summary>The mobile number and e-mail of the student with this roll number.</summary>
        public DataTable GetStudentAddresses(string rollNo)
        {
            // Unlike StudentTransfer, the roll number is not trimmed here; an unknown one gives an
            // empty table.
            return GetDataTable("select s.mobileno as \"MobileNumber\", s.emailid as \"EmailId\" from students s join tblrollnumbers r using (studentid) where r.rollno = @p0", rollNo);
        }

        /// <summary>
        /// Overwrites both fields together; a null argument goes through as DBNull and clears that
        /// field.
        /// </summary>
        public string ChangeStudentAddresses(string rollNo, string mobileNo, string emailId)
        {
            // For an unknown roll number the subquery gives null, so no row changes and Execute
            // still returns "" as for success. If a roll number maps to more than one student id,
            // PostgreSQL rejects the subquery and its message is returned.
            return Execute("update students set mobileno = @p1, emailid = @p2 where studentid = (select studentid from tblrollnumbers where rollno = @p0)",
                rollNo, mobileNo, emailId);
        }

        #endregion
    }
}
