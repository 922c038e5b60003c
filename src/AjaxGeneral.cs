using System.Data;
using NsCAPDAL;

/// <summary>
/// Ajax methods shared by several pages (registered by the admission register and the admissions
/// report; the student location report loads its script in its markup).
/// </summary>
public class AjaxGeneral
{
    /// <summary>The courses: CourseId, CourseName.</summary>
    [Ajax.AjaxMethod]
    public DataTable GetCourses()
    {
        return new CAPAdminDAL().GetCourses(false)[0];
    }
}
