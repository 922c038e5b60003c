/*
 * Records a student transfer from client script. SaveTransfer converts the date with
 * General.DateConversion, passes the roll number, remarks, date and type to CAPAdminDAL, and
 * returns its reply.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ajax;
using NsCAPDAL;

public partial class Admissions_stdtransfer : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Admissions_stdtransfer));
        if (!Page.IsPostBack)
        {
            HtmlGenericControl body = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (body != null) body.Attributes.Add("onload", "_onBodyLoad()");

        }
    }

    [AjaxMethod]
    public string SaveTransfer(string rollNo, string remarks, string transferDate, string transferType)
    {
        CAPAdminDAL objCapDAL = new CAPAdminDAL();

        transferDate = General.DateConversion(transferDate);

        // char.Parse throws unless transferType is exactly one character, so the client must send
        // a single-character type.
        return objCapDAL.StudentTransfer(rollNo, remarks, transferDate, char.Parse(transferType));

    }

}
