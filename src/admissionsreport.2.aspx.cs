using System;

using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Admissions_AdmissionsReport : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registering the page type lets the client-side Ajax proxy call this page's methods.
        Ajax.Utility.RegisterTypeForAjax(typeof(Admissions_AdmissionsReport));
    }
}
