/*
 * Builds a college admission register for a course, branch, year and entry type from what
 * CAPAdminDAL.GetAdmissionRegister returns. Table 0 of that data set lists the branches and table
 * 1 lists the students, each tied to a branch by BranchId. Page_Load fills the course list and
 * hooks up the client script. Client script then calls the Ajax methods: FillBranches for the
 * branch drop-down, and three Show methods that return HTML reports. The three reports are an
 * 18-column register, a 64-column register, and that same 64-column register cut into fixed-size
 * print blocks. printpdf renders a 25-column register for chosen branches with iTextSharp, saves
 * it as a file and returns its name. Each method fetches its own data and builds its whole output
 * in one call, so no call order between them is needed.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using iTextSharp.text.pdf;
using iTextSharp.text;
using System.IO;

public partial class Admissions_admissionregister : System.Web.UI.Page
{
    /// <summary>
    /// Data access object shared by the instance methods. Each method that uses it assigns a new
    /// CAPAdminDAL first, so no call depends on an instance left by an earlier one. printpdf is
    /// static and uses a local variable of its own instead.
    /// </summary>
    NsCAPDAL.CAPAdminDAL objAdmin;

    /// <summary>
    /// Turns any cell value into text and HTML-encodes it, so stored text such as "A &amp; B"
    /// becomes "A &amp;amp; B" and shows as text in the generated markup. Convert.ToString gives an
    /// empty string for both null and DBNull, so empty database fields produce empty cells rather
    /// than errors.
    /// </summary>
    private static string HtmlText(object value)
    {
        return HttpUtility.HtmlEncode(Convert.ToString(value));
    }

    /// <summary>
    /// The type registration runs on every request and lets client script call the methods marked
    /// Ajax.AjaxMethod on this page and on AjaxGeneral. The course list and the script hooks are
    /// set only on the first request; on postbacks the drop-down keeps its items through view
    /// state.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {        
        Ajax.Utility.RegisterTypeForAjax(typeof(Admissions_admissionregister));
        Ajax.Utility.RegisterTypeForAjax(typeof(AjaxGeneral));
        if (!this.IsPostBack)
        {
            // The field gets a fresh data access object before the course list is loaded.
            objAdmin = new NsCAPDAL.CAPAdminDAL();
            this.ddlCourse.DataTextField = "CourseName";
            this.ddlCourse.DataValueField = "CourseId";
            // The course drop-down shows CourseName and posts CourseId, bound to the first element
            // of what GetCourses(false) returns.
            this.ddlCourse.DataSource = objAdmin.GetCourses(false)[0];
            this.ddlCourse.DataBind();
            // Picking a course runs the client function _fillBranches with the drop-down element
            // as its argument.
            this.ddlCourse.Attributes.Add("onchange", "_fillBranches(this)");
            // The master page's body element is looked up by the id MasterBody and gets
            // _onBodyLoad as its onload handler. If the master page has no such control, this step
            // is skipped and nothing else changes.
            HtmlGenericControl objB = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (objB != null)
            {
                objB.Attributes.Add("onload", "_onBodyLoad()");
            }
        }        
    }

    /// <summary>
    /// Returns the markup of a select element with id ddlBranch. It starts with an "-All-" option
    /// of value 0 and adds one option per branch, with the encoded BranchId as value and the
    /// encoded BranchName as text; a branch 5 named CSE gives &lt;option
    /// value='5'&gt;CSE&lt;/option&gt;. When the course has no branches the result is an empty
    /// string, so the client gets no drop-down at all.
    /// </summary>
    [Ajax.AjaxMethod()]
    public string FillBranches(int CourseId)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        objAdmin = new NsCAPDAL.CAPAdminDAL();
        // The first table of GetBranches for the chosen course supplies the BranchId and
        // BranchName columns read below.
        DataTable dt = objAdmin.GetBranches(CourseId).Tables[0];
        if (dt != null && dt.Rows.Count > 0)
        {
            // Changing the branch runs the client function _onCancel. The value 0 stands for all
            // branches of the course.
            sb.Append("<select id='ddlBranch' onchange='_onCancel()'><option value='0'>-All-</option>");
            foreach (DataRow dr in dt.Rows)
            {
                sb.Append("<option value='" + HtmlText(dr["BranchId"]) + "'>" + HtmlText(dr["BranchName"]) + "</option>");
            }
            sb.Append("</select>");
        }
        return sb.ToString();
    }

    /// <summary>
    /// Returns the 18-column HTML register. It has a heading from General.ReportHead and one header
    /// row, then for each branch a heading row followed by one row per student. When the data set
    /// is null or has fewer than two tables, the result is an empty string.
    /// </summary>
    [Ajax.AjaxMethod()]
    public string ShowAdmissionRegister(int _courseId, int _branchId, int _year, string entryType)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        objAdmin = new NsCAPDAL.CAPAdminDAL();
        // The Count > 1 check makes sure both the branch table (index 0) and the student table
        // (index 1) exist before they are read.
        DataSet ds = objAdmin.GetAdmissionRegister(_courseId, _branchId, _year, entryType);
        if (ds != null && ds.Tables.Count > 1)
        {
            DataTable dtB = ds.Tables[0];
            int branches = dtB.Rows.Count;
            DataTable dtD = ds.Tables[1];

            // Slot j holds the student rows of branch j, in the order of the branch table. There
            // is one slot more than there are branches, so that slot 0 exists even when the branch
            // table is empty.
            DataRow[][] dr = new DataRow[branches + 1][];
            int j = 0;
            if (branches >= 1)
            {
                foreach (DataRow dr1 in dtB.Rows)
                {
                    // DataTable.Select filters the student table with an expression such as
                    // "BranchId=7" for a branch whose id is 7. A branch without students gets an
                    // empty array, not null, so the row loop below simply writes nothing for it.
                    dr[j] = dtD.Select("BranchId=" + dr1["BranchId"].ToString());
                    j++;
                }
            }
            else
            {
                // With no branch rows, the students stored under BranchId 0 are collected into
                // slot 0 so the report still lists them.
                dr[0] = dtD.Select("BranchId=0");
            }
            sb.Append("<div id='tblReport' style='background-color:White;overflow:auto'>");
            // The year is appended as given: 2023 yields the title "COLLEGE ADMISSION REGISTER FOR
            // THE YEAR 2023".
            sb.Append(General.ReportHead("COLLEGE ADMISSION REGISTER FOR THE YEAR " + _year));
            sb.Append("<table cellspacing='1' cellpadding='2' border='1' >");
            sb.Append("<tr  class='reportHeading1' align='left'>");
            // The header has 18 cells in all. The colspan of 18 on the branch heading rows and the
            // 18 cells written for each student must match this count, or the columns shift.
            sb.Append("<td>Sl.No</td><td>Regd.No Alloted</td><td>Name of the Student</td><td>Branch</td><td>Father's Name</td>");
            sb.Append("<td nowrap='nowrap'>Relation with Guardian</td><td nowrap='nowrap'>Occupation</td><td>Caste</td>");
            sb.Append("<td>Mother-tongue</td><td>Nationality</td><td nowrap='nowrap'>Date of birth</td>");
            sb.Append("<td nowrap='nowrap'>Date of birth in words</td><td>Identifiaction Marks</td>");
            sb.Append("<td>Name of the Institution last attended</td><td>Date of<br/> Admission</td>");
            sb.Append("<td nowrap='nowrap'>Admitted Class</td>");
            sb.Append("<td nowrap='nowrap'>Seat Type</td>");
            sb.Append("<td nowrap='nowrap'>EAMCET/ECET Rank</td>");            
            sb.Append("</tr>");

            // Sno is the serial number shown in the first cell of each student row.
            int Sno = 1;
            // Forcing the count to 1 makes the loop below run once over slot 0 when there were no
            // branch rows. In that case dtB.Rows.Count > j is false, so no heading row is written
            // and the Branch cell of each row stays empty.
            if (branches == 0)
                branches = 1;

            for (j = 0; j < branches; j++)
            {
                // Numbering restarts at 1 for each branch, so two branches with three students
                // each are numbered 1 to 3 and again 1 to 3.
                Sno = 1;
                string branch = "";
                if (dtB.Rows.Count > j)
                {
                    DataRow dr1 = dtB.Rows[j];
                    // The branch name is encoded once here and reused for the heading row and for
                    // the Branch cell of every student row. It must not be passed through HtmlText
                    // a second time.
                    branch = HtmlText(dr1["Branch"]);
                    // In this report the heading row is written even for a branch that has no
                    // students.
                    sb.Append("<tr align='left' class='reportHeading2'><td colspan='18'>" + branch + "</td></tr>");
                }
                foreach (DataRow dr2 in dr[j])
                {
                    sb.Append("<tr align='left' class='reportData1'>");
                    sb.Append("<td>" + Sno + "</td>");
                    sb.Append("<td>" + HtmlText(dr2["RollNo"]) + "</td>");
                    sb.Append("<td>" + HtmlText(dr2["StudentName"]) + "</td>");
                    sb.Append("<td>" + branch + "</td>");
                    sb.Append("<td>" + HtmlText(dr2["FatherName"]) + "</td>");
                    sb.Append("<td>" + HtmlText(dr2["Relation"]) + "</td>");
                    sb.Append("<td>" + HtmlText(dr2["Occupation"]) + "</td>");
                    sb.Append("<td>" + HtmlText(dr2["Caste"]) + "</td>");
                    sb.Append("<td>" + HtmlText(dr2["MotherTongue"]) + "</td>");
                    sb.Append("<td>" + HtmlText(dr2["Nationality"]) + "</td>");
                    // The date of birth is shown as the data layer returns it.
                    sb.Append("<td>" + HtmlText(dr2["DOB"]) + "</td>");
                    string dobinwords = "";
                    // DateInWords is called only when DOB has text. A null or empty DOB leaves the
                    // words cell blank instead of handing DateInWords an empty string.
                    if (dr2["DOB"].ToString() != "")
                    {
                        dobinwords = General.DateInWords(dr2["DOB"].ToString());
                    }
                    sb.Append("<td>" + HtmlText(dobinwords) + "</td>");
                    sb.Append("<td>" + HtmlText(dr2["IDMarks"]) + "</td>");
                    sb.Append("<td>" + HtmlText(dr2["Institute"]) + "</td>");
                    sb.Append("<td>" + HtmlText(dr2["DOA"]) + "</td>");
                    // An AdmissionStatus of "D" is shown as First Year. Every other value,
                    // including an empty one, is shown as Second Year.
                    if (dr2["AdmissionStatus"].ToString() == "D")
                    {
                        sb.Append("<td>First Year</td>");
                    }
                    else
                    {
                        sb.Append("<td>Second Year</td>");
                    }
                    // The first letter of SeatType: C, M, S, F and D map to the labels below, any
                    // other to an empty cell.
                    char c = Convert.ToString(dr2["SeatType"]).PadRight(1)[0];
                    // Convert.ToString gives "" for a null or DBNull seat type, and PadRight(1)
                    // turns that into a single space so index 0 is valid. That space then falls
                    // through to the empty-cell branch.
                    if (c == 'C')
                        sb.Append("<td>Convener</td>");
                    else if (c == 'M')
                        sb.Append("<td>Management</td>");
                    else if (c == 'S')
                        sb.Append("<td>Spot</td>");
                    else if (c == 'F')
                        sb.Append("<td>Free</td>");
                    else if (c == 'D')
                        sb.Append("<td>Double</td>");
                    else
                        sb.Append("<td></td>");
                    // The rank is shown as stored, with no formatting.
                    sb.Append("<td>" + HtmlText(dr2["EAMCETRank"]) + "</td>");                    
                    sb.Append("</tr>");
                    Sno++;
                }
            }
            

            // The table and the report div are closed only after every branch has been written.
            sb.Append("</table>");
            sb.Append("</div>");
            // The buttons from General.AppendUtilityButtons follow the report div; it is passed
            // true and the client call _onCancel().
            sb.Append("<br/>" + General.AppendUtilityButtons(true, "_onCancel()"));
        }
        return sb.ToString();
    }


    /// <summary>
    /// Returns the wide register with 64 columns: a photo, personal and contact details, four
    /// blocks of earlier study results and parent details. The data are selected and grouped by
    /// branch exactly as in ShowAdmissionRegister. Unlike that method, a branch heading is written
    /// only when the branch has at least one student. The result is an empty string when the data
    /// set lacks its second table.
    /// </summary>
    [Ajax.AjaxMethod()]
    public string ShowAdmissionRegisterNew(int _courseId, int _branchId, int _year, string entryType)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        objAdmin = new NsCAPDAL.CAPAdminDAL();
        DataSet ds = objAdmin.GetAdmissionRegister(_courseId, _branchId, _year, entryType);
        if (ds != null && ds.Tables.Count > 1)
        {
            DataTable dtB = ds.Tables[0];
            int branches = dtB.Rows.Count;
            DataTable dtD = ds.Tables[1];

            // Same slot layout as in ShowAdmissionRegister: index j holds the students of branch
            // j, and slot 0 exists even with no branch rows.
            DataRow[][] dr = new DataRow[branches + 1][];
            int j = 0;
            if (branches >= 1)
            {
                foreach (DataRow dr1 in dtB.Rows)
                {
                    dr[j] = dtD.Select("BranchId=" + dr1["BranchId"].ToString());
                    j++;
                }
            }
            else
            {
                dr[0] = dtD.Select("BranchId=0");
            }
            sb.Append("<div id='tblReport' style='background-color:White;overflow:auto'>");
            sb.Append(General.ReportHead("COLLEGE ADMISSION REGISTER FOR THE YEAR " + _year));
            
            // The header cells below number 64. That count must match the colspan of the branch
            // headings and the 64 cells each student row writes, so adding a column means changing
            // all three.
            sb.Append("<table cellspacing='0' cellpadding='2' border='0'  >");
            sb.Append("<tr align='left'>");
            sb.Append("<td class='headcellBorder'>Sl.No</td>");
            // An unlabelled header cell tops the photo column.
            sb.Append("<td class='headcellBorder'>&nbsp;</td>");
            sb.Append("<td class='headcellBorder'>Roll.No</td>");
            sb.Append("<td class='headcellBorder'>Admission.No</td>");
            sb.Append("<td class='headcellBorder'>Student Name</td>");
            sb.Append("<td class='headcellBorder'>Gender</td>");
            sb.Append("<td class='headcellBorder'>Blood Group</td>");
            sb.Append("<td class='headcellBorder'>Date Of Birth</td>");
            // Going by the data row, the column titled "Category" shows the Caste field and the
            // column titled "Caste" shows CasteName.
            sb.Append("<td class='headcellBorder'>Category</td>");
            sb.Append("<td class='headcellBorder'>Caste</td>");
            sb.Append("<td class='headcellBorder'>Nationality</td>");
            sb.Append("<td class='headcellBorder'>Religion</td>");
            sb.Append("<td class='headcellBorder'>Mother Tongue</td>");
            sb.Append("<td class='headcellBorder'>Identification Marks</td>");
            sb.Append("<td class='headcellBorder'>Entrance Type</td>");
            sb.Append("<td class='headcellBorder'> Hallticket Number</td>");
            sb.Append("<td class='headcellBorder'>Rank</td>");
            sb.Append("<td class='headcellBorder'>Joining Date</td>");
            sb.Append("<td class='headcellBorder'>Seat Type</td>");
            sb.Append("<td class='headcellBorder'>Admission Type</td>");

            sb.Append("<td class='headcellBorder'>Land Line No.</td>");
            sb.Append("<td class='headcellBorder'>Mobile No.</td>");
            // The ScholarShip column shows only Yes or No, derived from a flag in the data.
            sb.Append("<td class='headcellBorder'>ScholarShip</td>");
            sb.Append("<td class='headcellBorder'>Email</td>");
            sb.Append("<td class='headcellBorder'>Distance From Residence</td>");
            sb.Append("<td class='headcellBorder'>Bank A/C No.</td>");
            sb.Append("<td class='headcellBorder'>Ration Card No.</td>");
            sb.Append("<td class='headcellBorder'>Adhar Card No.</td>");
            sb.Append("<td class='headcellBorder'>PHC</td>");
            sb.Append("<td class='headcellBorder'>Permanent Address</td>");
            sb.Append("<td class='headcellBorder'>Correspondence Address</td>");

            sb.Append("<td class='headcellBorder'>SSC Hall Ticket.No</td>");
            sb.Append("<td class='headcellBorder'>SSC Board</td>");
            sb.Append("<td class='headcellBorder'>SSC Year Of Pass</td>");
            sb.Append("<td class='headcellBorder'>SSC Marks</td>");
            sb.Append("<td class='headcellBorder'>SSC %</td>");
            sb.Append("<td class='headcellBorder'>SSC Institution</td>");
            sb.Append("<td class='headcellBorder'>SSC<br/>Grade Points</td>");            


            sb.Append("<td class='headcellBorder'>Inter Hall Ticket.No</td>");
            sb.Append("<td class='headcellBorder'>Inter Board</td>");
            sb.Append("<td class='headcellBorder'>Inter Year Of Pass</td>");
            sb.Append("<td class='headcellBorder'>Inter Marks</td>");
            sb.Append("<td class='headcellBorder'>Inter %</td>");
            sb.Append("<td class='headcellBorder'>Inter Institution</td>");
            sb.Append("<td class='headcellBorder'>Inter<br/>Grade Points</td>");

            sb.Append("<td class='headcellBorder'>Diploma Hall Ticket.No</td>");
            sb.Append("<td class='headcellBorder'>Diploma Board</td>");
            sb.Append("<td class='headcellBorder'>Diploma Year Of Pass</td>");
            sb.Append("<td class='headcellBorder'>Diploma Marks</td>");
            sb.Append("<td class='headcellBorder'>Diploma %</td>");
            sb.Append("<td class='headcellBorder'>Diploma Institution</td>");

            sb.Append("<td class='headcellBorder'>Degree Hall Ticket.No</td>");
            sb.Append("<td class='headcellBorder'>Degree Board</td>");
            sb.Append("<td class='headcellBorder'>Degree Year Of Pass</td>");
            sb.Append("<td class='headcellBorder'>Degree Marks</td>");
            sb.Append("<td class='headcellBorder'>Degree %</td>");
            sb.Append("<td class='headcellBorder'>Degree Institution</td>");

            sb.Append("<td class='headcellBorder'>Father Name</td>");
            sb.Append("<td class='headcellBorder'>Father Occupation</td>");
            sb.Append("<td class='headcellBorder'>Annucal Income</td>");
            sb.Append("<td class='headcellBorder'>Father Mobile.No</td>");

            sb.Append("<td class='headcellBorder'>Mother Name</td>");
            sb.Append("<td class='headcellBorder'>Mother Occupation</td>");
            sb.Append("<td class='headcellBorder'>Mother Mobile.No</td>");

            sb.Append("</tr>");

            int Sno = 1;
            // As in ShowAdmissionRegister, a single pass over slot 0 covers a data set with no
            // branch rows.
            if (branches == 0)
                branches = 1;

            // These hold the totals, marks and percentage used in each results block of a student
            // row. They are declared once and set again for every student.
            double totalMarks;
            double marks;
            double percent;

            for (j = 0; j < branches; j++)
            {
                Sno = 1;
                string branch = "";
                if (dtB.Rows.Count > j)
                {
                    DataRow dr1 = dtB.Rows[j];
                    branch = HtmlText(dr1["Branch"]);
                    // A branch with no matching students gets no heading row, so empty branches
                    // leave no trace in the report.
                    if (dr[j].Length > 0)
                    {
                        // The colspan of 64 makes the heading span the full width of the 64-column
                        // table.
                        sb.Append("<tr align='left' class='reportHeading2WithBackground'><td colspan='64'>" + branch + "</td></tr>");
                    }
                }
                foreach (DataRow dr2 in dr[j])
                {
                    sb.Append("<tr  align='left'>");
                    sb.Append("<td class='datacellBorder'>" + Sno + "</td>");
                    // A General instance is created for each student to work out the photo path
                    // from RollNo and studentid. That path is encoded and used as the src of a 75
                    // by 75 pixel image.
                    General general = new General();
                    sb.Append("<td class='datacellBorder'>");
                    sb.Append("<img src='" + HtmlText(general.RetunStudentPhotoPath(dr2["RollNo"].ToString(), dr2["studentid"].ToString())) + "' alt='photo' width='75px' height='75px'/>");
                    sb.Append("</td>");
                    sb.Append("<td class='datacellBorder'>" + HtmlText(dr2["RollNo"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>" + HtmlText(dr2["AdmissionNo"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>" + HtmlText(dr2["StudentName"]) + "</td>");
                    // Only "F" is shown as Female. Any other value, including an empty one, is
                    // shown as Male.
                    sb.Append("<td class='datacellBorder'>" + (dr2["Gender"].ToString() == "F" ? "Female" : "Male") + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["BloodGroup"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["DOB"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["Caste"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["CasteName"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["Nationality"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["Religion"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["MotherTongue"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["IdentificationMarks"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["EntranceType"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["EAMCETHallTicketNumber"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>" + HtmlText(dr2["EAMCETRank"]) + "</td>");                    
                    sb.Append("<td class='datacellBorder'>" + HtmlText(dr2["DOA"]) + "</td>");
                    // In this report the seat type is shown as stored, not mapped to the labels
                    // used by ShowAdmissionRegister.
                    sb.Append("<td class='datacellBorder'>" + HtmlText(dr2["SeatType"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;");
                    // AdmissionStatus "D" is shown as Direct and "L" as Lateral. Any other value
                    // leaves the cell holding only a non-breaking space.
                    if (dr2["AdmissionStatus"].ToString() == "D")
                        sb.Append("Direct");
                    else if(dr2["AdmissionStatus"].ToString() == "L")
                        sb.Append("Lateral");
                    sb.Append("</td>");                

                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["LandlineNumber"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["MobileNumber"]) + "</td>");
                    // DBNull is tested first because Convert.ToBoolean cannot convert DBNull. A
                    // missing scholarship flag therefore reads as No.
                    if (dr2["ScholarShip"] != DBNull.Value && Convert.ToBoolean(dr2["ScholarShip"]))
                    {
                        sb.Append("<td class='datacellBorder'>Yes</td>");
                    }
                    else
                    {
                        sb.Append("<td class='datacellBorder'>No</td>");
                    }
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["EmailId"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["DistanceFromRes"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["BankACNo"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["RationCardNo"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["AdharCardNo"]) + "</td>");
                    // A missing PHC value shows the text -No-; otherwise the stored value is shown
                    // as is.
                    if (dr2["PHC"] != DBNull.Value)
                    {
                        sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["PHC"]) + "</td>");
                    }
                    else
                    {
                        sb.Append("<td class='datacellBorder'>&nbsp;-No-</td>");
                    }
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["PermanentAddress"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["CorrespondenceAddress"]) + "</td>");

                    // Each results block follows the same pattern. When the block's total marks
                    // exist, the obtained marks (0 if missing) are divided by the total and
                    // multiplied by 100.
                    totalMarks = 0;
                    marks = 0;
                    percent = 0;
                    if (dr2["TTotalMarks"] != DBNull.Value)
                    {
                        totalMarks = Convert.ToDouble(dr2["TTotalMarks"]);
                        if (dr2["TObtained"] != DBNull.Value)
                            marks = Convert.ToDouble(dr2["TObtained"]);
                        percent = (marks / totalMarks) * 100;
                    }                    
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["THTNo"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["TBoard"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["TYOP"]) + "</td>");
                    // The SSC Marks and SSC % columns show the stored fields Percentage1 and
                    // TenthPerc as they come.
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["Percentage1"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["TenthPerc"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["TInstitution"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["tgradepoints"]) + "</td>");


                    if (dr2["ITotalMarks"] != DBNull.Value)
                    {
                        totalMarks = Convert.ToDouble(dr2["ITotalMarks"]);
                        if (dr2["IObtained"] != DBNull.Value)
                            marks = Convert.ToDouble(dr2["IObtained"]);
                        percent = (marks / totalMarks) * 100;
                    }                    
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["IHTNo"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["IBoard"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["IYOP"]) + "</td>");
                    // The Inter Marks and Inter % columns likewise show the stored fields
                    // Percentage2 and InterPerc.
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["Percentage2"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["InterPerc"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["IInstitution"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["igradepoints"]) + "</td>");

                    // Percent and marks are reset here, so a missing diploma total leaves the
                    // percentage cell blank instead of showing a figure from an earlier block.
                    percent = 0;
                    marks = 0;
                    if (dr2["DTotalMarks"] != DBNull.Value)
                    {
                        totalMarks = Convert.ToDouble(dr2["DTotalMarks"]);
                        if (dr2["DObtained"] != DBNull.Value)
                            marks = Convert.ToDouble(dr2["DObtained"]);
                        percent = (marks / totalMarks) * 100;
                    }                    
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["DHTNo"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["DBoard"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["DYOP"]) + "</td>");
                    // The diploma Marks cell shows the raw obtained marks from DObtained.
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["DObtained"]) + "</td>");
                    // The computed percentage is shown only when it is positive, formatted with
                    // two decimals. For example, 1800 obtained of 2500 gives 72, shown as "72.00".
                    // The format "#.00" drops the leading zero, so 0.5 shows as ".50", and a zero
                    // percentage leaves the cell blank.
                    sb.Append("<td class='datacellBorder'>&nbsp;" + (percent>0?percent.ToString("#.00"):"&nbsp;") + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["DInstitution"]) + "</td>");

                    // The degree block repeats the diploma pattern with the G columns; 450
                    // obtained of 600 gives 75, shown as "75.00".
                    percent = 0;
                    marks = 0;
                    if (dr2["GTotalMarks"] != DBNull.Value)
                    {
                        totalMarks = Convert.ToDouble(dr2["GTotalMarks"]);
                        if (dr2["GObtained"] != DBNull.Value)
                            marks = Convert.ToDouble(dr2["GObtained"]);
                        percent = (marks / totalMarks) * 100;
                    }                    
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["GHTNo"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["GBoard"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["GYOP"]) + "</td>");               
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["GObtained"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>" + (percent > 0 ? percent.ToString("#.00") : "&nbsp;") + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["GInstitution"]) + "</td>");


                    // The seven parent cells close the row, bringing it to 64 cells to match the
                    // header.
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["FatherName"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["FatherOccupation"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["AnnualIncome"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["FatherMobileNumber"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["MotherName"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["MotherOccupation"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["MotherMobileNumber"]) + "</td>");


                    sb.Append("</tr>");
                    // The serial number counts students within the current branch only.
                    Sno++;
                }
            }
            

            sb.Append("</table>");
            sb.Append("</div>");
            sb.Append("<br/>" + General.AppendUtilityButtons(true, "_onCancel()"));
        }
        return sb.ToString();
    }

    /// <summary>
    /// Returns the same 64-column register as ShowAdmissionRegisterNew, split into print blocks
    /// styled 415mm wide and 290mm high, with a page break after each block. Every block starts
    /// with its own copy of the header row. The student cells repeat those of
    /// ShowAdmissionRegisterNew one for one. A column change therefore has to be made both in
    /// filestring and in the row code of this method.
    /// </summary>
    [Ajax.AjaxMethod()]
    public string ShowAdmissionRegisterNew_A3(int _courseId, int _branchId, int _year, string entryType)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        objAdmin = new NsCAPDAL.CAPAdminDAL();
        DataSet ds = objAdmin.GetAdmissionRegister(_courseId, _branchId, _year, entryType);
        if (ds != null && ds.Tables.Count > 1)
        {
            DataTable dtB = ds.Tables[0];
            int branches = dtB.Rows.Count;
            DataTable dtD = ds.Tables[1];

            // The branch grouping is the same as in the other two HTML reports.
            DataRow[][] dr = new DataRow[branches + 1][];
            int j = 0;
            if (branches >= 1)
            {
                foreach (DataRow dr1 in dtB.Rows)
                {
                    dr[j] = dtD.Select("BranchId=" + dr1["BranchId"].ToString());
                    j++;
                }
            }
            else
            {
                dr[0] = dtD.Select("BranchId=0");
            }
            
            // filestring holds only the header row. It is built once and copied to the top of
            // every block, so each printed page carries the column titles.
            System.Text.StringBuilder filestring = new System.Text.StringBuilder();
            // The outer tblReport div wraps all the blocks and is closed at the very end.
            sb.Append("<div id='tblReport' style='background-color:White;overflow:auto'>");
            sb.Append(General.ReportHead("COLLEGE ADMISSION REGISTER FOR THE YEAR " + _year));
            filestring.Append("<tr align='left'>");
            filestring.Append("<td class='headcellBorder'>Sl.No</td>");
            filestring.Append("<td class='headcellBorder'>&nbsp;</td>");
            filestring.Append("<td class='headcellBorder'>Roll.No</td>");
            filestring.Append("<td class='headcellBorder'>Admission.No</td>");
            filestring.Append("<td class='headcellBorder'>Student Name</td>");
            filestring.Append("<td class='headcellBorder'>Gender</td>");
            filestring.Append("<td class='headcellBorder'>Blood Group</td>");
            filestring.Append("<td class='headcellBorder'>Date Of Birth</td>");
            filestring.Append("<td class='headcellBorder'>Category</td>");
            filestring.Append("<td class='headcellBorder'>Caste</td>");
            filestring.Append("<td class='headcellBorder'>Nationality</td>");
            filestring.Append("<td class='headcellBorder'>Religion</td>");
            filestring.Append("<td class='headcellBorder'>Mother Tongue</td>");
            filestring.Append("<td class='headcellBorder'>Identification Marks</td>");
            filestring.Append("<td class='headcellBorder'>Entrance Type</td>");
            filestring.Append("<td class='headcellBorder'> Hallticket Number</td>");
            filestring.Append("<td class='headcellBorder'>Rank</td>");
            filestring.Append("<td class='headcellBorder'>Joining Date</td>");
            filestring.Append("<td class='headcellBorder'>Seat Type</td>");
            filestring.Append("<td class='headcellBorder'>Admission Type</td>");

            filestring.Append("<td class='headcellBorder'>Land Line No.</td>");
            filestring.Append("<td class='headcellBorder'>Mobile No.</td>");
            filestring.Append("<td class='headcellBorder'>ScholarShip</td>");
            filestring.Append("<td class='headcellBorder'>Email</td>");
            filestring.Append("<td class='headcellBorder'>Distance From Residence</td>");
            filestring.Append("<td class='headcellBorder'>Bank A/C No.</td>");
            filestring.Append("<td class='headcellBorder'>Ration Card No.</td>");
            filestring.Append("<td class='headcellBorder'>Adhar Card No.</td>");
            filestring.Append("<td class='headcellBorder'>PHC</td>");
            filestring.Append("<td class='headcellBorder'>Permanent Address</td>");
            filestring.Append("<td class='headcellBorder'>Correspondence Address</td>");

            filestring.Append("<td class='headcellBorder'>SSC Hall Ticket.No</td>");
            filestring.Append("<td class='headcellBorder'>SSC Board</td>");
            filestring.Append("<td class='headcellBorder'>SSC Year Of Pass</td>");
            filestring.Append("<td class='headcellBorder'>SSC Marks</td>");
            filestring.Append("<td class='headcellBorder'>SSC %</td>");
            filestring.Append("<td class='headcellBorder'>SSC Institution</td>");
            filestring.Append("<td class='headcellBorder'>SSC<br/>Grade Points</td>");


            filestring.Append("<td class='headcellBorder'>Inter Hall Ticket.No</td>");
            filestring.Append("<td class='headcellBorder'>Inter Board</td>");
            filestring.Append("<td class='headcellBorder'>Inter Year Of Pass</td>");
            filestring.Append("<td class='headcellBorder'>Inter Marks</td>");
            filestring.Append("<td class='headcellBorder'>Inter %</td>");
            filestring.Append("<td class='headcellBorder'>Inter Institution</td>");
            filestring.Append("<td class='headcellBorder'>Inter<br/>Grade Points</td>");

            filestring.Append("<td class='headcellBorder'>Diploma Hall Ticket.No</td>");
            filestring.Append("<td class='headcellBorder'>Diploma Board</td>");
            filestring.Append("<td class='headcellBorder'>Diploma Year Of Pass</td>");
            filestring.Append("<td class='headcellBorder'>Diploma Marks</td>");
            filestring.Append("<td class='headcellBorder'>Diploma %</td>");
            filestring.Append("<td class='headcellBorder'>Diploma Institution</td>");

            filestring.Append("<td class='headcellBorder'>Degree Hall Ticket.No</td>");
            filestring.Append("<td class='headcellBorder'>Degree Board</td>");
            filestring.Append("<td class='headcellBorder'>Degree Year Of Pass</td>");
            filestring.Append("<td class='headcellBorder'>Degree Marks</td>");
            filestring.Append("<td class='headcellBorder'>Degree %</td>");
            filestring.Append("<td class='headcellBorder'>Degree Institution</td>");

            filestring.Append("<td class='headcellBorder'>Father Name</td>");
            filestring.Append("<td class='headcellBorder'>Father Occupation</td>");
            filestring.Append("<td class='headcellBorder'>Annucal Income</td>");
            filestring.Append("<td class='headcellBorder'>Father Mobile.No</td>");

            filestring.Append("<td class='headcellBorder'>Mother Name</td>");
            filestring.Append("<td class='headcellBorder'>Mother Occupation</td>");
            filestring.Append("<td class='headcellBorder'>Mother Mobile.No</td>");

            filestring.Append("</tr>");

            int Sno = 1;
            if (branches == 0)
                branches = 1;

            double totalMarks;
            double marks;
            double percent;

            // pagecountPerTable counts the rows placed in the open block and is 0 exactly when no
            // block is open. Trace for the first branch: opening the block sets it to 1 for the
            // header row, the branch heading makes 2, and 11 students bring it to 13, so that
            // block shows 11 students. A block opened inside the student loop does not count its
            // header row, so it takes 13 students.
            int pagecountPerTable = 0;
            // tableClosed is true while no block is open, and false while a block is open and still
            // needs closing.
            bool tableClosed = true;
            for (j = 0; j < branches; j++)
            {
                Sno = 1;
                string branch = "";
                // A block is opened at a branch start only when none is open; otherwise the next
                // branch's heading and students continue in the current block. A branch with no
                // students still opens a block here when none is open, and the next branch fills
                // it.
                if (pagecountPerTable == 0)
                {
                    // The fixed size and page-break-after style put each block on a printed page
                    // of its own.
                    sb.Append("<div style='width:415mm;height:290mm;page-break-after:always'>");
                    sb.Append("<table cellspacing='0' cellpadding='2' border='0'>");
                    sb.Append(filestring.ToString());
                    pagecountPerTable++;
                    tableClosed = false;
                }
                if (dtB.Rows.Count > j)
                {
                    DataRow dr1 = dtB.Rows[j];
                    branch = HtmlText(dr1["Branch"]);
                    if (dr[j].Length > 0)
                    {
                        sb.Append("<tr align='left' class='reportHeading2WithBackground'><td colspan='64'>" + branch + "</td></tr>");
                        // The branch heading takes one of the 13 places in the block.
                        pagecountPerTable++;
                    }
                }
                foreach (DataRow dr2 in dr[j])
                {
                    // Once the previous student has closed a block, the next student opens a new
                    // one with the header row.
                    if (pagecountPerTable == 0)
                    {
                        sb.Append("<div style='width:415mm;height:290mm;page-break-after:always'>");
                        sb.Append("<table cellspacing='0' cellpadding='2' border='0'>");
                        sb.Append(filestring.ToString());
                        tableClosed = false;
                    }

                    sb.Append("<tr  align='left'>");
                    sb.Append("<td class='datacellBorder'>" + Sno + "</td>");




                    // Photo and data cells from here on match ShowAdmissionRegisterNew, including
                    // the Female/Male, Direct/Lateral, Yes/No and -No- rules.
                    General general = new General();
                    sb.Append("<td class='datacellBorder'>");
                    sb.Append("<img src='" + HtmlText(general.RetunStudentPhotoPath(dr2["RollNo"].ToString(), dr2["studentid"].ToString())) + "' alt='photo' width='75px' height='75px'/>");
                    sb.Append("</td>");
                    sb.Append("<td class='datacellBorder'>" + HtmlText(dr2["RollNo"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>" + HtmlText(dr2["AdmissionNo"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>" + HtmlText(dr2["StudentName"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>" + (dr2["Gender"].ToString() == "F" ? "Female" : "Male") + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["BloodGroup"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["DOB"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["Caste"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["CasteName"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["Nationality"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["Religion"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["MotherTongue"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["IdentificationMarks"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["EntranceType"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["EAMCETHallTicketNumber"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>" + HtmlText(dr2["EAMCETRank"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>" + HtmlText(dr2["DOA"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>" + HtmlText(dr2["SeatType"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;");
                    if (dr2["AdmissionStatus"].ToString() == "D")
                        sb.Append("Direct");
                    else if (dr2["AdmissionStatus"].ToString() == "L")
                        sb.Append("Lateral");
                    sb.Append("</td>");

                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["LandlineNumber"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["MobileNumber"]) + "</td>");
                    if (dr2["ScholarShip"] != DBNull.Value && Convert.ToBoolean(dr2["ScholarShip"]))
                    {
                        sb.Append("<td class='datacellBorder'>Yes</td>");
                    }
                    else
                    {
                        sb.Append("<td class='datacellBorder'>No</td>");
                    }
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["EmailId"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["DistanceFromRes"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["BankACNo"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["RationCardNo"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["AdharCardNo"]) + "</td>");
                    if (dr2["PHC"] != DBNull.Value)
                    {
                        sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["PHC"]) + "</td>");
                    }
                    else
                    {
                        sb.Append("<td class='datacellBorder'>&nbsp;-No-</td>");
                    }
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["PermanentAddress"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["CorrespondenceAddress"]) + "</td>");

                    totalMarks = 0;
                    marks = 0;
                    percent = 0;
                    // Same percentage pattern as in ShowAdmissionRegisterNew. Only the diploma and
                    // degree percentages are written to cells below.
                    if (dr2["TTotalMarks"] != DBNull.Value)
                    {
                        totalMarks = Convert.ToDouble(dr2["TTotalMarks"]);
                        if (dr2["TObtained"] != DBNull.Value)
                            marks = Convert.ToDouble(dr2["TObtained"]);
                        percent = (marks / totalMarks) * 100;
                    }
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["THTNo"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["TBoard"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["TYOP"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["Percentage1"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["TenthPerc"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["TInstitution"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["tgradepoints"]) + "</td>");


                    if (dr2["ITotalMarks"] != DBNull.Value)
                    {
                        totalMarks = Convert.ToDouble(dr2["ITotalMarks"]);
                        if (dr2["IObtained"] != DBNull.Value)
                            marks = Convert.ToDouble(dr2["IObtained"]);
                        percent = (marks / totalMarks) * 100;
                    }
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["IHTNo"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["IBoard"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["IYOP"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["Percentage2"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["InterPerc"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["IInstitution"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["igradepoints"]) + "</td>");

                    percent = 0;
                    marks = 0;
                    if (dr2["DTotalMarks"] != DBNull.Value)
                    {
                        totalMarks = Convert.ToDouble(dr2["DTotalMarks"]);
                        if (dr2["DObtained"] != DBNull.Value)
                            marks = Convert.ToDouble(dr2["DObtained"]);
                        percent = (marks / totalMarks) * 100;
                    }
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["DHTNo"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["DBoard"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["DYOP"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["DObtained"]) + "</td>");
                    // As before, a percentage is written with two decimals only when it is above
                    // 0; 1800 of 2500 shows "72.00".
                    sb.Append("<td class='datacellBorder'>&nbsp;" + (percent > 0 ? percent.ToString("#.00") : "&nbsp;") + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["DInstitution"]) + "</td>");

                    percent = 0;
                    marks = 0;
                    if (dr2["GTotalMarks"] != DBNull.Value)
                    {
                        totalMarks = Convert.ToDouble(dr2["GTotalMarks"]);
                        if (dr2["GObtained"] != DBNull.Value)
                            marks = Convert.ToDouble(dr2["GObtained"]);
                        percent = (marks / totalMarks) * 100;
                    }
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["GHTNo"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["GBoard"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["GYOP"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["GObtained"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>" + (percent > 0 ? percent.ToString("#.00") : "&nbsp;") + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["GInstitution"]) + "</td>");


                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["FatherName"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["FatherOccupation"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["AnnualIncome"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["FatherMobileNumber"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["MotherName"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["MotherOccupation"]) + "</td>");
                    sb.Append("<td class='datacellBorder'>&nbsp;" + HtmlText(dr2["MotherMobileNumber"]) + "</td>");


                    sb.Append("</tr>");

                    // The counter rises after each student row, before the limit check, so a row
                    // is never split from its block.
                    pagecountPerTable++;
                    Sno++;
                    // At 13 rows the block is closed and the counter reset, so whatever comes
                    // next, a student or a new branch, opens a fresh block.
                    if (pagecountPerTable == 13)
                    {
                        pagecountPerTable = 0;
                        sb.Append("</table>");
                        sb.Append("</div>");
                        tableClosed = true;
                    }
                }
            }
            // Closes the last block when it held fewer than 13 rows. When it was already closed at
            // exactly 13, nothing more is written here.
            if (!tableClosed)
            {
                sb.Append("</table>");
                sb.Append("</div>");
            }

            // This closes the outer tblReport div opened before the first block.
            sb.Append("</div>");

            sb.Append("<br/>" + General.AppendUtilityButtons(true, "_onCancel()"));
        }
        return sb.ToString();
    }

    #region ITextSharpMethodes
    /// <summary>
    /// Builds a PDF register for the branch ids in arrbranchid, saves it under ~/TempPhotos and
    /// returns the file name. On an exception it returns the exception's message instead, and when
    /// no data set comes back it returns "Error while getting details". The method is static, so it
    /// reaches the request and session through HttpContext.Current. arrbranchid and arrbranch are
    /// read in parallel by index, and arrbranch must have an entry at index 0.
    /// </summary>
    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.Read)]
    public static string printpdf(int _courseId, int _branchId, int _year, string _entryType, int[] arrbranchid, string[] arrbranch, string coursename)
    {
        string tempstring = string.Empty;
        // Being static, the method cannot use the page's objAdmin field and creates its own data
        // access object.
        NsCAPDAL.CAPAdminDAL objAdmin = new NsCAPDAL.CAPAdminDAL();
        DataSet ds = objAdmin.GetAdmissionRegister(_courseId, _branchId, _year, _entryType);
        if (ds != null && ds.Tables.Count > 0)
        {
            // The name joins the year and the session id, such as AdmissionRegister_2023_ followed
            // by the id and .pdf. Different sessions therefore write to different files.
            string filename = "AdmissionRegister_" + _year + "_" + HttpContext.Current.Session.SessionID + ".pdf";
            // The page is 1190.16 points wide and 841.68 high, so landscape. The constructor
            // margins are left 5, right 5, top 65 and bottom 5.
            Document document = new Document(new Rectangle(1190.16f, 841.68f), 5, 5, 65, 5);
            // MapPath turns the virtual folder into a physical directory, and the file name is
            // joined to it with a backslash.
            String virPath = HttpContext.Current.Server.MapPath("~/TempPhotos");
            String path = virPath + "\\" + filename;
            // The report uses four fonts of one family: 8-point normal and 8-point bold in black,
            // 8-point bold blue for column titles, and 10-point bold black for the report heading.
            iTextSharp.text.Font NORMAL = iTextSharp.text.FontFactory.GetFont("Helvetica Neue", 8, iTextSharp.text.Font.NORMAL, BaseColor.Black);
            iTextSharp.text.Font BOLD = iTextSharp.text.FontFactory.GetFont("Helvetica Neue", 8, iTextSharp.text.Font.BOLD, BaseColor.Black);
            iTextSharp.text.Font BOLDULHEAD = iTextSharp.text.FontFactory.GetFont("Helvetica Neue", 8, iTextSharp.text.Font.BOLD, BaseColor.Blue);
            iTextSharp.text.Font BOLDULHEADREPORT = iTextSharp.text.FontFactory.GetFont("Helvetica Neue", 10, iTextSharp.text.Font.BOLD, BaseColor.Black);

            try
            {
                using (MemoryStream msRpt = new MemoryStream())
                {
                    using (PdfWriter writer = PdfWriter.GetInstance(document, msRpt))
                    {
                        // The Program/Branch line is stored in the session under arreporthead with
                        // the first branch name before the document opens. It is set again for
                        // each branch further down.
                        HttpContext.Current.Session["arreporthead"] = "Program:" + coursename + "      Branch:" + arrbranch[0];
                        ITextEvents objHrd = new ITextEvents();
                        // The ITextEvents handler gets the year and is attached as the writer's
                        // page event handler before Open, so it is already in place when the first
                        // page begins.
                        objHrd.AcdYear = _year;
                        writer.PageEvent = objHrd;
                        document.Open();
                        // These margins replace the constructor's; iTextSharp applies margins
                        // changed after Open from the next page it starts.
                        document.SetMargins(30, 10, 15, 10);

                        // headeradded makes the logo and title table appear only once, above the
                        // first branch that has students.
                        bool headeradded = false;
                        for (int k = 0; k < arrbranchid.Length; k++)
                        {
                            // Only this branch's students are taken from table 1. A branch with
                            // none produces no page and no table.
                            DataRow[] dr = ds.Tables[1].Select("branchid=" + arrbranchid[k]);
                            if (dr.Length > 0)
                            {
                                int SNo = 1;
                                // arreporthead is refreshed with this branch's name before
                                // NewPage, so it already holds the new branch when the page change
                                // fires the writer's page events.
                                HttpContext.Current.Session["arreporthead"] = "Program:" + coursename + "      Branch:" + arrbranch[k];
                                // Each branch with students begins on a new page. iTextSharp
                                // ignores NewPage while the current page is still empty, so the
                                // first branch does not leave a blank page. The 70-point top
                                // margin set next applies to pages started after this one.
                                document.NewPage();
                                document.SetMargins(30, 10, 70, 10);


                                // The heading table has two columns of 1000 and 190.16 points,
                                // locked to a total of 1190.16, the full page width. Its six cells
                                // fill three rows: logo and an empty cell, then the title and the
                                // fixed text "Page No.: 1", then the Program/Branch line and an
                                // empty cell.
                                float[] wd = { 1000f, 190.16f };
                                PdfPTable header = new PdfPTable(wd);
                                header.TotalWidth = 1190.16f;
                                header.LockedWidth = true;
                                PdfPCell headercell;

                                if (!headeradded)
                                {
                                    // The logo is scaled to exactly 400 by 40 points, whatever its
                                    // own proportions.
                                    iTextSharp.text.Image logo = iTextSharp.text.Image.GetInstance(General.GetImagePath("images", "reporthead.png"));
                                    logo.ScaleAbsolute(400f, 40f);

                                    headercell = new PdfPCell(logo);
                                    headercell.Border = iTextSharp.text.Rectangle.NO_BORDER;
                                    headercell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                                    headercell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                                    headercell.PaddingBottom = 5;
                                    header.AddCell(headercell);

                                    headercell = new PdfPCell(new Phrase("", NORMAL));
                                    headercell.Border = iTextSharp.text.Rectangle.NO_BORDER;
                                    headercell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                                    header.AddCell(headercell);

                                    // The academic year is written as the start year and the last
                                    // two digits of the next year, so _year 2023 gives "2023 -
                                    // 24". Substring(2, 2) needs the next year to have at least
                                    // four digits.
                                    headercell = new PdfPCell(new Phrase("COLLEGE ADMISSION REGISTER FOR THE ACADEMIC YEAR " + _year + " - " + (_year + 1).ToString().Substring(2, 2), BOLDULHEADREPORT));
                                    headercell.Border = iTextSharp.text.Rectangle.NO_BORDER;
                                    headercell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                                    header.AddCell(headercell);

                                    headercell = new PdfPCell(new Phrase("Page No.: 1", NORMAL));
                                    headercell.Border = iTextSharp.text.Rectangle.NO_BORDER;
                                    headercell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                                    header.AddCell(headercell);

                                    headercell = new PdfPCell(new Phrase("Program:" + coursename + "      Branch:" + arrbranch[k], BOLDULHEADREPORT));
                                    headercell.Border = iTextSharp.text.Rectangle.NO_BORDER;
                                    headercell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                                    header.AddCell(headercell);

                                    headercell = new PdfPCell(new Phrase("", NORMAL));
                                    headercell.Border = iTextSharp.text.Rectangle.NO_BORDER;
                                    headercell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                                    header.AddCell(headercell);

                                    // The heading table goes into the document before the branch
                                    // table, so it sits above the first branch's rows.
                                    document.Add(header);
                                    headeradded = true;
                                }




                                // There are 25 relative column widths, one for each of the 25
                                // header cells added below, the last being the photo column. The data loop
                                // must add exactly 25 cells per student, or rows wrap into the
                                // next row's columns.
                                PdfPTable tab = new PdfPTable(new float[] { 25.58f , 39f , 46.58f , 74.58f , 69.58f , 46.58f , 20.58f , 29.58f , 29.58f , 39.58f , 39.58f , 30.58f , 30.58f , 46.58f , 106.58f ,
                46.58f , 46.58f , 46.58f , 46.58f , 46.58f , 46.58f , 46.58f , 46.58f , 46.58f , 46.58f } );
                                // The column widths are relative. With WidthPercentage 100 they
                                // are scaled to fill the space between the margins, so the 106.58
                                // institution column comes out a little over four times as wide as
                                // the 25.58 serial column.
                                tab.WidthPercentage = 100f;
                                // The 10 points of spacing keep the register table apart from the
                                // heading or the top margin.
                                tab.SpacingBefore = 10f;

                                // Column titles use the bold blue font, left-aligned and centred
                                // vertically.
                                PdfPCell cell = new PdfPCell(new Phrase("S.No", BOLDULHEAD));
                                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                                tab.AddCell(cell);


                                cell = new PdfPCell(new Phrase("Roll No.", BOLDULHEAD));
                                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                                tab.AddCell(cell);

                                cell = new PdfPCell(new Phrase("Admission No.", BOLDULHEAD));
                                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                                tab.AddCell(cell);

                                cell = new PdfPCell(new Phrase("Name of the Student", BOLDULHEAD));
                                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                                tab.AddCell(cell);

                                cell = new PdfPCell(new Phrase("Name of the Father/Guardian", BOLDULHEAD));
                                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                                tab.AddCell(cell);

                                cell = new PdfPCell(new Phrase("Occupation of the parent", BOLDULHEAD));
                                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                                tab.AddCell(cell);

                                cell = new PdfPCell(new Phrase("Gender", BOLDULHEAD));
                                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                                tab.AddCell(cell);


                                cell = new PdfPCell(new Phrase("Category", BOLDULHEAD));
                                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                                tab.AddCell(cell);


                                cell = new PdfPCell(new Phrase("Caste", BOLDULHEAD));
                                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                                tab.AddCell(cell);

                                cell = new PdfPCell(new Phrase("Mother Tongue", BOLDULHEAD));
                                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                                tab.AddCell(cell);

                                cell = new PdfPCell(new Phrase("Nationality", BOLDULHEAD));
                                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                                tab.AddCell(cell);

                                cell = new PdfPCell(new Phrase("Religion", BOLDULHEAD));
                                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                                tab.AddCell(cell);
                                cell = new PdfPCell(new Phrase("DOB as per SSC", BOLDULHEAD));
                                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                                tab.AddCell(cell);

                                cell = new PdfPCell(new Phrase("DOB in words", BOLDULHEAD));
                                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                                tab.AddCell(cell);

                                cell = new PdfPCell(new Phrase("Identification Marks", BOLDULHEAD));
                                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                                tab.AddCell(cell);

                                cell = new PdfPCell(new Phrase("Name of the institution last studied", BOLDULHEAD));
                                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                                tab.AddCell(cell);

                                cell = new PdfPCell(new Phrase("Date of admission", BOLDULHEAD));
                                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                                tab.AddCell(cell);

                                cell = new PdfPCell(new Phrase("Class in which the student admitted", BOLDULHEAD));
                                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                                tab.AddCell(cell);

                                // This is the first of two "Signature of the principal" titles;
                                // both columns are left empty in the data rows.
                                cell = new PdfPCell(new Phrase("Signature of the principal", BOLDULHEAD));
                                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                                tab.AddCell(cell);

                                cell = new PdfPCell(new Phrase("Date of removal", BOLDULHEAD));
                                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                                tab.AddCell(cell);

                                cell = new PdfPCell(new Phrase("Class of removal", BOLDULHEAD));
                                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                                tab.AddCell(cell);

                                cell = new PdfPCell(new Phrase("Reason for the removal", BOLDULHEAD));
                                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                                tab.AddCell(cell);

                                cell = new PdfPCell(new Phrase("Signature of the principal", BOLDULHEAD));
                                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                                tab.AddCell(cell);

                                cell = new PdfPCell(new Phrase("If T.C. Issued No with Date", BOLDULHEAD));
                                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                                tab.AddCell(cell);

                                cell = new PdfPCell(new Phrase("Photo", BOLDULHEAD));
                                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                                tab.AddCell(cell);

                                // HeaderRows = 1 repeats the title row at the top of each page
                                // when a branch's table runs over more than one page.
                                tab.HeaderRows = 1;
                                foreach (DataRow dr1 in dr)
                                {
                                    // Data cells use the normal font and are aligned to the top.
                                    // Values are trimmed, and a null field gives an empty cell
                                    // because the text of DBNull is empty.
                                    cell = new PdfPCell(new Phrase(SNo.ToString(), NORMAL));
                                    cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                    cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
                                    tab.AddCell(cell);

                                    cell = new PdfPCell(new Phrase(dr1["rollno"].ToString().Trim(), NORMAL));
                                    cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                    cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
                                    tab.AddCell(cell);

                                    cell = new PdfPCell(new Phrase(dr1["AdmissionNo"].ToString().Trim(), NORMAL));
                                    cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                    cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
                                    tab.AddCell(cell);

                                    cell = new PdfPCell(new Phrase(dr1["StudentName"].ToString().Trim(), NORMAL));
                                    cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                    cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
                                    tab.AddCell(cell);

                                    cell = new PdfPCell(new Phrase(dr1["FatherName"].ToString().Trim(), NORMAL));
                                    cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                    cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
                                    tab.AddCell(cell);


                                    cell = new PdfPCell(new Phrase(dr1["FatherOccupation"].ToString().Trim(), NORMAL));
                                    cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                    cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
                                    tab.AddCell(cell);

                                    // Gender is printed as stored, without the Female/Male wording
                                    // of the HTML reports.
                                    cell = new PdfPCell(new Phrase(dr1["Gender"].ToString().Trim(), NORMAL));
                                    cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                    cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
                                    tab.AddCell(cell);


                                    cell = new PdfPCell(new Phrase(dr1["Caste"].ToString().Trim(), NORMAL));
                                    cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                    cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
                                    tab.AddCell(cell);

                                    cell = new PdfPCell(new Phrase(dr1["Category"].ToString().Trim(), NORMAL));
                                    cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                    cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
                                    tab.AddCell(cell);


                                    cell = new PdfPCell(new Phrase(dr1["MotherTongue"].ToString().Trim(), NORMAL));
                                    cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                    cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
                                    tab.AddCell(cell);

                                    cell = new PdfPCell(new Phrase(dr1["Nationality"].ToString().Trim(), NORMAL));
                                    cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                    cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
                                    tab.AddCell(cell);


                                    cell = new PdfPCell(new Phrase(dr1["Religion"].ToString().Trim(), NORMAL));
                                    cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                    cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
                                    tab.AddCell(cell);

                                    cell = new PdfPCell(new Phrase(dr1["DOB"].ToString().Trim(), NORMAL));
                                    cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                    cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
                                    tab.AddCell(cell);

                                    // Here DateInWords gets a second argument, true, and is called
                                    // even when DOB is empty. The HTML register, by contrast,
                                    // skips the call for an empty date.
                                    string dobinwords = General.DateInWords(dr1["DOB"].ToString().Trim(), true);
                                    cell = new PdfPCell(new Phrase(dobinwords, NORMAL));
                                    cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                    cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
                                    tab.AddCell(cell);

                                    cell = new PdfPCell(new Phrase(dr1["IdentificationMarks"].ToString().Trim(), NORMAL));
                                    cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                    cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
                                    tab.AddCell(cell);

                                    cell = new PdfPCell(new Phrase(dr1["LastStudiedInstitute"].ToString().Trim(), NORMAL));
                                    cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                    cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
                                    tab.AddCell(cell);

                                    cell = new PdfPCell(new Phrase(dr1["doa"].ToString().Trim(), NORMAL));
                                    cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                    cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
                                    tab.AddCell(cell);

                                    cell = new PdfPCell(new Phrase(dr1["AdmittedClass"].ToString().Trim(), NORMAL));
                                    cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                    cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
                                    tab.AddCell(cell);

                                    // An empty cell sits under the first signature title to keep
                                    // the row aligned with the header.
                                    cell = new PdfPCell(new Phrase("", NORMAL));
                                    cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                    cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
                                    tab.AddCell(cell);

                                    cell = new PdfPCell(new Phrase(dr1["dateofleaving"].ToString().Trim(), NORMAL));
                                    cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                    cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
                                    tab.AddCell(cell);

                                    cell = new PdfPCell(new Phrase(dr1["classofleaving"].ToString().Trim(), NORMAL));
                                    cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                    cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
                                    tab.AddCell(cell);

                                    cell = new PdfPCell(new Phrase(dr1["tcreason"].ToString().Trim(), NORMAL));
                                    cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                    cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
                                    tab.AddCell(cell);

                                    // An empty cell sits under the second signature title.
                                    cell = new PdfPCell(new Phrase("", NORMAL));
                                    cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                    cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
                                    tab.AddCell(cell);

                                    cell = new PdfPCell(new Phrase(dr1["tcnoanddate"].ToString().Trim(), NORMAL));
                                    cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                                    cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
                                    tab.AddCell(cell);

                                    General g = new General();

                                    // The photo path from RollNo and studentid is mapped to a
                                    // server file. If that image cannot be loaded, GetInstance
                                    // throws and the whole export ends in the catch block below,
                                    // returning the error message.
                                    string filePath = g.RetunStudentPhotoPath(dr1["RollNo"].ToString(), dr1["studentid"].ToString());
                                    iTextSharp.text.Image img = iTextSharp.text.Image.GetInstance(HttpContext.Current.Server.MapPath(filePath));
                                    // Every photo is scaled to 40 by 40 points, whatever its
                                    // aspect ratio.
                                    img.ScaleAbsolute(40f, 40f);
                                    cell = new PdfPCell(img);
                                    cell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                                    cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                                    // The photo has a cell of its own, centred. This is the 25th
                                    // cell of the row.
                                    tab.AddCell(cell);





                                    // SNo restarts at 1 for each branch because it is declared
                                    // inside the branch block.
                                    SNo++;
                                }

                                // The whole branch table is added at once, and iTextSharp splits
                                // it across pages as needed.
                                document.Add(tab);
                            }
                        }
                        // Closing the document finishes the PDF in msRpt. It must come before the
                        // bytes are taken, or the copied output would be incomplete.
                        document.Close();

                        // ToArray copies the stream's content and still works after the writer has
                        // closed the MemoryStream on document close.
                        byte[] bytes = msRpt.ToArray();
                        // FileMode.Create overwrites any existing file. The file name depends on
                        // the year and the session, so a later export for the same year in the same
                        // session replaces the previous file in TempPhotos.
                        using (FileStream fs = new FileStream(path, FileMode.Create))
                        {
                            fs.Write(bytes, 0, bytes.Length);
                        }
                    }
                }
                // On success the caller gets the bare file name, and the file's path is stored in
                // the session under "filename" for the download page. On failure it gets the
                // exception message instead, so the caller has to tell the two apart by content.
                tempstring = filename;
                HttpContext.Current.Session["filename"] = path;
            }
            catch (Exception dex)
            {
                // On any exception, including a missing photo or a failed file write, the document
                // is closed and the exception's message becomes the return value. The session key
                // "filename" is then left unchanged.
                document.Close();
                tempstring = dex.Message;
            }
        }
        else
        {
            // This branch is reached only when GetAdmissionRegister returns null or a data set
            // with no tables.
            tempstring = "Error while getting details";
        }
        return tempstring;
    }

    #endregion

}
