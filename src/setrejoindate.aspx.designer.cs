#pragma warning disable 1591

/// <summary>
/// Controls of the rejoin date page.
/// </summary>
public partial class Admissions_setrejoindate {
    protected global::System.Web.UI.WebControls.FileUpload ctlFile;
}

#pragma warning restore 1591
