public partial class Admissions_admissionregister
{
    protected global::System.Web.UI.WebControls.DropDownList ddlCourse;
}
