/*
 * Builds HTML report fragments as strings for Ajax calls from the check-list page: one lists
 * certificates per student, grouped by branch, and the other lists certificate transactions for a
 * single roll number. Each method makes its own data-access object, reads the rows, HTML-encodes
 * every database value it writes, and adds the utility buttons bound to _onCancelClick. Database
 * failures come back as short messages instead of exceptions. Page_Load only registers the type
 * for Ajax and, on the first request, sets the master body's onload handler.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using NsCAPDAL;

public partial class Admissions_rptstdchecklist : System.Web.UI.Page
{
    CAPAdminDAL objAdmin;

    protected void Page_Load(object sender, EventArgs e)
    {
        Ajax.Utility.RegisterTypeForAjax(typeof(Admissions_rptstdchecklist));
        if (!IsPostBack)
        {
            HtmlGenericControl body = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (body != null)
            {

                body.Attributes.Add("onload", "_onBodyLoad()");

            }
        }
    }

    /// <summary>
    /// arrBranchId and arrBranchName are parallel arrays: the name at index i labels the branch id
    /// at index i, so the name array must be at least as long. The order of the ids sets the order
    /// of the branch sections.
    /// </summary>
    [Ajax.AjaxMethodAttribute]
    public string ShowCheckList(string courseName,int branchId, int semesterId, int[] arrBranchId, string[] arrBranchName, int batch)
    {
        StringBuilder strTable = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        // The data set must hold at least two tables: students in table 0 and their certificate
        // transactions in table 1. Students are later matched to certificates by StudentId.
        DataSet ds = objAdmin.ShowStudentsCheckList(branchId,semesterId,batch);
        if (ds != null)
        {
            DataTable dt;
            dt = ds.Tables[0];

            DataTable dtstudcertificates = ds.Tables[1];

            strTable.Append("<center><div id='tblReport' style='background-color:White'>");
            strTable.Append("<table width='98%'  cellspacing='0' cellpadding='2' class='reportTable' >");
            strTable.Append("<tr><td>" + General.ReportHead("STUDENTS CHECK LIST") + "</td></tr>");
            strTable.Append("<tr><td align='right'>Note: R:Received, T:Return</td></tr>");
            strTable.Append("<tr><td><table width='100%'  cellspacing='0' cellpadding='2'>");

            StringBuilder sb = new StringBuilder();

            bool blnStudentsFound = false;
            // Each branch in the array gets a heading and column headers only when at least one
            // student row matches it. Branches with no students leave no trace in the output.
            for (int i = 0; i < arrBranchId.Length; i++)
            {
                DataRow[] dr = dt.Select("BranchId=" + arrBranchId[i]);
                if (dr.Length > 0)
                {
                    blnStudentsFound = true;
                    // Serial numbers restart at 1 for each branch. For example, two students in
                    // the first branch and three in the second are numbered 1, 2, then 1, 2, 3.
                    int j = 1;
                    sb.Append("<tr align='left'  class='reportHeading2WithBackground'>");
                    sb.Append("<td colspan='4'>" + HttpUtility.HtmlEncode(arrBranchName[i]) + "</td>");
                    sb.Append("</tr>");
                    sb.Append("<tr align='left' class='reportHeading2WithBackground'>");
                    sb.Append("<td>Sl.No.</td>");
                    sb.Append("<td align='left'>Roll.No.</td>");
                    sb.Append("<td align='left'>Student Name</td>");
                    sb.Append("<td align='left'>Certificates</td>");
                    sb.Append("</tr>");
                    foreach (DataRow drow in dr)
                    {
                        sb.Append("<tr valign='top' align='left'>");
                        sb.Append("<td class='cellBorder'>" + j + "</td>");
                        sb.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(drow["RollNo"].ToString()) + "</td>");
                        sb.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(drow["StudentName"].ToString()) + "</td>");

                        // A student with certificate rows gets a nested table with one row per
                        // certificate. A student with none gets a single dash in the Certificates
                        // column.
                        DataRow[] drstudcert = dtstudcertificates.Select("StudentId=" + drow["StudentId"].ToString());
                        if (drstudcert.Length > 0)
                        {
                            sb.Append("<td class='cellBorder'>");
                            sb.Append("<table width='100%' cellspacing='0'  cellpadding='2'>");

                            foreach (DataRow drcrt in drstudcert)
                            {
                                sb.Append("<tr>");
                                sb.Append("<td class='cellBorder' style='width:60%'>" + HttpUtility.HtmlEncode(drcrt["CName"].ToString()) + "</td>");
                                sb.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(drcrt["hallticketno"].ToString()) + "</td>");
                                // Only the exact value "O" shows Original; any other value,
                                // including an empty one, shows Zerox.
                                if (drcrt["OriginalZerox"].ToString() == "O")
                                {
                                    sb.Append("<td style='width:15%' class='cellBorder'>Original</td>");
                                }
                                else
                                {
                                    sb.Append("<td style='width:15%' class='cellBorder'>Zerox</td>");
                                }
                                // The last cell shows DOS followed by transtype in brackets; the
                                // note at the top of the report explains R and T.
                                sb.Append("<td width:20% class='cellBorder'>" + HttpUtility.HtmlEncode(drcrt["DOS"].ToString()) + "(" + HttpUtility.HtmlEncode(drcrt["transtype"].ToString()) + ")</td>");
                                sb.Append("</tr>");
                            }
                            sb.Append("</table></td>");
                        }
                        else
                        {
                            sb.Append("<td class='cellBorder'>-</td>");
                        }
                        j++;
                        sb.Append("</tr>");
                    }
                }
            }
            
            // Student rows are collected in a separate builder and added only if some branch
            // matched. When none match, the outer table is still closed and returned empty, with
            // the buttons below it.
            if(blnStudentsFound)
            {
                strTable.Append(sb.ToString());
            }

            strTable.Append("</table></td></tr>");
            strTable.Append("</table>");
            strTable.Append("</div></center>");
            strTable.Append("<br/>" + General.AppendUtilityButtons(true, "_onCancelClick()"));
        }
        else
        {
            strTable.Append("<span class='style24'>Sorry, database error !</span>");
        }

        return strTable.ToString();
    }

    /// <summary>
    /// Returns one student's certificate history as a two-column report. The name and roll number
    /// are read from the first row.
    /// </summary>
    [Ajax.AjaxMethodAttribute]
    public string ShowStudentCheckList(string rollno)
    {
        StringBuilder strTable = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataTable dt = objAdmin.ShowStudentCheckList_Originals(rollno);
        if (dt != null)
        {
            // A non-null table with no rows is reported as no data found, while a null table is
            // reported as a retrieval error.
            if (dt.Rows.Count > 0)
            {
                strTable.Append("<div id='tblReport' style='background-color:White'>");
                strTable.Append("<table width='95%' cellpadding='2' cellspacing='0' class='reportTable'>");
                strTable.Append("<tr><td align='center' colspan='2'>" + General.ReportHead("STUDENT CHECK LIST") + "</td></tr>");
                strTable.Append("<tr class='reportData2'><td style='width:40%' align='right'><b>Roll.No:</b></td><td align='left'>" + HttpUtility.HtmlEncode(dt.Rows[0]["rollno"].ToString()) + "</td></tr>");
                strTable.Append("<tr class='reportData2'><td align='right'><b>Student Name:</b></td><td align='left'>" + HttpUtility.HtmlEncode(dt.Rows[0]["studentname"].ToString()) + "</td></tr>");
                strTable.Append("<tr><td colspan='2'>&nbsp;</td></tr>");
                // This filter only decides whether any certificate rows exist. A null cname fails
                // the comparison, so rows with null names are left out here in the same way the
                // loop below skips them.
                DataRow[] dr = dt.Select("cname<>''");
                if (dr.Length > 0)
                {
                    strTable.Append("<tr><td colspan='2' valign='top'>");
                    strTable.Append("<table cellpadding='2' cellspacing='0'>");
                    strTable.Append("<tr class='reportHeading2WithBackground'>");
                    strTable.Append("<td>Sl.No</td>");
                    strTable.Append("<td align='left'>Certificate</td>");
                    strTable.Append("<td align='center'>Received/Return</td>");
                    strTable.Append("<td align='center'>Date</td>");
                    strTable.Append("</tr>");
                    int i = 1;
                    foreach (DataRow drow in dt.Rows)
                    {
                        // All rows are walked again, and rows whose cname is empty or null are
                        // skipped. The serial number goes up only for rows that are written, so
                        // rows named A, empty, B are numbered 1 and 2.
                        if (drow["cname"].ToString() != string.Empty)
                        {
                            strTable.Append("<tr>");
                            strTable.Append("<td class='cellBorder'>" + i + "</td>");
                            strTable.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(drow["cname"].ToString()) + "</td>");
                            strTable.Append("<td class='cellBorder' align='center'>" + HttpUtility.HtmlEncode(drow["transactiontype"].ToString()) + "</td>");
                            strTable.Append("<td class='cellBorder' align='center'>" + HttpUtility.HtmlEncode(drow["tdate"].ToString()) + "</td>");
                            strTable.Append("</tr>");
                            i++;
                        }
                    }
                    strTable.Append("</table>");
                    strTable.Append("</td></tr>");
                }
                else
                {
                    strTable.Append("<tr><td colspan='2' align='center'>Not received any certificate</td></tr>");
                }
                strTable.Append("</table>");
                strTable.Append("</div>");
                strTable.Append("</br>" + General.AppendUtilityButtons(true, "_onCancelClick()"));
            }
            else
                strTable.Append("<span class='style24'>No data found</span>");
        }
        else
            strTable.Append("<span class='style24'>Error while getting data</span>");

        return strTable.ToString();
    }

}
