/*
 * Handles the page's one Ajax method, DetainedStudentsEntry, which passes its three detainee
 * strings unchanged to CAPAdminDAL.StudentsDetaining and returns that call's string. Page_Load
 * registers the class for Ajax on every request, and on the first load only it also sets the
 * master body's onload to _onBodyLoad().
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using NsCAPDAL;

public partial class Admissions_detainedstudentsentry : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Ajax.Utility.RegisterTypeForAjax(typeof(Admissions_detainedstudentsentry));

        if (!IsPostBack)
        {
            HtmlGenericControl body = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (body != null)
            {
                body.Attributes.Add("onload", "_onBodyLoad()");
            }            
        }
    }        
    [Ajax.AjaxMethod()]
    public string DetainedStudentsEntry(string attendanceDetainees, string creditsDetainees, string bothDetainees)
    {
        CAPAdminDAL objAdmin = new CAPAdminDAL();
        return objAdmin.StudentsDetaining(attendanceDetainees, creditsDetainees, bothDetainees);
    }
}
