/*
 * Looks up a student by the admission number typed into stdid_txt and, when one is found,
 * redirects to newadmission.aspx with the student id, a screen id and the roll number. On first
 * load it either shows a number passed in Context.Items with an error message or focuses the empty
 * box.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class StudentView : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            // Context.Items lasts for one request only, so this value must have been set earlier
            // in the same request, not on an earlier page view.
            if (Context.Items["ano"] != null)
            {
                lblStatus.Visible = true;
                lblStatus.Text = "Invalid admission number, please retry ! ";
                stdid_txt.Text = Context.Items["ano"].ToString();
            }
            else
            {
                lblStatus.Visible = false;
                stdid_txt.Focus();
            }
            stdid_txt.Attributes.Add("onkeypress", "return _onKeyPress()");
        }
    }
    protected void submit_butt_Click(object sender, EventArgs e)
    {
        lblStatus.Visible = false;
        NsCAPDAL.CAPAdminDAL objAdmin = new NsCAPDAL.CAPAdminDAL();
        string strReturnMessage = "";
        DataTable dt = objAdmin.GetStudentDetails(stdid_txt.Text.Trim(), ref strReturnMessage);
        // An empty message means the lookup ran. A null table or zero rows then leaves the page
        // unchanged, with no message shown.
        if (strReturnMessage == "")
        {
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    string stdRollno = dt.Rows[0]["RollNo"].ToString();
                    DataTable dt1 = objAdmin.GetScreenDetailsByLinkPage("newadmission.aspx");
                    string sId = "0";
                    // Zero or several matching screens leave sId as "0".
                    if (dt1.Rows.Count == 1)
                    {
                        sId = dt1.Rows[0]["ScreenId"].ToString();
                    }

                    Response.Redirect("newadmission.aspx?stdId=" + dt.Rows[0]["StudentId"].ToString().Trim()
                                    + "&scrid=" + sId + "&rollno=" + stdRollno);

                }
            } //if (dt != null)
        }
        else
        {
            lblStatus.Text = strReturnMessage;
            lblStatus.Visible = true;
        }
    }
}
