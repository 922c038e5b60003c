/*
 * Serves a page that generates roll numbers for a course, branch, semester and year. Page_Load
 * fills the course list and a five-year list once and attaches client handlers that call back into
 * the Ajax methods. FillBranches returns branch and semester drop-downs for a course, joined by
 * '~'. GenerateRollNumbers asks the DAL to create the numbers and renders either the resulting
 * students as a table or the DAL's error text.
 */
using Microsoft.VisualBasic;
using System;
using System.Data;
using System.Linq;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;

public class GenerateRollNos : System.Web.UI.Page
{
    protected DropDownList ddlCourse;
    protected DropDownList ddlYear;
    NsCAPDAL.CAPAdminDAL dalRollNos;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registered on every load, so the Ajax proxies are emitted on postbacks too.
        Ajax.Utility.RegisterTypeForAjax(typeof(GenerateRollNos));
        if (!IsPostBack)
        {
            ddlCourse.DataTextField = "CourseName";
            ddlCourse.DataValueField = "CourseId";
            dalRollNos = new NsCAPDAL.CAPAdminDAL();
            DataTableCollection dtc = dalRollNos.GetCourses(false);
            ddlCourse.DataSource = dtc[0];
            // Only the first table of the returned collection is bound, with CourseName as the
            // text and CourseId as the value.
            ddlCourse.DataBind();
            ddlCourse.Attributes.Add("onchange", "OnRollNoCourseChange()");
            // The master page must contain a MasterBody control, or the next line throws a
            // NullReferenceException.
            HtmlGenericControl bodyMaster = (HtmlGenericControl)Master.FindControl("MasterBody");
            bodyMaster.Attributes.Add("onload", "RollNumbersOnLoad()");
            // The list holds the year Y from General.ConvertUTCTimeToIndianTime, then Y-1 down to
            // Y-4, newest first, so Y is the initial selection.
            int year = General.ConvertUTCTimeToIndianTime().Year;
            ddlYear.Items.Add(year.ToString());
            year = year - 1;
            ddlYear.Items.Add(year.ToString());
            year = year - 1;
            ddlYear.Items.Add(year.ToString());
            year = year - 1;
            ddlYear.Items.Add(year.ToString());
            year = year - 1;
            ddlYear.Items.Add(year.ToString());
            ddlYear.Attributes.Add("onchange", "RefreshRollNos()");
        }
        
    }

    private static string Encode(object value)
    {
        return HttpUtility.HtmlEncode(Convert.ToString(value)).Replace("'", "&#39;");
    }

    [Ajax.AjaxMethod]
    public string FillBranches(int CourseId)
    {
        dalRollNos = new NsCAPDAL.CAPAdminDAL();
        DataSet ds = dalRollNos.GetBranches(CourseId);
        StringBuilder sb = new StringBuilder();
        sb.Append("<select id='ddlBranch' style='width:95%' onchange='RefreshRollNos()'><option value='0'>-Select Branch-</option>");
        foreach (DataRow drow in ds.Tables[0].Rows)
        {
            // Branch options come from the first table and semester options from the second;
            // unlike the sections page, the semester options carry no Batch title.
            sb.Append("<option value='" + Encode(drow["BranchId"]) + "'>" + Encode(drow["BranchName"]) + "</option>");
        }
        sb.Append("</select>");
        sb.Append("~<select id='ddlSemester' style='width:100%' onchange='RefreshRollNos()'><option value='0'>-Select Semester-</option>");
        foreach (DataRow drow in ds.Tables[1].Rows)
        {
            sb.Append("<option value='" + Encode(drow["SemesterId"]) + "'>" + Encode(drow["SemesterName"]) + "</option>");
        }
        sb.Append("</select>");
        return sb.ToString();
    }

    [Ajax.AjaxMethod]
    public string GenerateRollNumbers(int CourseId, int BranchId, string YearCode, int SemesterId, string AdmissionType)
    {
        StringBuilder sb = new StringBuilder();
        dalRollNos = new NsCAPDAL.CAPAdminDAL();
        DataTable dt = new DataTable();
        // AdmissionType must be a one-character string, or Convert.ToChar throws. dt is passed by
        // reference so the DAL can fill or replace it, and a non-empty return value is treated as
        // error text.
        String error = dalRollNos.GenerateRollNos(CourseId, BranchId, YearCode, ref dt, SemesterId, Convert.ToChar(AdmissionType));
        if (error == "")
        {
            if (dt != null)
            {
                int cnt = dt.Rows.Count;
                // An empty table with no error returns an empty string, which the page's script
                // shows as no students in the class.
                if (cnt > 0)
                {
                    sb.Append("<table width='75%' cellpadding='2' cellspacing='2' class='gvStyle'><tr class='gvHeaderStyle'><td style='width:15%'>Rool No</td><td>Name Of The Student</td></tr>");
                    for (int i = 0; i < cnt; i++)
                    {
                        DataRow dr = dt.Rows[i];
                        sb.Append("<tr align='left'><td>" + Encode(dr["RollNo"]) + "</td><td>" + Encode(dr["StudentName"]) + "</td></tr>");
                    }
                    sb.Append("<tr><td colspan='2'><span class='subMainHead'>" + error + "</span></td></tr>");
                    sb.Append("</table>");
                }
            }
            else
            {
                // A null table with no error yields a span whose text is empty.
                sb.Append("<span class='subMainHead'>" + error + "</span>");
            }
        }
        else
        {
            // The DAL's error text is shown without a table.
            sb.Append("<span class='subMainHead'>" + error + "</span>");
        }
        return sb.ToString();
    }
}
