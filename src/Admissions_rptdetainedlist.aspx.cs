/*
 * Serves a report page that lists detained or re-joined students, built as HTML strings returned
 * through Ajax. Page_Load reads the ttype query value on the first load to title the heading span
 * and to store the report type in its name attribute. ShowDetainedStudents picks one of two
 * GetDetainedStudents overloads depending on whether a detained-by code was passed.
 * ShowRejoinedStudents lists re-joined students under a heading that includes
 * General.AcadamicYear. Both wrap their rows in a layout from General.ReportHead and
 * General.AppendUtilityButtons and pass database text through Encode.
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

public class Admissions_rptdetainedlist : System.Web.UI.Page
{
    /// <summary>
    /// Each Ajax method assigns a fresh instance before use, because Page_Load sets this field only
    /// on a first, non-postback load.
    /// </summary>
    private NsCAPDAL.CAPAdminDAL objAdmin;
    protected HtmlGenericControl spnhead;

    protected void Page_Load(object sender, EventArgs e)
    {
        Ajax.Utility.RegisterTypeForAjax(typeof(Admissions_rptdetainedlist));

        if (!IsPostBack)
        {
            objAdmin = new NsCAPDAL.CAPAdminDAL();
            // Without ttype, the heading keeps its markup text and gets no name attribute.
            if (Request.QueryString["ttype"] != null)
            {
                // ttype must be exactly one character or Convert.ToChar throws; 'D' means detained
                // and any other value re-joined.
                char reporttype = Convert.ToChar(Request.QueryString["ttype"]);
                spnhead.InnerText = reporttype == 'D' ? "Detained Students List" : "Re-Join Students List";
                spnhead.Attributes.Add("name", reporttype.ToString());
            }
        }
    }

    /// <summary>
    /// Null and DBNull become an empty string, and apostrophes become &amp;#39; because every
    /// attribute written below is single-quoted.
    /// </summary>
    private static string Encode(object value)
    {
        return HttpUtility.HtmlEncode(Convert.ToString(value)).Replace("'", "&#39;");
    }

    [Ajax.AjaxMethod]
    public string ShowDetainedStudents(int courseId, string detainedBy, int branchid, int semesterid, int batch)
    {
        StringBuilder sb = new StringBuilder();
        objAdmin = new NsCAPDAL.CAPAdminDAL();
        DataSet ds = new DataSet();
        string displayIndicator = "";

        // An empty detainedBy selects the course-only query. Any other value must be exactly one
        // character, or char.Parse throws, and a null value also reaches char.Parse and throws.
        if (detainedBy != "")
        {
            ds = objAdmin.GetDetainedStudents(courseId, branchid, semesterid, char.Parse(detainedBy),batch);
            // In the filtered case, this style hides the Detained By header and every cell in that
            // column; the course-only query leaves the column visible.
            displayIndicator = "style='display:none'"; 
        }
        else
        {
            ds = objAdmin.GetDetainedStudents(courseId);
        }
        
        // A null DataSet is reported as a database error; a non-null one whose first table has no
        // rows still renders the headers with an empty body.
        if (ds != null)
        {
            DataTable dt = ds.Tables[0];
            sb.Append("<center><div id='tblReport' style='background-color:White'>");//large div
                sb.Append("<table width='95%' class='reportTable' cellpadding='2' cellspacing='0' >");
                    sb.Append("<tr><td>" + General.ReportHead("DETAINED STUDENTS LIST") + "</td></tr>");
                    sb.Append("<tr><td>");
                        sb.Append("<table width='100%'  cellpadding='2' cellspacing='0'>");
                            sb.Append("<tr class='reportHeading2WithBackground'>");
                                sb.Append("<td>Sl.No</td>");
                                sb.Append("<td align='left'>Roll.No</td>");
                                sb.Append("<td align='left'>Student Name</td>");
                                sb.Append("<td align='left'>Branch</td>");
                                sb.Append("<td align='left'>Semester</td>");
                                sb.Append("<td "+ displayIndicator +" >Detained By</td></tr>");

                            // Serial numbers count rendered rows from 1 and do not depend on any
                            // column value.
                            int slno = 1;
                            foreach (DataRow dr in dt.Rows)
                            {
                                sb.Append("<tr >");
                                sb.Append("<td class='cellBorder'>" + slno + "</td>");
                                sb.Append("<td class='cellBorder' align='left'>" + Encode(dr["RollNo"]) + "</td>");
                                sb.Append("<td class='cellBorder' align='left'>" + Encode(dr["StudentName"]) + "</td>");
                                sb.Append("<td class='cellBorder' align='left'>" + Encode(dr["Branch"]) + "</td>");
                                sb.Append("<td class='cellBorder' align='left'>" + Encode(dr["SemesterName"]) + "</td>");

                                // detainedBy is reused to hold each row's display text. A maps to
                                // Attendance and C maps to Credits; any other code, including an
                                // empty one, gets the combined label.
                                detainedBy = dr["DetainedBy"].ToString();
                                if (detainedBy == "A")
                                {
                                    detainedBy = "Attendance";
                                }
                                else if (detainedBy == "C")
                                {
                                    detainedBy = "Credits";
                                }
                                else
                                {
                                    detainedBy = "Attendace, Credits";
                                }
                                sb.Append("<td " + displayIndicator + ">"+ detainedBy + "</td>");
                                sb.Append("</tr>");
                                slno += 1;
                            }
                        sb.Append("</table>");
                    sb.Append("</td></tr>");
                sb.Append("</table>");
            sb.Append("</div></center>");//large div
            // The utility buttons receive _onCancelClick() as their handler, the same handler the
            // re-joined report uses.
            sb.Append("</br>"+ General.AppendUtilityButtons(true, "_onCancelClick()") );
        }
        else
        {
            sb.Append("<span class='style24'>Sorry, database error !</span>");
        }
        return sb.ToString();
    }

    [Ajax.AjaxMethod]
    public string ShowRejoinedStudents()
    {
        StringBuilder sb = new StringBuilder();
        objAdmin = new NsCAPDAL.CAPAdminDAL();
        DataTable dt = objAdmin.GetRejoinedStudents();
        // Two failures are kept apart: a null table is reported as a database error, while a table
        // with zero rows means nothing matched.
        if (dt != null)
        {
            if (dt.Rows.Count > 0)
            {
                sb.Append("<center><div id='tblReport' style='background-color:White'>");
            sb.Append("<table width='95%' cellpadding='2' cellspacing='0' class='reportTable'>");
            // The heading appends General.AcadamicYear in parentheses after the report title.
            sb.Append("<tr><td>" + General.ReportHead("RE-JOINED STUDENTS LIST(" + General.AcadamicYear + ")") + "</td></tr>");
            sb.Append("<tr><td valign='top'>");
                sb.Append("<table width='100%' cellpadding='2' cellspacing='0'>");
                sb.Append("<tr class='reportHeading2WithBackground'>");
                sb.Append("<td>Sl.No</td>");
                sb.Append("<td align='left'>Roll.No</td>");
                sb.Append("<td align='left'>Student Name</td>");
                sb.Append("<td align='left'>Course</td>");
                sb.Append("<td align='left'>Branch</td>");
                sb.Append("<td align='left'>Semester</td>");
                sb.Append("<td >Date</td>");
                sb.Append("</tr>");
                int count = 1;
                foreach (DataRow dr in dt.Rows)
                {
                    sb.Append("<tr>");
                    sb.Append("<td class='cellBorder'>" + count + "</td>");
                    sb.Append("<td class='cellBorder' align='left'>" + Encode(dr["rollno"]) + "</td>");
                    sb.Append("<td class='cellBorder' align='left'>" + Encode(dr["studentname"]) + "</td>");
                    sb.Append("<td class='cellBorder' align='left'>" + Encode(dr["coursename"]) + "</td>");
                    sb.Append("<td class='cellBorder' align='left'>" + Encode(dr["branch"]) + "</td>");
                    sb.Append("<td class='cellBorder' align='left'>" + Encode(dr["semestername"]) + "</td>");
                    sb.Append("<td class='cellBorder'>" + Encode(dr["joindate"]) + "</td>");
                    sb.Append("</tr>");
                    count = count + 1;
                }
                sb.Append("</table>");
                sb.Append("</td></tr>");
                sb.Append("</table>");
                sb.Append("</div></center>");
                // The button row is added only when at least one row was rendered; the no-data and
                // error messages stand alone.
                sb.Append("<br/>" + General.AppendUtilityButtons(true, "_onCancelClick()"));
            }
            else
            {
                sb.Append("<span class='style24'>No data found !</span>");
            }
        }
        else
        {
            sb.Append("<span class='style24'>Database error !</span>");
        }
        return sb.ToString();
    }
}
