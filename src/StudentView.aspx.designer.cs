#pragma warning disable 1591

/// <summary>
/// Controls of the student search page.
/// </summary>
public partial class StudentView {
    protected global::System.Web.UI.WebControls.TextBox stdid_txt;
    protected global::System.Web.UI.WebControls.Button submit_butt;
    protected global::System.Web.UI.WebControls.Label lblStatus;
}

#pragma warning restore 1591
