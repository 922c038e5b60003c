using System.Web.UI.WebControls;

public partial class Admissions_detainedstudents
{
    protected DropDownList ddlCourse;
}
