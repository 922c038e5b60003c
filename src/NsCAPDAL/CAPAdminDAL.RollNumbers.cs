using System;
using System.Data;

namespace NsCAPDAL
{
    public partial class CAPAdminDAL
    {
        #region Roll numbers, sections and student status

        const string ClassStudents = " from tblrollnumbers r join students s using (studentid) where r.courseid = @p0 and r.branchid = @p1 and r.semesterid = @p2";

        /// <summary>
        /// Numbers the students of a class (course, branch, semester and admission type: R regular,
        /// L lateral) that have no roll number yet, in the order of their names. A roll number is the
        /// last two digits of the year, the admission type, the branch code and a three-digit serial
        /// that goes on from the highest one given under that prefix: 26R05001, 26R05002 ... for the
        /// regular CSE (code 05) students of 2026. Numbers already given are kept. dt gets the roll
        /// numbers and names of the class; "" on success, the error otherwise.
        /// </summary>
        public string GenerateRollNos(int CourseId, int BranchId, string YearCode, ref DataTable dt, int SemesterId, char AdmissionType)
        {
            string error = Execute(
                "with p as (select right(@p4, 2) || @p3 || code as prefix from branches where branchid = @p1), " +
                "l as (select coalesce(max(substr(rollno, length(prefix) + 1)::int), 0) as n from tblrollnumbers, p " +
                "where rollno like prefix || '%' and substr(rollno, length(prefix) + 1) ~ '^[0-9]+$'), " +
                "t as (select r.studentid, row_number() over (order by s.studentname, r.studentid) as k" + ClassStudents +
                " and r.studenttype = @p3 and coalesce(r.rollno, '') = '') " +
                "update tblrollnumbers r set rollno = prefix || lpad((n + k)::text, 3, '0') from p, l, t where r.studentid = t.studentid",
                CourseId, BranchId, SemesterId, AdmissionType.ToString(), YearCode);
            if (error == "")
                dt = GetDataTable("select r.rollno as \"RollNo\", s.studentname as \"StudentName\"" + ClassStudents +
                    " and r.studenttype = @p3 and r.rollno <> '' order by r.rollno", CourseId, BranchId, SemesterId, AdmissionType.ToString());
            return error;
        }

        /// <summary>The number of sections of a branch's batch (NoOfSections), no row when none is set.</summary>
        public DataTable GetBranchSections(int courseId, int branchId, int batch)
        {
            return GetDataTable("select noofsections as \"NoOfSections\" from branchsections where courseid = @p0 and branchid = @p1 and batch = @p2", courseId, branchId, batch);
        }

        /// <summary>The students of a class: table 0 those of the other sections, table 1 those of the section.</summary>
        public DataSet GetStudentsForSections(int CourseId, int BranchId, int SectionId, ref string errorMsg, int SemesterId)
        {
            const string select = "select r.studentid as \"StudentId\", r.rollno as \"RollNo\", s.studentname as \"StudentName\"" + ClassStudents;
            try
            {
                return GetDataSet(select + " and r.sectionid <> @p3 order by r.rollno;" + select + " and r.sectionid = @p3 order by r.rollno",
                    CourseId, BranchId, SemesterId, SectionId);
            }
            catch (Exception ex)
            {
                errorMsg = ErrorMessage(ex);
                return null;
            }
        }

        /// <summary>Runs the sections page's update as it is.</summary>
        public string UpdateStudentsSection(string query)
        {
            return Execute(query);
        }

        /// <summary>The students of a branch's semester, of one section (0: all sections).</summary>
        public DataTable GetParentsAddress(int branchId, int semesterId, int sectionId)
        {
            return GetDataTable("select r.studentid as \"StudentId\", r.rollno as \"RollNo\", s.studentname as \"StudentName\" " +
                "from tblrollnumbers r join students s using (studentid) where r.branchid = @p0 and r.semesterid = @p1 and (@p2 = 0 or r.sectionid = @p2) order by r.rollno",
                branchId, semesterId, sectionId);
        }

        /// <summary>
        /// Runs the status page's update as it is; it writes the page's status (1 regular, 2 lateral,
        /// 3 detained), which the same transaction turns into the letters R, L and D of studenttype.
        /// </summary>
        public string UpdateStudentsStatus(string query)
        {
            return Execute(query + ";update tblrollnumbers set studenttype = translate(studenttype, '123', 'RLD') where studenttype in ('1', '2', '3')");
        }

        #endregion
    }
}
