/*
 * Produces the HTML report of transferred and discontinued students for the page's script.
 * Page_Load only registers the class for Ajax. ShowReport does all the work: it parses the
 * transfer type, fetches the rows from CAPAdminDAL, picks a heading, writes one wide header row
 * and then one row per student. That row covers personal, contact, schooling and parent details,
 * with percentages computed for Diploma and Degree. A null table and an empty table each yield
 * their own message span in place of the report.
 */
using System;
using System.Text;
using System.Data;
using System.Web;

using NsCAPDAL;

public partial class Admissions_rptstdtransfer : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without this registration the page's script cannot call ShowReport.
        Ajax.Utility.RegisterTypeForAjax(typeof(Admissions_rptstdtransfer));
    }

    /// <summary>
    /// transferType selects the rows and the layout. "A" lists both kinds of student and adds a
    /// Type column; "T" and "D" list one kind each. char.Parse throws for a null string or one
    /// whose length is not exactly 1, so the value must be a single character.
    /// </summary>
    [Ajax.AjaxMethod()]
    public string ShowReport(string transferType)
    {
        CAPAdminDAL objAdmin = new CAPAdminDAL();
        StringBuilder strBuilder = new StringBuilder();
        DataTable dtTransferStudents = objAdmin.TransferStudentsList(char.Parse(transferType));
        if (dtTransferStudents != null)
        {
            if (dtTransferStudents.Rows.Count > 0)
            {
                // The 1000px width with horizontal scrolling holds the very wide table inside the
                // page instead of letting it widen the layout.
                strBuilder.Append("<div id='tblReport' style='background-color:White;width:1000px;overflow-x:scroll'>");
                // Any type other than "A", "T" or "D" leaves the heading empty but still builds
                // the report.
                string Heading = string.Empty;
                if (transferType == "A")
                {
                    Heading = "TRANSFERE/DISCONTINUED STUDENTS LIST";
                }
                else if (transferType == "T")
                {
                    Heading = "TRANSFERE STUDENTS LIST";
                }
                else if (transferType == "D")
                {
                    Heading = "DISCONTINUED STUDENTS LIST";
                }
                // The report header block comes from General.ReportHead, with the chosen heading
                // passed in.
                strBuilder.Append(General.ReportHead(Heading));
                strBuilder.Append("<table cellspacing='0' cellpadding='2' border='0'  >");
                strBuilder.Append("<tr align='left'>");
                strBuilder.Append("<td class='headcellBorder'>Sl.No</td>");
                strBuilder.Append("<td class='headcellBorder'>Roll.No</td>");
                strBuilder.Append("<td class='headcellBorder'>Admission.No</td>");
                strBuilder.Append("<td class='headcellBorder'>Student Name</td>");
                strBuilder.Append("<td class='headcellBorder'>Gender</td>");
                strBuilder.Append("<td class='headcellBorder'>Blood Group</td>");
                strBuilder.Append("<td class='headcellBorder'>Date Of Birth</td>");
                strBuilder.Append("<td class='headcellBorder'>Category</td>");
                strBuilder.Append("<td class='headcellBorder'>Caste</td>");
                strBuilder.Append("<td class='headcellBorder'>Nationality</td>");
                strBuilder.Append("<td class='headcellBorder'>Religion</td>");
                strBuilder.Append("<td class='headcellBorder'>Mother Tongue</td>");
                strBuilder.Append("<td class='headcellBorder'>Identification Marks</td>");
                strBuilder.Append("<td class='headcellBorder'>Entrance Type</td>");
                strBuilder.Append("<td class='headcellBorder'> Hallticket Number</td>");
                strBuilder.Append("<td class='headcellBorder'>Rank</td>");
                strBuilder.Append("<td class='headcellBorder'>Joining Date</td>");
                strBuilder.Append("<td class='headcellBorder'>Seat Type</td>");
                strBuilder.Append("<td class='headcellBorder'>Admission Type</td>");
                strBuilder.Append("<td class='headcellBorder'>Land Line No.</td>");
                strBuilder.Append("<td class='headcellBorder'>Mobile No.</td>");
                strBuilder.Append("<td class='headcellBorder'>ScholarShip</td>");
                strBuilder.Append("<td class='headcellBorder'>Email</td>");
                strBuilder.Append("<td class='headcellBorder'>Distance From Residence</td>");
                strBuilder.Append("<td class='headcellBorder'>Bank A/C No.</td>");
                strBuilder.Append("<td class='headcellBorder'>Ration Card No.</td>");
                strBuilder.Append("<td class='headcellBorder'>Adhar Card No.</td>");
                strBuilder.Append("<td class='headcellBorder'>PHC</td>");
                strBuilder.Append("<td class='headcellBorder'>Permanent Address</td>");
                strBuilder.Append("<td class='headcellBorder'>Correspondence Address</td>");
                strBuilder.Append("<td class='headcellBorder'>SSC Hall Ticket.No</td>");
                strBuilder.Append("<td class='headcellBorder'>SSC Board</td>");
                strBuilder.Append("<td class='headcellBorder'>SSC Year Of Pass</td>");
                strBuilder.Append("<td class='headcellBorder'>SSC Marks</td>");
                strBuilder.Append("<td class='headcellBorder'>SSC %</td>");
                strBuilder.Append("<td class='headcellBorder'>SSC Institution</td>");
                strBuilder.Append("<td class='headcellBorder'>Inter Hall Ticket.No</td>");
                strBuilder.Append("<td class='headcellBorder'>Inter Board</td>");
                strBuilder.Append("<td class='headcellBorder'>Inter Year Of Pass</td>");
                strBuilder.Append("<td class='headcellBorder'>Inter Marks</td>");
                strBuilder.Append("<td class='headcellBorder'>Inter %</td>");
                strBuilder.Append("<td class='headcellBorder'>Inter Institution</td>");
                strBuilder.Append("<td class='headcellBorder'>Diploma Hall Ticket.No</td>");
                strBuilder.Append("<td class='headcellBorder'>Diploma Board</td>");
                strBuilder.Append("<td class='headcellBorder'>Diploma Year Of Pass</td>");
                strBuilder.Append("<td class='headcellBorder'>Diploma Marks</td>");
                strBuilder.Append("<td class='headcellBorder'>Diploma %</td>");
                strBuilder.Append("<td class='headcellBorder'>Diploma Institution</td>");
                strBuilder.Append("<td class='headcellBorder'>Degree Hall Ticket.No</td>");
                strBuilder.Append("<td class='headcellBorder'>Degree Board</td>");
                strBuilder.Append("<td class='headcellBorder'>Degree Year Of Pass</td>");
                strBuilder.Append("<td class='headcellBorder'>Degree Marks</td>");
                strBuilder.Append("<td class='headcellBorder'>Degree %</td>");
                strBuilder.Append("<td class='headcellBorder'>Degree Institution</td>");
                strBuilder.Append("<td class='headcellBorder'>Father Name</td>");
                strBuilder.Append("<td class='headcellBorder'>Father Occupation</td>");
                strBuilder.Append("<td class='headcellBorder'>Annucal Income</td>");
                strBuilder.Append("<td class='headcellBorder'>Father Mobile.No</td>");
                strBuilder.Append("<td class='headcellBorder'>Mother Name</td>");
                strBuilder.Append("<td class='headcellBorder'>Mother Occupation</td>");
                strBuilder.Append("<td class='headcellBorder'>Mother Mobile.No</td>");
                // The Type header is written only for "A". The matching data cell further down is
                // guarded by the same test, so the column counts stay equal.
                if (transferType == "A")
                {
                    strBuilder.Append("<td class='headcellBorder'>Type</td>");
                }
                strBuilder.Append("<td class='headcellBorder'>Date</td>");
                strBuilder.Append("<td class='headcellBorder'>Remarks</td>");
                // Serial number shown in the first column, counting from 1 in the order the DAL
                // returns the rows.
                int i = 1;
                // Scratch values for the qualification blocks, shared by all four blocks within
                // one row.
                double totalMarks, marks, per;
                foreach (DataRow dr in dtTransferStudents.Rows)
                {
                    strBuilder.Append("<tr  align='left'>");
                    strBuilder.Append("<td class='datacellBorder'>" + i + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["RollNo"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["AdmissionNo"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["StudentName"].ToString()) + "</td>");
                    // Any gender code other than "F", including an empty one, prints "Male".
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + (dr["Gender"].ToString() == "F" ? "Female" : "Male") + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["BloodGroup"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["DOB"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["Caste"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["CasteName"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["Nationality"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["Religion"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["MotherTongue"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["IdentificationMarks"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["EntranceType"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["EAMCETHallTicketNumber"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["EAMCETRank"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["DOA"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["SeatType"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;");
                    // "D" prints Direct and "L" prints Lateral; any other admission status leaves
                    // the cell empty apart from the leading space.
                    if (dr["AdmissionStatus"].ToString() == "D")
                    {
                        strBuilder.Append("Direct");
                    }
                    else if (dr["AdmissionStatus"].ToString() == "L")
                    {
                        strBuilder.Append("Lateral");
                    }
                    strBuilder.Append("</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["LandlineNumber"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["MobileNumber"].ToString()) + "</td>");
                    // Convert.ToBoolean takes a bit or numeric value. A DBNull ScholarShip value
                    // makes it throw, which ends the whole report.
                    if (Convert.ToBoolean(dr["ScholarShip"]))
                    {
                        strBuilder.Append("<td class='datacellBorder'>Yes</td>");
                    }
                    else
                    {
                        strBuilder.Append("<td class='datacellBorder'>No</td>");
                    }
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["EmailId"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["DistanceFromRes"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["BankACNo"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["RationCardNo"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["AdharCardNo"].ToString()) + "</td>");
                    // A null PHC prints "-No-" instead of an empty cell.
                    if (dr["PHC"] != DBNull.Value)
                    {
                        strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["PHC"].ToString()) + "</td>");
                    }
                    else
                    {
                        strBuilder.Append("<td class='datacellBorder'>&nbsp;-No-</td>");
                    }

                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["PermanentAddress"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["CorrespondenceAddress"].ToString()) + "</td>");
                    // All three are reset before the SSC block; the Inter block resets nothing and
                    // the later blocks reset only marks and per, so totalMarks is carried over. For
                    // a row with 600 total and 480 obtained, per is 80.
                    totalMarks = 0; marks = 0; per = 0;
                    // The percentage is computed only when a total is present. A null obtained
                    // value leaves marks at 0, so per is 0.
                    if (dr["TTotalMarks"] != DBNull.Value)
                    {
                        totalMarks = Convert.ToDouble(dr["TTotalMarks"]);
                        if (dr["TObtained"] != DBNull.Value)
                        {
                            marks = Convert.ToDouble(dr["TObtained"]);
                        }
                        // For example, 912 obtained out of 1000 gives 91.2.
                        per = (marks / totalMarks) * 100;
                    }
                    // The SSC and Inter marks and percentage cells print stored columns such as
                    // Percentage1 and TenthPerc as they are, not the per computed here.
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["THTNo"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["TBoard"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["TYOP"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["Percentage1"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["TenthPerc"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["TInstitution"].ToString()) + "</td>");
                    if (dr["ITotalMarks"] != DBNull.Value)
                    {
                        totalMarks = Convert.ToDouble(dr["ITotalMarks"]);
                        if (dr["IObtained"] != DBNull.Value)
                        {
                            marks = Convert.ToDouble(dr["IObtained"]);
                        }
                        per = (marks / totalMarks) * 100;
                    }
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["IHTNo"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["IBoard"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["IYOP"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["Percentage2"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["InterPerc"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["IInstitution"].ToString()) + "</td>");
                    // marks and per are cleared so a missing Diploma total prints an empty
                    // percentage instead of the Inter value; "#.00" formats 0 as ".00", and 75.5
                    // as "75.50".
                    marks = 0; per = 0;
                    // The Diploma and Degree percentages are the only computed values printed. A
                    // total of 0 makes the double division give NaN or infinity instead of
                    // throwing, and the cell then prints the culture's symbol for it.
                    if (dr["DTotalMarks"] != DBNull.Value)
                    {
                        totalMarks = Convert.ToDouble(dr["DTotalMarks"]);
                        if (dr["DObtained"] != DBNull.Value)
                        {
                            marks = Convert.ToDouble(dr["DObtained"]);
                        }
                        per = (marks / totalMarks) * 100;
                    }
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["DHTNo"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["DBoard"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["DYOP"].ToString()) + "</td>");
                    // The Diploma marks cell prints DObtained as stored, so a null value leaves it
                    // blank while the percentage cell shows the computed value.
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["DObtained"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + per.ToString("#.00") + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["DInstitution"].ToString()) + "</td>");
                    marks = 0; per = 0;
                    // Same calculation as for the Diploma block, using the Degree columns. marks
                    // and per were cleared just before it for the same reason.
                    if (dr["GTotalMarks"] != DBNull.Value)
                    {
                        totalMarks = Convert.ToDouble(dr["GTotalMarks"]);
                        if (dr["GObtained"] != DBNull.Value)
                        {
                            marks = Convert.ToDouble(dr["GObtained"]);
                        }
                        per = (marks / totalMarks) * 100;
                    }
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["GHTNo"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["GBoard"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["GYOP"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["GObtained"].ToString()) + "</td>");
                    // The Degree percentage is formatted the same way as the Diploma one.
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + per.ToString("#.00") + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["GInstitution"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["FatherName"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["FatherOccupation"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["AnnualIncome"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["FatherMobileNumber"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["MotherName"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["MotherOccupation"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>&nbsp;" + HttpUtility.HtmlEncode(dr["MotherMobileNumber"].ToString()) + "</td>");
                    // The Type cell appears only in "A" reports. A TransferType of "T" prints
                    // Transfer, and any other value prints Discontinue.
                    if (transferType == "A")
                    {
                        strBuilder.Append("<td class=''>" + (dr["TransferType"].ToString() == "T" ? "Transfer" : "Discontinue") + "&nbsp;</td>");
                    }
                    // The transfer or discontinue date and the remarks close each row, matching
                    // the last two headers.
                    strBuilder.Append("<td class='datacellBorder'>" + HttpUtility.HtmlEncode(dr["DOT"].ToString()) + "</td>");
                    strBuilder.Append("<td class='datacellBorder'>" + HttpUtility.HtmlEncode(dr["Remarks"].ToString()) + "&nbsp;</td>");
                    strBuilder.Append("</tr>");
                    i++;
                }
                strBuilder.Append("</table>");
                strBuilder.Append("</div>");
                // The utility buttons go below the report, with _onCancel() passed for the cancel
                // action.
                strBuilder.Append("<br/>" + General.AppendUtilityButtons(true, "_onCancel()"));
            }
            else
            {
                // A successful query with no rows gets its own message, separate from the
                // database-error case below.
                strBuilder.Append("<span class='style24'>No data found !</span>");
            }
        }
        else
        {
            // A null table from the DAL is reported as a database error.
            strBuilder.Append("<span class='style24'>Sorry, database error !</span>");
        }
        return strBuilder.ToString();
    }

}
