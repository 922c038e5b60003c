/*
 * Renders and saves a certificate checklist for students: which certificates were given as
 * original, xerox or scan, with dates, hall ticket numbers and a received/returned status for
 * originals. Page_Load registers the class for Ajax and wires client hooks. Every other method is
 * an Ajax call that creates a fresh CAPAdminDAL, reads or writes through it, and returns either an
 * HTML fragment or the DAL's result string. FillCertificates and ShowStudentList draw the
 * certificate grid, blank or filled in for one roll number. ShowStudentsList draws a selectable
 * list of students for a branch and semester. SaveCheckList turns the client's parallel arrays
 * into two DataTables for the DAL.
 */
using System;
using System.Text;
using System.Data;
using System.Web;

using NsCAPDAL;

public partial class Admissions_checklist : System.Web.UI.Page
{
    /// <summary>
    /// Holds no state between calls: each Ajax method assigns a new CAPAdminDAL here before using
    /// it.
    /// </summary>
    private CAPAdminDAL objAdmin;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, so the page's script can call the methods
        // marked AjaxMethod.
        Ajax.Utility.RegisterTypeForAjax(typeof(Admissions_checklist));
        if (!IsPostBack)
        {
            // FindControl returns null when the master page has no control with this ID, and the
            // check below then skips the hook. A control of another type would make this cast
            // throw.
            System.Web.UI.HtmlControls.HtmlGenericControl objBody = ((System.Web.UI.HtmlControls.HtmlGenericControl)Master.FindControl("MasterBody"));
            if (objBody != null)
            {
                // Once the browser has loaded the page, the body's onload runs the client function
                // _fillCertificates().
                objBody.Attributes.Add("onload", "_fillCertificates()");
            }
            // A change of course, branch or semester in the selector control runs the client
            // _onCancelClick(), so all three selectors share one handler.
            CourseBranchSemester1.CourseMethods = "_onCancelClick()";
            CourseBranchSemester1.BranchMethods = "_onCancelClick()";
            CourseBranchSemester1.SemesterMethods = "_onCancelClick()";
        }
    }

    /// <summary>
    /// Builds an empty checklist grid with one row per certificate from GetCertificates('S', true).
    /// A null table yields an error span instead of a grid. An empty table yields a header-only
    /// table with no buttons. AllowNew only decides whether the Save button is enabled.
    /// </summary>
    [Ajax.AjaxMethod()]
    public string FillCertificates(bool AllowNew)
    {
        StringBuilder strBuilder = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataTable objDataTable = objAdmin.GetCertificates('S', true);
        if (objDataTable != null)
        {
            strBuilder.Append("<table cellpadding='2' cellspacing='0' id='tblCertificates' width='95%' class='popupTable'>");
            strBuilder.Append("<tr class='gvHeaderStyle'>");
            // The hidden first column matches the hidden CId cell written into each data row, so
            // column positions line up for script that reads the table.
            strBuilder.Append("<td style='display:none'></td>");
            strBuilder.Append("<td ></td>");
            strBuilder.Append("<td align='left'>Certificate</td>");
            strBuilder.Append("<td align='center'>Present<br/>Status</td>");
            strBuilder.Append("<td align='center'>Date</td>");
            strBuilder.Append("<td align='center'>Receive/Return<br/>Date</td>");
            strBuilder.Append("<td align='left'>H.T.No</td>");
            strBuilder.Append("<td></td>");
            strBuilder.Append("<td></td>");
            strBuilder.Append("<td></td>");
            strBuilder.Append("</tr>");
            // Row counter used in element IDs. For example, the third certificate gets chk3,
            // txtDate3 and txthtno_3, and a radio group named rad3, so its two radios exclude each
            // other only within that row.
            int i = 1;
            foreach (DataRow dr in objDataTable.Rows)
            {
                strBuilder.Append("<tr>");
                strBuilder.Append("<td style='display:none'>" + HttpUtility.HtmlEncode(dr["CId"].ToString()) + "</td>");
                strBuilder.Append("<td><input type='checkbox' id='chk" + i + "'/></td>");
                strBuilder.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["CName"].ToString()) + "</td>");
                // The name '-' matches the value ShowStudentList writes into this cell when a
                // certificate has no present status.
                strBuilder.Append("<td align='center' name='-'></td>");
                strBuilder.Append("<td align='center'></td>");
                strBuilder.Append("<td align='center'>");
                strBuilder.Append("<input type='text' id='txtDate" + i + "' class='datePicker'/>");
                strBuilder.Append("</td>");
                strBuilder.Append("<td align='left'><input type='text' maxlength='20' id='txthtno_" + i + "'/></td>");
                strBuilder.Append("<td align='right'><input type='radio' id='radO" + i + "' name='rad" + i + "' value='O'/>&nbspOriginal</td>");
                strBuilder.Append("<td><input type='radio' id='radZ" + i + "' name='rad" + i + "' value='Z'/>&nbspXerox/Scan</td>");
                strBuilder.Append("<td></td>");
                strBuilder.Append("</tr>");
                i++;
            }
            strBuilder.Append("</table>");
            // i is still 1 only when the table had no rows, in which case no Save or Cancel
            // buttons are drawn.
            if (i > 1)
            {
                // With AllowNew false the Save button is drawn but disabled, so the grid can be
                // viewed without being saved.
                strBuilder.Append("<input type='button' value='Save' class='buttonStyle' onclick='_onSaveClick()' " + (AllowNew ? "" : "disabled='disabled'") + "/>&nbsp;");
                strBuilder.Append("<input type='button' value='Cancel' class='buttonStyle' onclick='_onCancelClick()'/>");
            }
        }
        else
        {
            strBuilder.Append("<span class='style24'>Sorry, database error..!</span>");
        }
        return strBuilder.ToString();
    }

    /// <summary>
    /// Draws one student's details and certificate checklist. The DAL returns a DataSet whose first
    /// table holds the student and whose second holds the certificates. A non-empty innerError is
    /// checked first and shown HTML-encoded; after that come a null DataSet and an empty student
    /// table, each with its own message.
    /// </summary>
    [Ajax.AjaxMethod()]
    public string ShowStudentList(string RollNo)
    {
        StringBuilder strBuilder = new StringBuilder();
        string innerError = "";
        objAdmin = new CAPAdminDAL();
        DataSet objDataSet = objAdmin.ShowStudentCheckList(RollNo, ref innerError);
        if (innerError == "")
        {
            if (objDataSet != null)
            {
                DataTable objStudent = objDataSet.Tables[0];
                DataTable objCertificates = objDataSet.Tables[1];
                if (objStudent.Rows.Count > 0)
                {
                    DataRow drStudent = objStudent.Rows[0];
                    // The student id is carried in the table's name attribute so client script can
                    // read it without another call.
                    strBuilder.Append("<table id='tblStudent' width='80%' class='popupTable' cellpadding='2' cellspacing='0' name='" + HttpUtility.HtmlEncode(drStudent["studentid"].ToString()) + "'>");
                    strBuilder.Append("<tr><td style='width:10%' align='right'><b>Name</b></td><td style='width:1%'>:</td><td align='left'>" + HttpUtility.HtmlEncode(drStudent["StudentName"].ToString()) + "</td></tr>");
                    // The Branch row is left out when BranchName is empty, and the Section row is
                    // left out when SectionId is "0".
                    if (drStudent["BranchName"].ToString() != "")
                    {
                        strBuilder.Append("<tr><td align='right'><b>Branch</b></td><td style='width:1%'>:</td><td align='left'>" + HttpUtility.HtmlEncode(drStudent["BranchName"].ToString()) + "</td></tr>");
                    }
                    strBuilder.Append("<tr><td align='right'><b>Semester</b></td><td>:</td><td align='left'>" + HttpUtility.HtmlEncode(drStudent["SemesterName"].ToString()) + "</td></tr>");
                    if (drStudent["SectionId"].ToString() != "0")
                    {
                        strBuilder.Append("<tr><td align='right'><b>Section</b></td><td>:</td><td align='left'>" + HttpUtility.HtmlEncode(drStudent["SectionId"].ToString()) + "</td></tr>");
                    }
                    strBuilder.Append("</table>");
                    strBuilder.Append("<br/>");

                    strBuilder.Append("<div class='style24'><b>Present status display only for original certificates</b></div>");
                    strBuilder.Append("<table cellpadding='2' cellspacing='0' id='tblCertificates' width='95%' class='popupTable'>");
                    strBuilder.Append("<tr class='gvHeaderStyle'>");
                    strBuilder.Append("<td ><input type='checkbox' onclick=\"OnClickHeaderCheckBox('tblCertificates',0,this,null)\"/></td>");
                    strBuilder.Append("<td align='left'>Certificate</td>");
                    strBuilder.Append("<td align='center'>Present<br/>Status</td>");
                    strBuilder.Append("<td align='center'>Date</td>");
                    strBuilder.Append("<td align='center'>Receive/Return<br/>Date</td>");
                    strBuilder.Append("<td align='left'>H.T.No</td>");
                    strBuilder.Append("<td></td>");
                    strBuilder.Append("<td></td>");
                    strBuilder.Append("<td></td>");
                    strBuilder.Append("<td></td>");
                    strBuilder.Append("</tr>");
                    // Used only to test whether each certificate's scanned file exists in the
                    // scannedfiles folder.
                    General objG = new General();
                    int K = 1;
                    bool isUpdate = false;
                    string fileName, filePath, presentstatus;
                    foreach (DataRow dr in objCertificates.Rows)
                    {
                        fileName = dr["filefullname"].ToString();
                        filePath = string.Empty;
                        // A download link appears only when the file is found. Otherwise filePath
                        // stays empty and the last cell of the row is blank.
                        if (objG.CheckFileExisting(@"scannedfiles", fileName))
                        {
                            filePath = @"../scannedfiles/" + fileName;
                        }
                        // Upper-casing lets a stored "r" match the "R" test below.
                        presentstatus = dr["presentstatus"].ToString().ToUpper();
                        // The row's name carries the stored type (O, Z, S or '-'); the banner
                        // above says present status applies only to originals, and the client can
                        // read the type from here.
                        strBuilder.Append("<tr name='" + HttpUtility.HtmlEncode(dr["originalzerox"].ToString()) + "'>");
                        // The checkbox value carries the certificate id. The box starts checked
                        // when a type is stored, meaning anything other than empty or "-".
                        strBuilder.Append("<td ><input type='checkbox' onclick=\"OnClickRowCheckBox('tblCertificates',0,null)\" value='" + HttpUtility.HtmlEncode(dr["cid"].ToString()) + "' ");
                        if (dr["originalzerox"].ToString() != string.Empty && dr["originalzerox"].ToString() != "-")
                        {
                            strBuilder.Append("checked='checked'");
                        }
                        strBuilder.Append("/></td>");
                        strBuilder.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["cname"].ToString()) + "</td>");
                        // The cell's name keeps the raw status code for script to read. The
                        // visible text is blank for "-", "Received" for "R" and "Returned" for any
                        // other code, so "X" would also show as Returned.
                        strBuilder.Append("<td align='center' name='" + HttpUtility.HtmlEncode(presentstatus) + "' >");
                        if (presentstatus != "-")
                        {
                            strBuilder.Append(presentstatus == "R" ? "Received" : "Returned");
                        }
                        strBuilder.Append("</td>");
                        strBuilder.Append("<td align='center'>" + HttpUtility.HtmlEncode(dr["dos"].ToString()) + "</td>");
                        // The date box always starts empty, while the stored date is shown
                        // read-only in the column before it. K numbers the rows from 1 for the IDs
                        // txtdate_K and txthtno_K.
                        strBuilder.Append("<td align='center'><input type='text' name='txtdate' id='txtdate_" + K + "' value='' class='datePicker'/></td>");
                        // A stored hall ticket number of "-" is shown as an empty box.
                        strBuilder.Append("<td align='left'><input type='text' name='txthtno' id='txthtno_" + K + "' value='" + HttpUtility.HtmlEncode(dr["hallticketno"].ToString() != "-" ? dr["hallticketno"].ToString() : string.Empty) + "'/></td>");
                        // These three radios share the group name rad_<cid>, so exactly one type
                        // per certificate can be chosen, and the stored type preselects its radio.
                        strBuilder.Append("<td><input type='radio' name='rad_" + HttpUtility.HtmlEncode(dr["cid"].ToString()) + "' value='O' " + (dr["originalzerox"].ToString() == "O" ? "checked='checked'" : string.Empty) + "/><span font-family:verdana;font-size:8px'>Original</span></td>");
                        strBuilder.Append("<td><input type='radio' name='rad_" + HttpUtility.HtmlEncode(dr["cid"].ToString()) + "' value='Z' " + (dr["originalzerox"].ToString() == "Z" ? "checked='checked'" : string.Empty) + "/><span font-family:verdana;font-size:8px'>Xerox</span></td>");
                        strBuilder.Append("<td><input type='radio' name='rad_" + HttpUtility.HtmlEncode(dr["cid"].ToString()) + "' value='S' " + (dr["originalzerox"].ToString() == "S" ? "checked='checked'" : string.Empty) + "/><span font-family:verdana;font-size:8px'>Scan</span></td>");
                        strBuilder.Append("<td>");
                        if (filePath != string.Empty)
                        {
                            strBuilder.Append("<a href='" + HttpUtility.HtmlEncode(filePath) + "'><img src='../Images/download.jpg'/></a>");
                        }
                        strBuilder.Append("</td>");
                        strBuilder.Append("</tr>");
                        // A single certificate with a status other than "-" switches the whole
                        // form into update mode. For example, statuses "-", "R", "-" give an
                        // Update button named "U"; all "-" gives a Save button named "I".
                        if (presentstatus != "-")
                        {
                            isUpdate = true;
                        }
                        K++;
                    }
                    // The Save/Update and Cancel buttons are added as the last row of
                    // tblCertificates.
                    strBuilder.Append("<tr>");
                    strBuilder.Append("<td align='right' colspan='3'><input type='button' class='buttonStyle' value='" + (isUpdate ? "Update" : "Save") + "' onclick='_onSaveClick(this)' name='" + (isUpdate ? "U" : "I") + "'/></td>");
                    strBuilder.Append("<td colspan='3' align='left' nowrap='nowrap'>");
                    strBuilder.Append("<input type='button' value='Cancel' class='buttonStyle' onclick='_onCancelClick()'/>");
                    strBuilder.Append("</td>");
                    strBuilder.Append("</tr>");
                }
                else
                {
                    strBuilder.Append("<span  class='style24'>Invalid roll.no</span>");
                }
            }
            else
            {
                strBuilder.Append("<span  class='style24'>Sorry, database error..</span>");
            }
        }
        else
        {
            strBuilder.Append("<span  class='style24'>" + HttpUtility.HtmlEncode(innerError) + "</span>");
        }
        return strBuilder.ToString();
    }

    /// <summary>
    /// Saves the same set of certificate entries for every student in arrStudentId. Index j ties
    /// together arrCId, arrType, arrDate, arrhtno, arrstatus and arrprevdot, so each of these must
    /// be at least as long as arrCId. The DAL also receives both id lists as comma-terminated
    /// strings.
    /// </summary>
    [Ajax.AjaxMethod()]
    public string SaveCheckList(int[] arrStudentId, int[] arrCId, string[] arrDate, string[] arrType, string[] arrhtno, string[] arrstatus, string[] arrprevdot)
    {
        StringBuilder strBuilder = new StringBuilder();
        // Collects every certificate id, zeros included. For example, [3,0,5] becomes "3,0,5,".
        // strBuilder collects the student ids the same way, for example "12,15,".
        StringBuilder strCIds = new StringBuilder();
        DataTable dtCertificates = new DataTable();
        dtCertificates.Columns.Add("StudentId", typeof(int));
        // CId and cid are byte columns, so a certificate id outside 0–255 cannot be stored and the
        // row assignment throws.
        dtCertificates.Columns.Add("CId", typeof(byte));
        dtCertificates.Columns.Add("OriginalZerox", typeof(string));
        dtCertificates.Columns.Add("DOS", typeof(string));
        dtCertificates.Columns.Add("hallticketno", typeof(string));
        dtCertificates.Columns.Add("filefullname", typeof(string));
        DataTable dtCertificatesTransactions = new DataTable();
        dtCertificatesTransactions.Columns.Add("serialno", typeof(int));
        dtCertificatesTransactions.Columns.Add("studentid", typeof(int));
        dtCertificatesTransactions.Columns.Add("cid", typeof(byte));
        dtCertificatesTransactions.Columns.Add("transtype", typeof(char));
        dtCertificatesTransactions.Columns.Add("dot", typeof(DateTime));
        // Both date arrays are converted in place, and the loop runs over arrDate.Length, so
        // arrprevdot must be at least as long as arrDate.
        for (int i = 0; i < arrDate.Length; i++)
        {
            arrDate[i] = General.DateConversion(arrDate[i]);
            arrprevdot[i] = General.DateConversion(arrprevdot[i]);
        }
        for (int j = 0; j < arrCId.Length; j++)
        {
            strCIds.Append(arrCId[j].ToString() + ",");
        }
        for (int i = 0; i < arrStudentId.Length; i++)
        {
            strBuilder.Append(arrStudentId[i].ToString() + ",");
            for (int j = 0; j < arrCId.Length; j++)
            {
                // A certificate id of 0 produces no rows, but it still appears in strCIds.
                if (arrCId[j] != 0)
                {
                    DataRow dr = dtCertificates.NewRow();
                    dr["StudentId"] = arrStudentId[i];
                    dr["CId"] = arrCId[j];
                    dr["OriginalZerox"] = arrType[j];
                    // A new date is used when one was entered and is not "-"; otherwise the
                    // previous date is kept. Either way the current Indian time is appended. For
                    // example, a converted date D at 3:45 PM is stored as D + " 03:45 PM".
                    if (arrDate[j] != string.Empty && arrDate[j] != "-")
                    {
                        dr["DOS"] = arrDate[j] + General.ConvertUTCTimeToIndianTime().ToString(" hh:mm tt");
                    }
                    else
                    {
                        dr["DOS"] = arrprevdot[j] + General.ConvertUTCTimeToIndianTime().ToString(" hh:mm tt");
                    }
                    dr["hallticketno"] = arrhtno[j];
                    dtCertificates.Rows.Add(dr);
                    // A transaction row is written only for an original with a newly entered date.
                    // A current status of "R" gives transtype "T", and any other status gives "R".
                    if (arrType[j] == "O" && arrDate[j] != string.Empty && arrDate[j] != "-")
                    {
                        dr = dtCertificatesTransactions.NewRow(); ;
                        dr["studentid"] = arrStudentId[i];
                        dr["cid"] = arrCId[j];
                        if (arrstatus[j] == "R")
                        {
                            dr["transtype"] = "T";
                        }
                        else
                        {
                            dr["transtype"] = "R";
                        }
                        // The text is converted to DateTime when it is stored in the dot column,
                        // so the converted date plus time must parse, or the add throws.
                        dr["dot"] = arrDate[j] + General.ConvertUTCTimeToIndianTime().ToString(" hh:mm tt");
                        dtCertificatesTransactions.Rows.Add(dr);
                    }
                }
            }
        }
        objAdmin = new CAPAdminDAL();
        // The DAL's result string is returned to the client unchanged.
        return objAdmin.SaveStudentCheckList(strBuilder.ToString(), strCIds.ToString(), dtCertificates, dtCertificatesTransactions);
    }

    /// <summary>
    /// Lists the students returned by GetParentsAddress(branchId, semesterId, 0), with a checkbox
    /// per row for picking several at once. A null table returns an empty string with no message.
    /// An empty table returns "No students !".
    /// </summary>
    [Ajax.AjaxMethod()]
    public string ShowStudentsList(int branchId, int semesterId)
    {
        StringBuilder strBuilder = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataTable dtStudents = objAdmin.GetParentsAddress(branchId, semesterId, 0);
        if (dtStudents != null)
        {
            int i = 1;
            // The fixed 200px height with vertical scrolling keeps a long class list from
            // stretching the page.
            strBuilder.Append("<div style='height:200px; overflow-y:scroll;border:1'><table width='85%' class='popupTable' id='tblStudents' cellspacing='0'>");
            strBuilder.Append("<tr align='left' class='gvHeaderStyle'><td>Sl.No</td><td><input type='checkbox' onclick=\"OnClickHeaderCheckBox('tblStudents',1,this)\"/>All</td><td>Roll.No</td><td>Student Name</td></tr>");
            foreach (DataRow dr in dtStudents.Rows)
            {
                strBuilder.Append("<tr align='left'>");
                strBuilder.Append("<td>" + i + "</td>");
                strBuilder.Append("<td><input type='checkbox' onclick=\"OnClickRowCheckBox('tblStudents',1)\"/></td>");
                // The student id rides in the roll-number cell's title, so client script can map a
                // checked row back to its id.
                strBuilder.Append("<td title='" + HttpUtility.HtmlEncode(dr["StudentId"].ToString()) + "'>" + HttpUtility.HtmlEncode(dr["RollNo"].ToString()) + "</td>");
                strBuilder.Append("<td>" + HttpUtility.HtmlEncode(dr["StudentName"].ToString()) + "</td>");
                strBuilder.Append("</tr>");
                i++;
            }
            strBuilder.Append("</table></div>");
            // i still being 1 means no rows were written, so the empty table is thrown away and
            // replaced by the message.
            if (i == 1)
            {
                strBuilder = new StringBuilder();
                strBuilder.Append("<span class='style24'>No students !</span>");
            }
        }
        return strBuilder.ToString();
    }
}
