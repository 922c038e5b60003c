using System;
using System.Data;
using System.Linq;

namespace NsCAPDAL
{
    public partial class CAPAdminDAL
    {
        #region Detained students

        /// <summary>The items of a comma-separated list, without blanks.</summary>
        static string[] Items(string list)
        {
            return (list ?? "").Split(',').Select(i => i.Trim()).Where(i => i != "").ToArray();
        }

        /// <summary>
        /// Detains the students of three comma-separated roll number lists: for attendance (A), for
        /// credits (C) and for both (B; also a roll number in more than one list). A student still
        /// detained gets the new reason. "" on success, else the message (nothing is saved when a
        /// roll number does not exist).
        /// </summary>
        public string StudentsDetaining(string attendanceDetainees, string creditsDetainees, string bothDetainees)
        {
            string[] a = Items(attendanceDetainees), c = Items(creditsDetainees), b = Items(bothDetainees);
            string missing = Convert.ToString(GetScalar("select string_agg(r, ', ') from unnest(@p0) r where not exists (select 1 from tblrollnumbers where upper(rollno) = upper(r))",
                (object)a.Concat(c).Concat(b).ToArray()));
            if (missing != "")
                return "Roll number(s) not found: " + missing;
            return Execute("insert into detentions (studentid, semesterid, batch, detainedby) " +
                "select t.studentid, t.semesterid, t.batch, case when count(distinct d.reason) > 1 then 'B' else min(d.reason) end " +
                "from (select unnest(@p0) as r, 'A' as reason union all select unnest(@p1), 'C' union all select unnest(@p2), 'B') d " +
                "join tblrollnumbers t on upper(t.rollno) = upper(d.r) group by t.studentid, t.semesterid, t.batch " +
                "on conflict (studentid) where not promoted do update set semesterid = excluded.semesterid, batch = excluded.batch, detainedby = excluded.detainedby, detainedon = current_date",
                a, c, b);
        }

        const string DetainedStudents = "select d.studentid as \"StudentId\", t.branchid as \"BranchId\", t.rollno as \"RollNo\", s.studentname as \"StudentName\", " +
            "b.shortname as \"Branch\", m.semestername as \"SemesterName\", d.detainedby as \"DetainedBy\" from detentions d join tblrollnumbers t using (studentid) " +
            "join students s using (studentid) join branches b on b.branchid = t.branchid join semesters m on m.semesterid = d.semesterid where not d.promoted and t.courseid = @p0";

        /// <summary>The students of a course still detained, then the course's semesters.</summary>
        public DataSet GetDetainedStudents(int courseId)
        {
            return GetDataSet(DetainedStudents + " order by t.branchid, t.rollno;" +
                "select semesterid as \"SemesterId\", semestername as \"SemesterName\" from semesters where courseid = @p0 order by semesterno", courseId);
        }

        /// <summary>The students of a course still detained for a reason; a branch, semester or batch of 0 takes them all.</summary>
        public DataSet GetDetainedStudents(int courseId, int branchId, int semesterId, char detainedBy, int batch)
        {
            return GetDataSet(DetainedStudents + " and (@p1 = 0 or t.branchid = @p1) and (@p2 = 0 or d.semesterid = @p2) and d.detainedby = @p3 and (@p4 = 0 or d.batch = @p4) order by t.branchid, t.rollno",
                courseId, branchId, semesterId, detainedBy.ToString(), batch);
        }

        /// <summary>
        /// Promotes detained students (comma-separated student ids, with the semesters and join dates
        /// yyyy-MM-dd in the same order): each joins the semester with the batch studying it at the
        /// join date. "" on success, else the error.
        /// </summary>
        public string PromoteDetainedStudents(string studentIds, string semesterIds, string joinDates, int userId)
        {
            return Execute("with p as (select * from unnest(@p0::int[], @p1::int[], @p2::date[]) as p (studentid, semesterid, joindate)), " +
                "d as (update detentions x set promoted = true, promotedto = p.semesterid, joindate = p.joindate, promotedby = @p3 from p " +
                "where x.studentid = p.studentid and not x.promoted returning x.studentid) " +
                "update tblrollnumbers t set semesterid = p.semesterid, batch = extract(year from p.joindate - interval '5 months')::int - (m.semesterno - 1) / 2 " +
                "from p join semesters m on m.semesterid = p.semesterid where t.studentid = p.studentid and t.studentid in (select studentid from d)",
                Items(studentIds), Items(semesterIds), Items(joinDates), userId);
        }

        /// <summary>The students with a rejoin date, their class now and the date (dd/mm/yyyy).</summary>
        public DataTable GetRejoinedStudents()
        {
            return GetDataTable("select t.rollno, s.studentname, c.coursename, b.shortname as branch, m.semestername, to_char(j.rejoindate, 'DD/MM/YYYY') as joindate " +
                "from rejoindates j join tblrollnumbers t using (studentid) join students s using (studentid) join courses c on c.courseid = t.courseid " +
                "join branches b on b.branchid = t.branchid join semesters m on m.semesterid = t.semesterid order by j.rejoindate, t.rollno");
        }

        #endregion
    }
}
