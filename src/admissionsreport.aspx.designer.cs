#pragma warning disable 1591

/// <summary>
/// Controls of the admissions report page.
/// </summary>
public partial class Admissions_AdmissionsReport {
    protected global::System.Web.UI.WebControls.DropDownList ddlYear;
    protected global::System.Web.UI.WebControls.DropDownList ddlCourse;
    protected global::System.Web.UI.WebControls.DropDownList ddlSeatType;
    protected global::System.Web.UI.WebControls.DropDownList ddlCategory;
    protected global::System.Web.UI.WebControls.DropDownList ddlCCourse;
    protected global::System.Web.UI.WebControls.DropDownList ddlCCategory;
    protected global::System.Web.UI.HtmlControls.HtmlSelect ddlCSeatType;
    protected global::System.Web.UI.WebControls.DropDownList ddlCatCourse;
    protected global::System.Web.UI.WebControls.DropDownList ddlCatyear;
}

#pragma warning restore 1591
