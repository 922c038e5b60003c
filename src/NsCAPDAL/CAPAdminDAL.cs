using System;
using System.Data;

namespace NsCAPDAL
{
    /// <summary>
    /// The admissions data layer. Its members are split by area over the CAPAdminDAL.*.cs files.
    /// </summary>
    public partial class CAPAdminDAL : DALBase
    {
        #region Castes

        /// <summary>The categories: castes with no parent.</summary>
        public DataTable GetCastes()
        {
            return GetDataTable("select casteid as \"CasteId\", castename as \"CasteName\" from castes where parentid is null order by castename");
        }

        /// <summary>The castes of a category; 0 gives every caste and category (the import looks sub-castes up in it).</summary>
        public DataTable GetCastes(int parentId)
        {
            return GetDataTable("select casteid as \"CasteId\", castename as \"CasteName\", coalesce(parentid, 0) as \"ParentId\" from castes where @p0 = 0 or parentid = @p0 order by castename", parentId);
        }

        /// <summary>Adds a category (CasteId 0) or renames one.</summary>
        public string InsertUpdateCaste(int CasteId, string CasteName)
        {
            return InsertUpdateCaste(CasteId, CasteName, 0);
        }

        /// <summary>Adds a caste of a category (CasteId 0) or renames one.</summary>
        public string InsertUpdateCaste(int CasteId, string CasteName, int ParentId)
        {
            if (CasteId == 0)
                return Execute("insert into castes (castename, parentid) values (@p0, nullif(@p1, 0))", CasteName.Trim(), ParentId);
            return Execute("update castes set castename = @p0 where casteid = @p1", CasteName.Trim(), CasteId);
        }

        public string DeleteCaste(int CasteId)
        {
            return Execute("delete from castes where casteid = @p0", CasteId);
        }

        #endregion

        #region Courses

        /// <summary>Table 0: the courses (all of them, whatever the flag).</summary>
        public DataTableCollection GetCourses(bool all)
        {
            return GetDataSet("select courseid as \"CourseId\", coursename as \"CourseName\", shortname as \"ShortName\", duration as \"Duration\" from courses order by courseid").Tables;
        }

        /// <summary>
        /// The branches of a course, its semesters with the batch now studying each (two semesters a
        /// year, the academic year starting in June), and the course itself.
        /// </summary>
        public DataSet GetBranches(int courseId)
        {
            return GetDataSet(
                "select branchid as \"BranchId\", branchname as \"BranchName\", shortname as \"ShortName\", code as \"Code\" from branches where courseid = @p0 order by branchid;" +
                "select semesterid as \"SemesterId\", semestername as \"SemesterName\", semesterno as \"SemesterNo\", " +
                "extract(year from current_date - interval '5 months')::int - (semesterno - 1) / 2 as \"Batch\" from semesters where courseid = @p0 order by semesterno;" +
                "select courseid as \"CourseId\", coursename as \"CourseName\", duration as \"Duration\" from courses where courseid = @p0", courseId);
        }

        #endregion
    }
}
