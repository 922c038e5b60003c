#pragma warning disable 1591

/// <summary>
/// Controls of the barcode page.
/// </summary>
public partial class Admissions_barcode {
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}

#pragma warning restore 1591
