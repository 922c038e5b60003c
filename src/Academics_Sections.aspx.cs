/*
 * Serves a page that assigns students to sections through Ajax methods that return HTML fragments
 * built from CAPAdminDAL data. Page_Load binds the course list and wires the client handlers.
 * fillBranchesByCourse returns branch and semester drop-downs for a chosen course, and
 * FillSections returns a section list sized from the branch's stored section count. getStudents
 * renders two student lists with buttons for shifting students between them, and
 * UpdateStudentsSection writes the chosen section back. Each Ajax method creates its own
 * CAPAdminDAL in the shared dal field, because Page_Load assigns it only on a first, non-postback
 * load.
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


public class Academics_Sections : System.Web.UI.Page
{
    NsCAPDAL.CAPAdminDAL dal;
    protected DropDownList ddlCourse;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Registered on every request, before the postback check, so the Ajax client proxies are
        // also emitted after postbacks.
        Ajax.Utility.RegisterTypeForAjax(typeof(Academics_Sections));
        if (!IsPostBack)
        {
            dal = new NsCAPDAL.CAPAdminDAL();
            DataTableCollection dtc = dal.GetCourses(false);
            ddlCourse.DataTextField = "CourseName";
            ddlCourse.DataValueField = "CourseId";
            // Only the first table of the returned collection is bound; its CourseName and
            // CourseId columns supply each item's text and value.
            ddlCourse.DataSource = dtc[0];
            ddlCourse.DataBind();

            // The master page must contain a control with id MasterBody; if FindControl finds
            // none, the next line throws a NullReferenceException.
            HtmlGenericControl bodyMaster = (HtmlGenericControl)Master.FindControl("MasterBody");
            bodyMaster.Attributes.Add("onload", "_onBodyLoad()");
        }
        // Set outside the postback check, so it is added on every request, postbacks included.
        ddlCourse.Attributes.Add("onchange", " fillBranches();");

    }

    /// <summary>
    /// Convert.ToString turns null and DBNull into an empty string, and after HTML encoding any
    /// apostrophe becomes &amp;#39;, so a value cannot close the single-quoted attributes that all
    /// the markup here uses.
    /// </summary>
    private static string Encode(object value)
    {
        return HttpUtility.HtmlEncode(Convert.ToString(value)).Replace("'", "&#39;");
    }

    [Ajax.AjaxMethod]
    public string fillBranchesByCourse(int crseId)
    {
        StringBuilder sb = new StringBuilder();
        dal = new NsCAPDAL.CAPAdminDAL();
        DataSet ds = new DataSet();
        ds = dal.GetBranches(crseId);
        // The branch list is built from the first table and the semester list from the second;
        // both select elements are returned as one string joined by a '~' character.
        sb.Append("<select id='ddlBranch' style='width:90%' onchange='_fillSections();_onSectionChange()'><option value='0'>-Select Branch-</option>");
        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
        {
            sb.Append("<option value='" + Encode(ds.Tables[0].Rows[i]["BranchId"]) + "'>" + Encode(ds.Tables[0].Rows[i]["BranchName"]) + "</option>");
        }
        sb.Append("</select>");
        sb.Append("~<select id='ddlSemester' style='width:100%' onchange='_fillSections();_onSectionChange();'><option value='0'>-Select Semester-</option>");
        foreach (DataRow drow in ds.Tables[1].Rows)
        {
            // Each semester option carries its Batch value in the title attribute, alongside the
            // SemesterId value.
            sb.Append("<option value='" + Encode(drow["SemesterId"]) + "' title='" + Encode(drow["Batch"]) + "'>" + Encode(drow["SemesterName"]) + "</option>");
        }
        sb.Append("</select>");
        return sb.ToString();
    }

    [Ajax.AjaxMethod]
    public string FillSections(int courseId, int batch, int branchId)
    {
        StringBuilder sb = new StringBuilder();
        // Section 1 is always offered, even when batch is not positive or no section row is found.
        sb.Append("<select id='ddlSection'><option value='1'>Section 1</option>");
        if (batch > 0)
        {
            dal = new NsCAPDAL.CAPAdminDAL();
            DataTable dt = dal.GetBranchSections(courseId, branchId, batch);
            int sections = 1;
            if (dt != null && dt.Rows.Count > 0)
            {
                // Convert.ToInt16 throws on a DBNull or out-of-range value. Example: NoOfSections
                // 3 makes the loop below add Sections 2 and 3, so the list holds 1 to 3; a value
                // of 0 or 1 adds nothing.
                sections = Convert.ToInt16(dt.Rows[0]["NoOfSections"]);
            }

            int i = 2;
            while (sections > 1)
            {
                sb.Append("<option value='" + i + "'>Section " + i + "</option>");
                i++; sections--;
            }
        }
        sb.Append("</select>");
        return sb.ToString();
    }

    /// <summary>
    /// Get the students list related to the specified course,branch and semester.
    /// </summary>
    /// <param name="noOfSections">For allocatin drop down list to conatin all sections</param>
    /// <returns>HTML string of the drop downs of student's list</returns>
    [Ajax.AjaxMethod]
    public string getStudents(int CourseId, int BranchId, int SectionId, int SemesterId, bool AllowNew, int noOfSections)
    {
        StringBuilder sb = new StringBuilder();
        dal = new NsCAPDAL.CAPAdminDAL();
        String errorMsg = "";
        DataSet ds = dal.GetStudentsForSections(CourseId, BranchId, SectionId, ref errorMsg, SemesterId);
        if (errorMsg == "")
        {
            if (ds.Tables.Count == 2) //If the tables are present to display students in the three list boxes
            {
                sb.Append("<table width='100%' id='tblShift'><tr><td width='45%' align='right'>");
                String strPassedText = "";
                // The >> button is disabled when the second table, which fills lstLeft, is empty.
                if (ds.Tables[1].Rows.Count == 0)
                {
                    strPassedText = "disabled";
                }
                else
                {
                    strPassedText = "";
                }
                sb.Append("<select size='10' id='lstLeft'  multiple='multiple'>");
                foreach (DataRow dr in ds.Tables[1].Rows)
                {
                    sb.Append("<option value='" + Encode(dr["StudentId"]) + "'>" + Encode(dr["RollNo"]) + " - " + Encode(dr["StudentName"]) + "</option>");
                }
                sb.Append("</select></td><td align='center'>");
                sb.Append("<input class='buttonStyle' id='btnShift'  type='button' onclick='ItemFromLeftToRight()' ");
                sb.Append(" value='>>' " + strPassedText + " /><br /><br />");
                sb.Append("<input id='btnShift1' class='buttonStyle' type='button' onclick='ItemFromRightToLeft()' ");
                strPassedText = "";
                // Likewise, the << button is disabled when the first table, shown in lstRight, is
                // empty.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    strPassedText = "disabled";
                }
                else
                {
                    strPassedText = "";
                }
                sb.Append(" value='<<' " + strPassedText + " /></td><td width='45%' valign='top'>");
                sb.Append("<select id='ddlRSection'><option value='0'>Select Section</option>");
                // Options run from 1 to noOfSections; a zero or negative count leaves only the
                // Select Section placeholder.
                for (int i = 1; i <= noOfSections; i++)
                {
                    sb.Append("<option value='" + i + "'>Section " + i + "</option>");
                }
                sb.Append("</select><br/>");
                sb.Append("<select size='10' id='lstRight'  multiple='multiple'>");
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    sb.Append("<option value='" + Encode(dr["StudentId"]) + "'>" + Encode(dr["RollNo"]) + " - " + Encode(dr["StudentName"]) + "</option>");
                }
                sb.Append("</select></td></tr><tr><td align='center' colspan='3'>");
                // Save is rendered disabled unless AllowNew is true.
                sb.Append("<input type='button' class='buttonStyle' id='btnSave' value='Save' onclick='_onSaveClick()' "+(AllowNew==true?"":"disabled='disabled'")+"/>");
                sb.Append("&nbsp;<input type='button' value='Cancel' class='buttonStyle' onclick='_onSectionChange()'/> </td></tr></table>");
            }
            else
            {
                sb.Append("<b style='color:Blue'>Insuffiecient Data.</b>");
            }
        }
        else
        {
            sb.Append("<b style='color:red'>" + errorMsg + "</b>");
        }
        return sb.ToString();
    }

    [Ajax.AjaxMethod]
    public string UpdateStudentsSection(string StudentIds, int Section)
    {
        dal = new NsCAPDAL.CAPAdminDAL();
        StringBuilder ids = new StringBuilder();
        // A null StudentIds is treated as empty, pieces that do not parse as integers are dropped,
        // and each kept id is written back from its parsed integer.
        foreach (string id in (StudentIds ?? "").Split(','))
        {
            int studentId;
            if (int.TryParse(id.Trim(), out studentId))
            {
                ids.Append(studentId + ",");
            }
        }
        // The list always ends in 0, which closes the trailing comma and keeps the IN list
        // non-empty; for example "5, x,7" gives In(5,7,0).
        String query = "Update tblRollNumbers Set SectionId=" + Section + " Where StudentId In(" + ids.ToString() + "0)";
        return dal.UpdateStudentsSection(query);
    }
}
