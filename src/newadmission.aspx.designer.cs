#pragma warning disable 1591

/// <summary>
/// Controls of the new admission page.
/// </summary>
public partial class Admissions_newadmission {
    protected global::System.Web.UI.WebControls.HiddenField hdnMode;
    protected global::System.Web.UI.WebControls.DropDownList ddlCourse;
    protected global::System.Web.UI.WebControls.DropDownList ddlCategory;
    protected global::System.Web.UI.WebControls.DropDownList ddlSeat;
}

#pragma warning restore 1591
