using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;

public partial class Admissions_GenerateIdCards : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        System.Web.UI.HtmlControls.HtmlGenericControl objBody = (System.Web.UI.HtmlControls.HtmlGenericControl)Master.FindControl("MasterBody");
        if (objBody != null) objBody.Attributes.Add("onscroll", "_onBodyScroll()");
    }
}
