#pragma warning disable 1591

/// <summary>
/// Controls of the ID cards page.
/// </summary>
public partial class Admissions_GenerateIdCards {
    protected global::System.Web.UI.WebControls.DropDownList ddlCourse;
    protected global::System.Web.UI.WebControls.DropDownList ddlHostel;
    protected global::System.Web.UI.WebControls.DropDownList ddlRoute;
}

#pragma warning restore 1591
