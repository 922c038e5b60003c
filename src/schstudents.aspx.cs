/*
 * Produces a printable scholarship students report filtered by course, branch, semester, category
 * and caste. Page_Load binds the CourseBranchSemester control on every request. On first load it
 * also fills the category dropdown, whose change event calls client script. FillCastes returns a
 * caste select for a parent id, and ShowScholarshipStudents returns the finished report HTML; both
 * are built on the server as strings.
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
using NsCommonWeb;

public partial class Admissions_schstudents : System.Web.UI.Page
{
    protected CourseBranchSemester CourseBranchSemester1;
    protected DropDownList ddlCategory;
    CAPAdminDAL objDal;

    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Admissions_schstudents));
        // Called before the IsPostBack check, so the course list is bound on every request,
        // postbacks included.
        CourseBranchSemester1.BindCourses();
        if (!Page.IsPostBack)
        {
            objDal = new CAPAdminDAL();
            DataTable dt = objDal.GetCastes();

            //Create Default Caste Dropdown item with Zero(0) value
            DataRow dr = dt.NewRow();
            dr["CasteId"] = 0;
            dr["CasteName"] = "-All-";
            // Inserting this row at index 0 makes "-All-" (0) the initial choice.
            dt.Rows.InsertAt(dr, 0);

            ddlCategory.DataTextField = "CasteName";
            ddlCategory.DataValueField = "CasteId";
            ddlCategory.DataSource = dt;
            ddlCategory.DataBind();
            ddlCategory.Attributes.Add("onchange", "_fillCastes()");

            HtmlGenericControl body = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (body != null) body.Attributes.Add("onload", "_onBodyLoad()");
        }
    }

    [AjaxMethod]
    public string ShowScholarshipStudents(int CourseId, int BranchId, int SemesterId, string Course, string Branch, string Semester,
                                                    string Category, int CasteId, bool AllowPrint)
    {

        StringBuilder strHtml = new StringBuilder();

        objDal = new CAPAdminDAL();
        // Only the ids, Category and CasteId reach the query. Course, Branch and Semester are
        // display names that are echoed into the heading.
        DataTable dt = objDal.GetScholarshipStudents(CourseId, BranchId, SemesterId, Category, CasteId);
        // An empty result gives only the "No data found !" message, with no utility buttons.
        if (dt.Rows.Count > 0)
        {
            strHtml.Append("<div id='tblReport'><table cellpadding='2' width='98%' style='background-color:white;'>");
            strHtml.Append("<tr><td colspan='3' align='center'>" + General.ReportHead("SCHOLARSHIP STUDENTS LIST") + "</td></tr>");
            strHtml.Append("<tr><td align='right' style='width:45%' class='reportHeading1'>Course</td><td style='width:1%'>:</td><td align='left'>" + Course + "</td></tr>");
            // An empty Branch leaves out the whole branch row of the heading.
            if (Branch != "")
            {
                strHtml.Append("<tr><td align='right' class='reportHeading1'>Branch</td><td>:</td><td align='left' class='reportData2'>" + Branch + "</td></tr>");
            }
            strHtml.Append("<tr><td align='right' class='reportHeading1'>Semester</td><td>:</td><td align='left' class='reportData2'>" + Semester + "</td></tr>");

            strHtml.Append("<tr><td colspan='3'><table width='100%' cellspacing='0' cellpadding='2'>");
            strHtml.Append("<tr class='reportHeading2WithBackground'>");
            strHtml.Append("<td align='left'>Sl.No</td>");
            strHtml.Append("<td>Roll.No</td><td align='left'>Student Name</td>");
            strHtml.Append("<td align='left'>Category</td>");
            strHtml.Append("<td align='left'>Application.No</td>");
            strHtml.Append("<td align='left'>Bank A/C No</td>");
            strHtml.Append("</tr>");
            int i = 1;
            foreach (DataRow dr in dt.Rows)
            {
                strHtml.Append("<tr><td  class='cellBorder'>" + i + "</td>");
                strHtml.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["RollNo"].ToString()) + "</td>");
                strHtml.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(dr["StudentName"].ToString()) + "</td>");
                strHtml.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(dr["Caste"].ToString()) + "</td>");
                // The trailing &nbsp; keeps the cell from being empty when ApplicationNo or
                // BankAcNo is blank.
                strHtml.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(dr["ApplicationNo"].ToString()) + "&nbsp;</td>");
                strHtml.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(dr["BankAcNo"].ToString()) + "&nbsp;</td>");
                strHtml.Append("</tr>");
                i++;
            }
            strHtml.Append("</table></td></tr>");
            strHtml.Append("</table></div>");

            // Appended after the tblReport div closes, so the buttons sit outside the report
            // block. AllowPrint is passed through as is.
            strHtml.Append(General.AppendUtilityButtons(AllowPrint, ""));
        }
        else  // Record not found
        {
            strHtml.Append("<span class='style24'>No data found !</span>");
        }
        return strHtml.ToString();
    }

    /// <summary>
    /// Returns a select with id ddlCaste. Its first option is "-All-" with value 0, followed by the
    /// castes GetCastes returns for ParentId; an empty table leaves only "-All-".
    /// </summary>
    [AjaxMethod]
    public string FillCastes(int ParentId)
    {

        StringBuilder strHtml = new StringBuilder();
        objDal = new CAPAdminDAL();
        DataTable dt = objDal.GetCastes(ParentId);
        //Create Default Caste Dropdown item with Zero(0) value
        strHtml.Append("<select id='ddlCaste' ><option value='0'>-All-</option>");
        foreach (DataRow dr in dt.Rows)
        {
            strHtml.Append("<option value='" + dr["CasteId"].ToString() + "'>" + dr["CasteName"].ToString() + "</option>");
        }
        strHtml.Append("</select>");

        return strHtml.ToString();
    }
}
