/*
 * Builds the HTML used to change the student type of chosen students in one branch, semester and
 * section. ShowStudentsList returns a status drop-down with values 1 to 3 and a table of
 * checkboxes whose values are student ids. UpdateStatus receives the chosen ids and a status,
 * builds one UPDATE statement on tblrollnumbers and passes it to CAPAdminDAL.UpdateStudentsStatus,
 * returning that call's string.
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
using NsCAPDAL;
using System.Text;
public partial class Admissions_updatestudentstatus : System.Web.UI.Page
{
    /// <summary>
    /// Each Ajax method assigns a fresh CAPAdminDAL here before use.
    /// </summary>
    CAPAdminDAL objAdmin;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Unlike the other pages, no onload hook is added, only the Ajax registration.
        Ajax.Utility.RegisterTypeForAjax(typeof(Admissions_updatestudentstatus));
    }
    [Ajax.AjaxMethod()]
    public string ShowStudentsList(int branchId, int semesterId, int sectionId)
    {
        StringBuilder sb = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataTable dt = objAdmin.GetParentsAddress(branchId, semesterId, sectionId);
        if (dt != null)
        {
            // A null table gives the database error message, and an empty one gives the no-data
            // message.
            if (dt.Rows.Count > 0)
            {
                // Only rows with studentid above 0 are listed, sorted on rollno according to that
                // column's data type. If every row is dropped, the header and buttons still render
                // around an empty list.
                DataRow[] DrowStudents = dt.Select("studentid>0", "rollno");
                    
                    // Select the Status
                sb.Append("<select id='ddlStatus'>");
                sb.Append("<option value='1'>Regular</option>");
                sb.Append("<option value='2'>Lateral</option>");
                sb.Append("<option value='3'>Detained</option>");
                sb.Append("</select>");
                    
                    sb.Append("<table width='85%' class='popupTable' cellpadding='2' cellspacing='0' id='tblStudents'>");                    
                    sb.Append("<tr class='gvHeaderStyle'><td>Sl.No</td>");
                    sb.Append("<td><input type='checkbox' id='chkHead' onclick=\"OnClickHeaderCheckBox('tblStudents',1,this)\"/>All</td>");                    
                    sb.Append("<td align='left'>Roll.No</td>");
                    sb.Append("<td align='left'>Student Name</td>");                    
                    sb.Append("</tr>");
                    int sno = 1;
                    foreach (DataRow drow in DrowStudents)
                    {
                        sb.Append("<tr>");
                        sb.Append("<td>" + sno + "</td>");
                        // The student id goes into both the title and the value of each row's
                        // checkbox.
                        sb.Append("<td><input type='checkbox' title='" + HttpUtility.HtmlEncode(drow["studentid"].ToString()) + "' value='" + HttpUtility.HtmlEncode(drow["studentid"].ToString()) + "' onclick=\"OnClickRowCheckBox('tblStudents',1)\"/></td>");
                        sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(drow["rollno"].ToString()) + "</td>");
                        sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(drow["studentname"].ToString()) + "</td>");
                        sb.Append("</tr>");
                        sno++;                        
                    }
                                        
                    sb.Append("<tr>");
                    sb.Append("<td colspan='3' align='right'><input type='button' value='Update Status' class='buttonStyle' onclick='onUpdateStatusClick()'/></td>");
                    // Cancel empties the #divStudents element through jQuery and then calls
                    // ResizeIFrame.
                    sb.Append("<td align='left'><input type='button' value='Cancel' class='buttonStyle' onclick=\"$('#divStudents').html('');ResizeIFrame();\"/></td>");
                    sb.Append("</tr>");                    
                    sb.Append("</table>");
                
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
    [Ajax.AjaxMethod()]
    public string UpdateStatus(int[] arrStudentId, int status)
    {
        StringBuilder sb = new StringBuilder();
        // The status and ids are ints, written into the statement text as plain numbers.
        sb.Append("update tblrollnumbers set studenttype=" + status + " where studentid in(");
        for (int i = 0; i < arrStudentId.Length; i++)
        {
            sb.Append(arrStudentId[i] + ",");
        }
        // The trailing 0 closes the list after the last comma. Ids 5 and 9 with status 3 give
        // "update tblrollnumbers set studenttype=3 where studentid in(5,9,0)", and an empty array
        // gives "in(0)".
        sb.Append("0)");
        objAdmin = new CAPAdminDAL();
        return objAdmin.UpdateStudentsStatus(sb.ToString());
    }
}
