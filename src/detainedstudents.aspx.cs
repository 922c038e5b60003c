/*
 * Lets staff pick a course, list its detained students and promote the ones they select. Page_Load
 * fills the course dropdown, and its change event runs client script that calls
 * ShowDetainedStudents through the Ajax proxy. That method returns a finished HTML table with a
 * checkbox, a semester select and a join-date box for each student. PromoteDetainedStudents later
 * receives the client's choices as strings and an array, and passes them with the session user to
 * CAPAdminDAL.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Ajax;
using NsCAPDAL;

public partial class Admissions_detainedstudents : System.Web.UI.Page
{
    /// <summary>
    /// Each method assigns a new CAPAdminDAL here before using it, because the value does not carry
    /// over from Page_Load into later Ajax requests.
    /// </summary>
    CAPAdminDAL objAdmin;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, so the client proxies for the AjaxMethod
        // members are emitted each time the page renders.
        Utility.RegisterTypeForAjax(typeof(Admissions_detainedstudents));
        if (!Page.IsPostBack)
        {
            HtmlGenericControl body = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (body != null) body.Attributes.Add("onload", "_onBodyLoad()");

            objAdmin = new CAPAdminDAL();
            DataTable dt = objAdmin.GetCourses(false)[0];

            //Create Default Course Dropdown item with Zero(0) value
            DataRow dr = dt.NewRow();
            dr["CourseId"] = 0;
            dr["CourseName"] = "-Select-";
            // Inserted at index 0 before binding, so "-Select-" with value 0 is the first and
            // initially selected item.
            dt.Rows.InsertAt(dr, 0);

            ddlCourse.DataTextField = "CourseName";
            ddlCourse.DataValueField = "CourseId";
            ddlCourse.DataSource = dt;
            ddlCourse.DataBind();
            ddlCourse.Attributes.Add("onchange", "_fillDetainedStudents(this)");
        }
    }

    [AjaxMethod]
    public string ShowDetainedStudents(int CourseId)
    {
        StringBuilder strHtml = new StringBuilder();

        objAdmin = new CAPAdminDAL();

        // The set is read as students in table 0 and semesters in table 1. A null set renders the
        // database error text instead.
        DataSet ds = objAdmin.GetDetainedStudents(CourseId);
        if (ds != null)
        {
            DataTable dt = ds.Tables[0];
            DataTable dtSems = ds.Tables[1];
            if (dt.Rows.Count > 0)
            {
                strHtml.Append("<table cellspacing='0' class='popupTable' id='tblStudents'>");
                strHtml.Append("<tr class='gvHeaderStyle' align='left'>");
                strHtml.Append("<td>Sl.No</td><td></td><td>Roll.No</td><td>Name</td><td>Branch</td>");
                strHtml.Append("<td>Detained in</td><td>Promote to</td><td>Join Date<br/>(dd/MM/yyyy)</td>");
                strHtml.Append("</tr>");
                // i is the 1-based serial and also the suffix of the join-date boxes, so
                // txt_1..txt_n follow row order. Each checkbox id carries StudentId and BranchId,
                // for example chk_57_3 for student 57 in branch 3.
                int i = 1;
                foreach (DataRow dr in dt.Rows)
                {
                    strHtml.Append("<tr align='left'><td>" + i + "</td>");
                    strHtml.Append("<td><input type='checkbox' id='chk_" + dr["StudentId"].ToString()
                                            + "_" + dr["BranchId"].ToString() + "'/></td>");
                    strHtml.Append("<td>" + HttpUtility.HtmlEncode(dr["RollNo"].ToString()) + "</td>");
                    strHtml.Append("<td>" + HttpUtility.HtmlEncode(dr["StudentName"].ToString()) + "</td>");
                    strHtml.Append("<td>" + HttpUtility.HtmlEncode(dr["Branch"].ToString()) + "</td>");
                    strHtml.Append("<td>" + HttpUtility.HtmlEncode(dr["SemesterName"].ToString()) + "</td>");

                    // The filter does not depend on the current row, so every student gets the
                    // same list of semesters with a non-negative id.
                    DataRow[] drSemesters = dtSems.Select("SemesterId>=0");
                    strHtml.Append("<td>" + FillSemesters(drSemesters) + "</td>");
                    strHtml.Append("<td><input type='text' maxlength='10' id='txt_" + i + "'/></td>");

                    strHtml.Append("</tr>");
                    i++;
                }

                strHtml.Append("</table><br/>");
                strHtml.Append("<div style='float:left'><input type='button' value='Promote' class='buttonStyle' onclick='_onPromoteClick()'/></div>");
                strHtml.Append("<div style='float:left'><input type='button' value='Cancel' class='buttonStyle' onclick=\"divStudents.innerHTML='';_ctlcourse.selectedIndex=0\"/></div>");
            }
            else
            {
                strHtml.Append("<span class='style24'>No detained students !</span>");
            }

        }
        else
        {
            strHtml.Append("<span class='style24'>Database error !</span>");
        }
        return strHtml.ToString();
    }

    /// <summary>
    /// Builds a select with no id, with one option per row: SemesterId as the value and
    /// SemesterName as the text. An empty array gives an empty select.
    /// </summary>
    public string FillSemesters(DataRow[] drSemesters)
    {
        StringBuilder strHtml = new StringBuilder();

        strHtml.Append("<select style='width:100%'>");
        foreach (DataRow dr in drSemesters)
        {
            strHtml.Append("<option value='" + dr["SemesterId"].ToString() + "'>"
                + dr["SemesterName"].ToString() + "</option>");
        }
        strHtml.Append("</select>");
        return strHtml.ToString();
    }

    [AjaxMethod(HttpSessionStateRequirement.Read)]
    public string PromoteDetainedStudents(string strStudentIds, string strSemesterIds, string[] arrJoinDates)
    {
        // The read-only session access granted by the attribute allows this check. Without LevelId
        // the method returns "SE" and calls no data method.
        if (Session["LevelId"] != null)
        {
            objAdmin = new CAPAdminDAL();
            StringBuilder strData = new StringBuilder();
            // New join dates
            for(int i=0;i<arrJoinDates.Length;i++)
            {
              // Entries equal to "-" are skipped, and each other date is converted and followed by
              // a comma. So {d1, "-", d2} gives "D1,D2,", which is two dates for three rows, with
              // a trailing comma.
              if(arrJoinDates[i]!="-")
              {
                  string joindate=General.DateConversion(arrJoinDates[i]);
                  strData.Append(joindate+",");
              }
            }
            
            // Convert.ToInt32 turns a missing UserId into 0. The data layer's reply goes back to
            // the client unchanged.
            return objAdmin.PromoteDetainedStudents(strStudentIds, strSemesterIds, strData.ToString(),
                                                Convert.ToInt32(Session["UserId"]));
        }
        else
            return "SE";
    }

}
