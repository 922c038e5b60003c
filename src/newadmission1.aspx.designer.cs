#pragma warning disable 1591

/// <summary>
/// Controls of the quick admission page.
/// </summary>
public partial class Admissions_newadmission1 {
    protected global::System.Web.UI.WebControls.DropDownList ddlBranch;
    protected global::System.Web.UI.WebControls.DropDownList ddlSemester;
    protected global::System.Web.UI.WebControls.DropDownList ddlBatch;
}

#pragma warning restore 1591
