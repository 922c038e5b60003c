/*
 * Sends any request whose session has neither UserId nor UserCode to the sign-in page, with the
 * URL it asked for in ReturnUrl.
 */
using System;
using System.Web.UI.HtmlControls;

public partial class CAPMaster : System.Web.UI.MasterPage
{
    protected HtmlGenericControl MasterBody;

    protected void Page_Init(object sender, EventArgs e)
    {
        // Nobody signed in: the sign-in page first.
        if (Session["UserId"] == null && Session["UserCode"] == null)
            Response.Redirect("~/Login.aspx?ReturnUrl=" + Server.UrlEncode(Request.RawUrl));
    }
}
