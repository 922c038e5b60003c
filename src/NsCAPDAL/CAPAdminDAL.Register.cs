/*
 * Reads the admission register of one course and join year as a two-table DataSet, built in a
 * single call to the shared GetDataSet, whose arguments fill @p0 to @p3 in order. The first table
 * lists the branches that the second table's BranchId values refer to, so a report can group
 * students under them. Student rows come only from students that have a tblrollnumbers row. Seat
 * type, parents, addresses and earlier study records are left-joined, so a student who lacks any
 * of these still appears, with nulls in those columns. Several values go out twice under different
 * column names, so readers of either name find them.
 */
using System;
using System.Data;

namespace NsCAPDAL
{
    public partial class CAPAdminDAL
    {
        #region Admission register

        /// <summary>
        /// Table 0: the branches of the course (or the one branch); table 1: the students who joined
        /// in the year, of the entry type (D direct, L lateral, A all), with their personal, parents',
        /// address and earlier study details. Dates are dd/mm/yyyy.
        /// </summary>
        public DataSet GetAdmissionRegister(int courseId, int branchId, int year, string entryType)
        {
            // Branch 0 makes @p1 in (0, branchid) true for every branch, and entry type 'A' makes
            // @p3 in ('A', admissionstatus) true for every student. For example, course 1, branch
            // 0, year 2024 and 'L' give all branches of course 1 and the students with joinedbatch
            // 2024 and status L. nullif turns stored zeros of years, marks, percentages and grade
            // points into nulls, so they show blank. AdmittedClass is First Year only for status D
            // and Second Year for anything else. The four leaving columns are always empty
            // strings, and a missing seat type shows as one space.
            return GetDataSet(
                "select branchid as \"BranchId\", branchname as \"Branch\" from branches where courseid = @p0 and @p1 in (0, branchid) order by branchid;" +
                "select s.studentid as \"studentid\", r.branchid as \"BranchId\", r.rollno as \"RollNo\", s.admissionno as \"AdmissionNo\", s.studentname as \"StudentName\", " +
                "s.gender as \"Gender\", s.bloodgroup as \"BloodGroup\", to_char(s.dob, 'DD/MM/YYYY') as \"DOB\", to_char(s.doa, 'DD/MM/YYYY') as \"DOA\", " +
                "s.category as \"Caste\", s.caste as \"CasteName\", s.caste as \"Category\", s.nationality as \"Nationality\", s.religion as \"Religion\", " +
                "s.mothertongue as \"MotherTongue\", s.identificationmarks as \"IdentificationMarks\", s.identificationmarks as \"IDMarks\", " +
                "s.laststudied as \"Institute\", s.laststudied as \"LastStudiedInstitute\", s.entrancetype as \"EntranceType\", " +
                "s.eamcethallticketno as \"EAMCETHallTicketNumber\", s.eamcetrank as \"EAMCETRank\", coalesce(t.shortname, ' ') as \"SeatType\", " +
                "s.admissionstatus as \"AdmissionStatus\", case s.admissionstatus when 'D' then 'First Year' else 'Second Year' end as \"AdmittedClass\", " +
                "s.landlineno as \"LandlineNumber\", s.mobileno as \"MobileNumber\", s.scholarship as \"ScholarShip\", s.emailid as \"EmailId\", " +
                "s.distance as \"DistanceFromRes\", s.bankacno as \"BankACNo\", s.rationcardno as \"RationCardNo\", s.aadharno as \"AdharCardNo\", s.phc as \"PHC\", " +
                "a.permanentaddress as \"PermanentAddress\", a.presentaddress as \"CorrespondenceAddress\", " +
                "'Father' as \"Relation\", p.fathername as \"FatherName\", p.fatheroccupation as \"FatherOccupation\", p.fatheroccupation as \"Occupation\", " +
                "p.annualincome as \"AnnualIncome\", p.fathermobileno as \"FatherMobileNumber\", p.mothername as \"MotherName\", " +
                "p.motheroccupation as \"MotherOccupation\", p.mothermobileno as \"MotherMobileNumber\", " +
                "c.sschtno as \"THTNo\", c.sscboard as \"TBoard\", nullif(c.sscyop, 0) as \"TYOP\", nullif(c.ssctotalmarks, 0) as \"TTotalMarks\", " +
                "nullif(c.sscobtained, 0) as \"TObtained\", nullif(c.sscobtained, 0) as \"Percentage1\", nullif(c.sscpercent, 0) as \"TenthPerc\", " +
                "c.sscinstitution as \"TInstitution\", nullif(c.sscgradepoints, 0) as \"tgradepoints\", " +
                "c.interhtno as \"IHTNo\", c.interboard as \"IBoard\", nullif(c.interyop, 0) as \"IYOP\", nullif(c.intertotalmarks, 0) as \"ITotalMarks\", " +
                "nullif(c.interobtained, 0) as \"IObtained\", nullif(c.interobtained, 0) as \"Percentage2\", nullif(c.interpercent, 0) as \"InterPerc\", " +
                "c.interinstitution as \"IInstitution\", nullif(c.intergradepoints, 0) as \"igradepoints\", " +
                "c.dhtno as \"DHTNo\", c.dboard as \"DBoard\", nullif(c.dyop, 0) as \"DYOP\", nullif(c.dtotalmarks, 0) as \"DTotalMarks\", " +
                "nullif(c.dobtained, 0) as \"DObtained\", c.dinstitution as \"DInstitution\", " +
                "c.ghtno as \"GHTNo\", c.gboard as \"GBoard\", nullif(c.gyop, 0) as \"GYOP\", nullif(c.gtotalmarks, 0) as \"GTotalMarks\", " +
                "nullif(c.gobtained, 0) as \"GObtained\", c.ginstitution as \"GInstitution\", " +
                "'' as \"dateofleaving\", '' as \"classofleaving\", '' as \"tcreason\", '' as \"tcnoanddate\" " +
                "from students s join tblrollnumbers r on r.studentid = s.studentid left join seattypes t on t.seattypeid = s.seattypeid " +
                "left join studentparents p on p.studentid = s.studentid left join studentaddresses a on a.studentid = s.studentid " +
                "left join studentacademics c on c.studentid = s.studentid " +
                "where r.courseid = @p0 and @p1 in (0, r.branchid) and s.joinedbatch = @p2 and @p3 in ('A', s.admissionstatus) " +
                "order by r.rollno, s.studentname",
                courseId, branchId, year, entryType);
        }

        #endregion
    }
}
