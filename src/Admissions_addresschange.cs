/*
 * Lets a logged-in user see and change their mobile number and e-mail address through AJAX calls.
 * Page_Load registers the class so script can call its AjaxMethod members. On the first load only,
 * it also points the master body's onload at _onBodyLoad. ShowAddresses reads the record for the
 * session's UserCode through CAPAdminDAL and returns an HTML fragment with disabled inputs and
 * Edit/Cancel buttons. SaveAddresses sends the edited values back through the same data layer.
 * Both methods return "SE" instead when the session holds no UserCode.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Ajax;
using System.Web.SessionState;
using NsCAPDAL;
using System.Text;


public class Admissions_addresschange : System.Web.UI.Page, IRequiresSessionState
{
    #region Declaration

    /// <summary>
    /// Each AJAX method assigns a fresh instance here before use, so nothing carries over between
    /// calls.
    /// </summary>
    CAPAdminDAL objAdmin;

    #endregion

    #region Events

    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Admissions_addresschange));
        if (!IsPostBack)
        {
            // FindControl returns null when the master has no MasterBody control, and the check
            // below then skips it; a control of another type would make this cast throw.
            HtmlGenericControl bd = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (bd != null)
            {
                bd.Attributes.Add("onload", "_onBodyLoad()");
            }
        }
    }

    #endregion

    #region Methods

    #endregion

    #region AjaxMethods

    [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
    public string ShowAddresses(bool AllowEdit)
    {
        StringBuilder sb = new StringBuilder();
        if (Session["UserCode"] != null)
        {
            objAdmin = new CAPAdminDAL();
            DataTable dt = objAdmin.GetStudentAddresses(Session["UserCode"].ToString());
            // Only exactly one row renders the form; zero rows or several rows both produce the
            // "Invalid rollno !" message.
            if (dt.Rows.Count == 1)
            {
                DataRow dr = dt.Rows[0];

                sb.Append("<table width='75%' class='popupTable' cellspacing='0' cellpadding='2'>");
                // Both values are HTML-encoded because they are placed inside single-quoted value
                // and title attributes, where a stray quote or angle bracket would otherwise end
                // the attribute early.
                string mobile = HttpUtility.HtmlEncode(dr["MobileNumber"].ToString());
                string email = HttpUtility.HtmlEncode(dr["EmailId"].ToString());

                sb.Append("<tr><td align='right' style='width:15%'>Mobile.No</td><td style='width:1%'>:</td>");
                sb.Append("<td align='left'><input type='text' id='txtMNo' value='" + mobile + "' disabled='disabled' title='" + mobile + "'/></td></tr>");

                sb.Append("<tr><td align='right'>E-mail</td><td style='width:1%'>:</td>");
                sb.Append("<td align='left'><input type='text' id='txtMail' value='" + email + "' disabled='disabled' title='" + email + "'/></td></tr>");

                sb.Append("<tr><td align='right'><input type='button' value='Edit' id='btnEdit' class='buttonStyle' onclick='_onEditClick(this)'></td><td></td>");
                sb.Append("<td align='left'><input type='button' value='Cancel' class='buttonStyle' onclick=\"_onCancelClick('C')\"></td></tr>");
                sb.Append("</table>");
            }
            else
            {
                sb.Append("<span class='style24'>Invalid rollno !</span>");
            }
        }
        else
        {
            sb.Append("SE");
        }
        return sb.ToString();
    }

    [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
    public string SaveAddresses(string mobileNo, string emailId)
    {
        if (Session["UserCode"] != null)
        {
            objAdmin = new CAPAdminDAL();
            // Whatever string the data layer returns is passed unchanged to the calling script.
            return objAdmin.ChangeStudentAddresses(Session["UserCode"].ToString(), mobileNo, emailId);
        }
        else
        {
            return "SE";
        }
    }

    #endregion

    
}
