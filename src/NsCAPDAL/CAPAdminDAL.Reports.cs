using System;
using System.Data;

namespace NsCAPDAL
{
    public partial class CAPAdminDAL
    {
        #region Reports

        /// <summary>The seat types: SeatTypeValue, SeatType.</summary>
        public DataTable ShowSeatTypes()
        {
            return GetDataTable(SeatTypes);
        }

        const string SeatTypes = "select seattypeid as \"SeatTypeValue\", seattype as \"SeatType\" from seattypes order by seattypeid";

        /// <summary>
        /// Admitted students of a course. 0 (or '-All-', '', 'A') leaves a choice out: branch, admission
        /// date (yyyy-MM-dd), seat type, category name, admission year, gender, caste, admission type (D/L).
        /// </summary>
        public DataTable AdmissionsReport(int courseId, int branchId, string admDate, int seatType, string category, int year, char gender, int casteId, char admissionType)
        {
            return GetDataTable(
                "select r.branchid as \"BranchId\", s.gender as \"Gender\", s.admissionno as \"AdmissionNo\", s.studentid as \"StudentId\", " +
                "to_char(s.doa, 'DD/MM/YYYY') as \"DOA\", r.rollno as \"RollNo\", s.studentname as \"StudentName\", p.fathername as \"FatherName\", " +
                "s.eamcetrank as \"EAMCETRank\", coalesce(c.castename, s.category) as \"Caste\" " +
                "from students s join tblrollnumbers r on r.studentid = s.studentid left join studentparents p on p.studentid = s.studentid " +
                "left join castes c on c.casteid = s.categoryid " +
                "where r.courseid = @p0 and (@p1 = 0 or r.branchid = @p1) and (@p2 = '' or s.doa = cast(nullif(@p2, '') as date)) " +
                "and (@p3 = 0 or s.seattypeid = @p3) and (@p4 = '-All-' or c.castename = @p4) and (@p5 = 0 or extract(year from s.doa) = @p5) " +
                "and (@p6 = 'A' or s.gender = @p6) and (@p7 = 0 or s.casteid = @p7) and (@p8 = 'A' or s.admissionstatus = @p8) " +
                "order by s.doa, r.rollno, s.studentid",
                courseId, branchId, admDate, seatType, category, year, gender.ToString(), casteId, admissionType.ToString());
        }

        /// <summary>
        /// Admissions per year to a course (and branch): DataYear, SeatTypeData (of the seat type, 0 all)
        /// and CategoryData (of those, the category and caste); no rows when the course has none.
        /// </summary>
        public DataTable ComparitiveAnalysis(string category, int seatType, int branchId, int courseId, int casteId)
        {
            return GetDataTable(
                "select extract(year from s.doa)::int as \"DataYear\", count(*) filter (where @p1 = 0 or s.seattypeid = @p1) as \"SeatTypeData\", " +
                "count(*) filter (where (@p1 = 0 or s.seattypeid = @p1) and (@p0 = '-All-' or c.castename = @p0) and (@p4 = 0 or s.casteid = @p4)) as \"CategoryData\" " +
                "from students s join tblrollnumbers r on r.studentid = s.studentid left join castes c on c.casteid = s.categoryid " +
                "where r.courseid = @p3 and (@p2 = 0 or r.branchid = @p2) and s.doa is not null group by 1 order by 1",
                category, seatType, branchId, courseId, casteId);
        }

        /// <summary>Categories, branches, boys and girls of each category by branch, and courses; year and course 0 for all.</summary>
        public DataSet GetCategoryStudents(int admissionYear, int courseId)
        {
            return GetDataSet(
                "select casteid as \"CasteId\", castename as \"CasteName\" from castes where parentid is null order by castename;" +
                "select courseid as \"CourseId\", branchid as \"BranchId\", branchname as \"BranchName\" from branches where @p1 = 0 or courseid = @p1 order by branchid;" +
                "select c.castename as \"Caste\", r.courseid as \"CourseId\", r.branchid as \"BranchId\", count(*) filter (where s.gender = 'M') as \"MaleStudents\", " +
                "count(*) filter (where s.gender = 'F') as \"FemaleStudents\" from students s join tblrollnumbers r on r.studentid = s.studentid " +
                "join castes c on c.casteid = s.categoryid where (@p1 = 0 or r.courseid = @p1) and (@p0 = 0 or extract(year from s.doa) = @p0) group by 1, 2, 3;" +
                "select courseid as \"CourseId\", coursename as \"CourseName\" from courses where @p1 = 0 or courseid = @p1 order by courseid",
                admissionYear, courseId);
        }

        /// <summary>
        /// Students studying now, one row each: year of study (two semesters a year), hostel, halt
        /// of the bus they take and village.
        /// </summary>
        const string StudentsNow = "with st as (select s.studentid, s.studentname, s.gender, s.seattypeid, s.categoryid, r.rollno, r.courseid, r.branchid, " +
            "(m.semesterno + 1) / 2 as yearid, coalesce(h.hostelname, '') as hostelname, coalesce(t.halt, '') as haltname, coalesce(v.locationname, a.pavillage, '') as village " +
            "from students s join tblrollnumbers r on r.studentid = s.studentid join semesters m on m.semesterid = r.semesterid " +
            "left join hostels h on h.hostelid = s.hostelid left join studentaddresses a on a.studentid = s.studentid " +
            "left join locations v on v.locationid = a.pavillageid left join studenttransport st2 on st2.studentid = s.studentid left join halts t on t.haltid = st2.haltid) ";

        const string StrengthCourses = "select courseid as \"CourseId\", coursename as \"CourseName\" from courses order by courseid;";
        const string StrengthBranches = "select courseid as \"CourseId\", branchid as \"BranchId\", coalesce(nullif(shortname, ''), branchname) as \"Branch\" from branches order by branchid;";
        const string StrengthYears = StudentsNow + "select distinct courseid as \"CourseId\", yearid as \"YearId\", " +
            "(array['I', 'II', 'III', 'IV', 'V', 'VI'])[yearid] || ' Year' as \"YearName\" from st order by 1, 2;";

        /// <summary>
        /// College strength by course, branch and year of study. Tables: [categories,] courses, branches,
        /// years, strength, academic year. Strength: boys, girls and total (CB, CG, CT) of all, of transport
        /// (T), hostel (H) and own transport (O); caste-wise, CB and CG of each category CT.
        /// </summary>
        public DataSet GetCollegeStrength(bool casteWise)
        {
            string counts = "count(*) filter (where gender = 'M') as \"CB\", count(*) filter (where gender = 'F') as \"CG\"";
            string[,] kinds = { { "T", "haltname <> ''" }, { "H", "hostelname <> ''" }, { "O", "haltname = '' and hostelname = ''" } };
            for (int i = 0; !casteWise && i < 3; i++)
                counts += string.Format(", count(*) filter (where gender = 'M' and {1}) as \"{0}B\", count(*) filter (where gender = 'F' and {1}) as \"{0}G\", " +
                    "count(*) filter (where {1}) as \"{0}T\"", kinds[i, 0], kinds[i, 1]);
            return GetDataSet((casteWise ? "select casteid as \"CategoryId\", castename as \"CategoryName\" from castes where parentid is null order by castename;" : "") +
                StrengthCourses + StrengthBranches + StrengthYears + StudentsNow +
                "select courseid as \"CourseId\", branchid as \"BranchId\", yearid as \"YearId\", " +
                (casteWise ? "categoryid as \"CT\", " + counts + " from st where categoryid is not null group by 1, 2, 3, 4;"
                           : "count(*) as \"CT\", " + counts + " from st group by 1, 2, 3;") +
                "select @p0::text as \"AcadamicYear\"", General.AcadamicYear);
        }

        /// <summary>College strength by seat type. Tables: courses, years, branches, seat types, a row per student.</summary>
        public DataSet GetCollegeStrength()
        {
            return GetDataSet(StrengthCourses + StrengthYears + StrengthBranches + SeatTypes + ";" + StudentsNow +
                "select branchid as \"BranchId\", yearid as \"YearId\", gender as \"Gender\", seattypeid as \"SeatTypeId\" from st where seattypeid is not null");
        }

        /// <summary>The students behind a college strength figure; branch 0, category '-' and seat type 0 leave the choice out.</summary>
        public DataTable GetStudentsList(int courseId, int branchId, int yearId, char gender, string category, int seatTypeId)
        {
            return GetDataTable(StudentsNow + "select rollno, studentname, village, haltname, hostelname from st left join castes c on c.casteid = st.categoryid " +
                "where courseid = @p0 and (@p1 = 0 or branchid = @p1) and yearid = @p2 and gender = @p3 and (@p4 = '-' or c.castename = @p4) and (@p5 = 0 or seattypeid = @p5)",
                courseId, branchId, yearId, gender.ToString(), category, seatTypeId);
        }

        /// <summary>Scholarship students of a class (branch 0 for all), of a category name ('-All-' all) and caste (0 all).</summary>
        public DataTable GetScholarshipStudents(int courseId, int branchId, int semesterId, string category, int casteId)
        {
            return GetDataTable(
                "select r.rollno as \"RollNo\", s.studentname as \"StudentName\", coalesce(k.castename, s.caste) as \"Caste\", s.admissionno as \"ApplicationNo\", " +
                "s.bankacno as \"BankAcNo\" from students s join tblrollnumbers r on r.studentid = s.studentid " +
                "left join castes c on c.casteid = s.categoryid left join castes k on k.casteid = s.casteid " +
                "where s.scholarship and r.courseid = @p0 and (@p1 = 0 or r.branchid = @p1) and r.semesterid = @p2 " +
                "and (@p3 = '-All-' or c.castename = @p3) and (@p4 = 0 or s.casteid = @p4) order by r.rollno",
                courseId, branchId, semesterId, category, casteId);
        }

        #endregion
    }
}
