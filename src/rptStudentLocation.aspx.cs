/*
 * Builds a student location report as an HTML string and returns it through methods the page
 * registers for Ajax calls. Both report methods fetch one DataSet from
 * CAPAdminDAL.getStudentLocations, passing the four location filter ids, the fixed code "P",
 * course and batch. They need exactly two tables: the locations (LocationType S, D, M or V, with
 * LocationId, LocationName and, in the newer method, ParentId) and the students, keyed by PAState,
 * PADistrict, PAMandal and PAVillage. Each method narrows rows in memory with DataTable.Select,
 * walks the four levels in nested loops and appends header and student rows. AppendStudentsRows is
 * used only by the newer method.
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
using System.Text;
using System.Data.SqlClient;
using NsCAPDAL;
public partial class Admissions_rptStudentLocation : System.Web.UI.Page
{
    /// <summary>
    /// Each report method assigns a fresh CAPAdminDAL here before use, and no other code reads the
    /// field.
    /// </summary>
    private CAPAdminDAL objAdmin;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registration runs on every request, postbacks included, unlike the onload hook below.
        Ajax.Utility.RegisterTypeForAjax(typeof(Admissions_rptStudentLocation));

        if (!IsPostBack)
        {
            // The onload hook is added only on the first GET.
            HtmlGenericControl body = (HtmlGenericControl)Master.FindControl("MasterBody");
            // If the master page has no MasterBody control, no hook is added. A control of another
            // type under that id makes the cast above throw.
            if (body != null)
            {
                body.Attributes.Add("onload", "_onBodyLoad()");
            }
        }
    }

    /// <summary>
    /// Walks all four levels and lists students only where a state, district, mandal and village
    /// row all match the student's four PA ids, so each printed student appears under a village. A
    /// level's name row is written only when its filter id is 0 and that location has students.
    /// Returns the report, or an error span when the data is not as expected.
    /// </summary>
    [Ajax.AjaxMethod()]
    public string ShowStudentLocation_Old(int StateId, int DistId, int MandalId, int VillId, string StateName, string DistName, string MandalName, string VillName, int courseid, int batch)
    {
        StringBuilder sb = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataSet ds = objAdmin.getStudentLocations(StateId, DistId, MandalId, VillId, "P", courseid, batch);
        // Any other result, null or a DataSet with another table count, goes to the error span at
        // the end.
        if (ds != null && ds.Tables.Count == 2)
        {
            DataTable dtLocations = ds.Tables[0];
            DataTable dtStudents = ds.Tables[1];
            DataRow[] States, Districts, Mandals, Villages;
            DataRow[] arrStudents;
            int sno;
            // Locations are split by type only, and the filter ids narrow nothing here, so any
            // narrowing comes from the rows the data layer returned.
            States = dtLocations.Select("LocationType='S'");
            Districts = dtLocations.Select("LocationType='D'");
            Mandals = dtLocations.Select("LocationType='M'");
            Villages = dtLocations.Select("LocationType='V'");
            string state_str = "";
            string district_str = "";
            string mandal_str = "";
            string village_str = "";
            // Each label is set only for a positive id. Otherwise it stays empty and its cell
            // renders blank.
            if (StateId > 0)
            {
                state_str = "State : " + StateName;
            }
            if (DistId > 0)
            {
                district_str = "District : " + DistName;
            }
            if (MandalId > 0)
            {
                mandal_str = "Mandal : " + MandalName;
            }
            if (VillId > 0)
            {
                village_str = "Village : " + VillName;
            }
            sb.Append("<center><div id='tblReport' style='background-color:White'>");
            sb.Append("<table width='98%' border='1' cellspacing='0' cellpadding='2' style='border-collapse:collapse'>");
            sb.Append("<tr><td>" + General.ReportHead("STUDENT LOCATION REPORT") + "</td></tr>");
            // The block appears when any id is nonzero. A negative id opens it but leaves its own
            // cell empty, because the labels above need a positive id.
            if (StateId != 0 || DistId != 0 || MandalId != 0 || VillId != 0)
            {
                sb.Append("<tr><td>");
                // The names come from the caller and are HTML-encoded, as is every database value
                // written into the report below.
                sb.Append("<table cellpadding='0' width='100%' class='reportHeading2'><tr><td>" + HttpUtility.HtmlEncode(state_str) + "</td><td>" + HttpUtility.HtmlEncode(district_str) + "</td></tr><tr><td>" + HttpUtility.HtmlEncode(mandal_str) + "</td><td>" + HttpUtility.HtmlEncode(village_str) + "</td></tr></table>");
                sb.Append("</td></tr>");
            }

            sb.Append("<tr><td>");

            // Nine heading cells, which is why each location name row below uses colspan 9.
            sb.Append("<table width='100%'  cellspacing='1' style='background-color:Gray' cellpadding='2'>");
            sb.Append("<tr align='left' style='background-color:White' class='reportHeading2'>");
            sb.Append("<td>Sl.No.</td>");
            sb.Append("<td>Student Name</td>");
            sb.Append("<td>Gender</td>");
            sb.Append("<td>Eamcet Rank</td>");
            // The two Mobile No headings are the student's and the father's numbers, in the order
            // of the cells written for each student.
            sb.Append("<td >Mobile No</td>");
            sb.Append("<td >Father Name</td>");
            sb.Append("<td >Mobile No</td>");
            sb.Append("<td >Correspondance Address</td>");
            sb.Append("<td >Permanant Address</td>");
            sb.Append("</tr>");

            foreach (DataRow drState in States)
            {
                // The id is pasted as text into the filter expression; for a LocationId of 12 it
                // reads PAState=12. A state goes on only if at least one student matches.
                arrStudents = dtStudents.Select("PAState=" + drState["LocationId"].ToString());
                if (arrStudents != null && arrStudents.Length > 0)
                {
                    // The state name row is skipped when a state was chosen, because the filter
                    // block above already names it.
                    if (StateId == 0)
                    {
                        sb.Append("<tr align='left' style='background-color:White' class='reportData2'>");
                        sb.Append("<td colspan='9' class='styleState'> " + HttpUtility.HtmlEncode(drState["LocationName"].ToString()) + " </td>");
                        sb.Append("</tr>");
                    }

                    foreach (DataRow drDistrict in Districts)
                    {
                        // Every district row is tried under every state, so the number of Select
                        // calls grows with the product of the level sizes. A district is kept only
                        // if some student has both ids.
                        arrStudents = dtStudents.Select("PADistrict=" + drDistrict["LocationId"].ToString() + " AND PAState=" + drState["LocationId"].ToString());
                        if (arrStudents != null && arrStudents.Length > 0)
                        {
                            if (DistId == 0)
                            {
                                sb.Append("<tr align='left' style='background-color:White' class='reportData2'>");
                                sb.Append("<td colspan='9' class='styleDist' >" + HttpUtility.HtmlEncode(drDistrict["LocationName"].ToString()) + " </td>");
                                sb.Append("</tr>");
                            }
                            foreach (DataRow drMandal in Mandals)
                            {
                                arrStudents = dtStudents.Select("PAMandal=" + drMandal["LocationId"].ToString() + " AND  PADistrict=" + drDistrict["LocationId"].ToString() + " AND PAState=" + drState["LocationId"].ToString());
                                if (arrStudents != null && arrStudents.Length > 0)
                                {
                                    if (MandalId == 0)
                                    {
                                        sb.Append("<tr align='left' style='background-color:White' class='reportData2'>");
                                        sb.Append("<td colspan='9' class='styleMand' >" + HttpUtility.HtmlEncode(drMandal["LocationName"].ToString()) + " </td>");
                                        sb.Append("</tr>");
                                    }
                                    // Villages are matched on all four ids, so a village id under
                                    // a different mandal yields no rows here.
                                    foreach (DataRow drVillage in Villages)
                                    {
                                        // The location ids here are read as "locationId", in a
                                        // different case from the others. A DataRow's indexer matches
                                        // column names without regard to case, so the lookup works the same.
                                        arrStudents = dtStudents.Select("PAVillage=" + drVillage["LocationId"].ToString() + " AND PAMandal=" + drMandal["LocationId"].ToString() + " AND PADistrict=" + drDistrict["locationId"].ToString() + " AND PAState=" + drState["locationId"].ToString());
                                        if (arrStudents != null && arrStudents.Length > 0)
                                        {
                                            if (VillId == 0)
                                            {
                                                sb.Append("<tr align='left' style='background-color:White' class='reportData2'>");
                                                sb.Append("<td colspan='9' class='styleVill'  >" + HttpUtility.HtmlEncode(drVillage["LocationName"].ToString()) + " </td>");
                                                sb.Append("</tr>");
                                            }
                                            // Numbering restarts in each village: villages with 3
                                            // and 2 students print 1 to 3, then 1 to 2.
                                            sno = 1;
                                            foreach (DataRow drStudent in arrStudents)
                                            {
                                                sb.Append("<tr align='left' style='background-color:White' class='reportData2'>");
                                                sb.Append("<td>" + sno.ToString() + "</td>");
                                                sb.Append("<td>" + HttpUtility.HtmlEncode(drStudent["StudentName"].ToString()) + "</td>");
                                                sb.Append("<td>" + HttpUtility.HtmlEncode(drStudent["Gender"].ToString()) + " </td>");
                                                sb.Append("<td>" + HttpUtility.HtmlEncode(drStudent["EamcetRank"].ToString()) + "</td>");
                                                sb.Append("<td >" + HttpUtility.HtmlEncode(drStudent["mobilenumber"].ToString()) + "</td>");
                                                sb.Append("<td >" + HttpUtility.HtmlEncode(drStudent["FatherName"].ToString()) + "</td>");
                                                sb.Append("<td >" + HttpUtility.HtmlEncode(drStudent["FathermobileNumber"].ToString()) + "</td>");
                                                sb.Append("<td >" + HttpUtility.HtmlEncode(drStudent["CorrespondenceAddress"].ToString()) + "</td>");
                                                sb.Append("<td >" + HttpUtility.HtmlEncode(drStudent["PermanentAddress"].ToString()) + "</td>");
                                                sb.Append("</tr>");
                                                sno++;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            sb.Append("</table>");
            sb.Append("</td></tr>");
            sb.Append("</table>");
            sb.Append("</div></center>");
            // The closing tags and utility buttons are written only on the success path. The
            // button helper receives the script call _onCancelClick() as text.
            sb.Append("<br/>" + General.AppendUtilityButtons(true, "_onCancelClick()"));
        }
        else
        {
            sb.Append("<span class='style24'>Sorry, database error !</span>");
        }
        return sb.ToString();
    }
    /// <summary>
    /// Narrows each level by its filter id, then descends only as far as the first level whose next
    /// id is 0 and groups the students there. With DistId 0, each selected state gets a name row
    /// followed by all its students. With DistId set and MandalId 0, the groups are districts. With
    /// MandalId set and VillId 0, they are mandals. With DistId, MandalId and VillId all set, only
    /// student rows are written. Name rows are written even for groups with no students.
    /// </summary>
    [Ajax.AjaxMethod()]
    public string ShowStudentLocation(int StateId, int DistId, int MandalId, int VillId, string StateName, string DistName, string MandalName, string VillName, int courseid, int batch)
    {
        StringBuilder sb = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataSet ds = objAdmin.getStudentLocations(StateId, DistId, MandalId, VillId, "P", courseid, batch);
        if (ds != null && ds.Tables.Count == 2)
        {
            DataTable dtLocations = ds.Tables[0];
            DataTable dtStudents = ds.Tables[1];
            DataRow[] States, Districts, Mandals, Villages;
            DataRow[] arrStudents;
            // A nonzero id selects that single row by LocationId, whatever its type. An id of 0
            // keeps every row of the level's type.
            if (StateId == 0)
            {
                States = dtLocations.Select("LocationType='S'");
            }
            else
            {
                States = dtLocations.Select("LocationId=" + StateId);
            }
            if (DistId == 0)
            {
                if (StateId == 0)
                {
                    Districts = dtLocations.Select("LocationType='D'");
                }
                else
                {
                    // When a state is chosen, its districts are found through ParentId rather than
                    // by type alone.
                    Districts = dtLocations.Select("ParentId=" + StateId + " And LocationType='D'");
                }
            }
            else
            {
                Districts = dtLocations.Select("LocationId=" + DistId);
            }
            if (MandalId == 0)
            {
                if (DistId == 0)
                {
                    Mandals = dtLocations.Select("LocationType='M'");
                }
                else
                {
                    Mandals = dtLocations.Select("ParentId=" + MandalId + " And LocationType='M'");
                }
            }
            else
            {
                Mandals = dtLocations.Select("LocationId=" + MandalId);
            }
            // Villages are read only in the innermost branch below. That branch runs only when
            // DistId, MandalId and VillId are all nonzero, so there VillId picks the single
            // village row.
            if (VillId == 0)
            {
                if (MandalId == 0)
                {
                    Villages = dtLocations.Select("LocationType='V'");
                }
                else
                {
                    Villages = dtLocations.Select("ParentId=" + MandalId + " And LocationType='V'");
                }
            }
            else
            {
                Villages = dtLocations.Select("LocationId=" + VillId);
            }
            string state_str = "";
            string district_str = "";
            string mandal_str = "";
            string village_str = "";
            if (StateId > 0)
            {
                state_str = "State : " + StateName;
            }
            if (DistId > 0)
            {
                district_str = "District : " + DistName;
            }
            if (MandalId > 0)
            {
                mandal_str = "Mandal : " + MandalName;
            }
            if (VillId > 0)
            {
                village_str = "Village : " + VillName;
            }
            // The wrapper is fixed at 1000px with horizontal scrolling to hold the ten-column
            // table.
            sb.Append("<center><div id='tblReport' style='background-color:White;width:1000px;overflow-x:scroll'>");
            sb.Append("<table width='98%' cellspacing='0' cellpadding='2' class='reportTable' >");
            sb.Append("<tr><td>" + General.ReportHead("STUDENT LOCATION REPORT") + "</td></tr>");
            if (StateId != 0|| DistId!=0 || MandalId!=0 || VillId!=0)
            {
                sb.Append("<tr><td>");
                sb.Append("<table cellpadding='0' width='100%' class='reportHeading2WithBackground'><tr><td>" + HttpUtility.HtmlEncode(state_str) + "</td><td>" + HttpUtility.HtmlEncode(district_str) + "</td></tr><tr><td>" + HttpUtility.HtmlEncode(mandal_str) + "</td><td>" + HttpUtility.HtmlEncode(village_str) + "</td></tr></table>");
                sb.Append("</td></tr>");
            }

            sb.Append("<tr><td>");

            // Ten heading cells, with Roll.No before the name, matching the colspan 10 name rows
            // and the ten cells of AppendStudentsRows.
            sb.Append("<table width='100%'  cellspacing='0'  cellpadding='2'>");
            sb.Append("<tr align='left' class='reportHeading2WithBackground'>");
            sb.Append("<td class='headcellBorder' align='center'>Sl.No.</td>");
            sb.Append("<td class='headcellBorder' align='left'>Roll.No</td>");
            sb.Append("<td class='headcellBorder' align='left'>Student Name</td>");
            sb.Append("<td class='headcellBorder' align='left'>Gender</td>");
            sb.Append("<td class='headcellBorder' align='left'>Eamcet Rank</td>");
            sb.Append("<td class='headcellBorder' align='center'>Mobile No</td>");
            sb.Append("<td class='headcellBorder' align='left'>Father Name</td>");
            sb.Append("<td class='headcellBorder' align='center'>Mobile No</td>");
            sb.Append("<td class='headcellBorder' align='left'>Correspondance Address</td>");
            sb.Append("<td class='headcellBorder' align='left'>Permanant Address</td>");
            sb.Append("</tr>");

            foreach (DataRow drState in States)
            {
                arrStudents = dtStudents.Select("PAState=" + drState["LocationId"].ToString());
                // DistId 0 means grouping by state: one name row, then every student whose PAState
                // matches, with no check on the lower ids.
                if (DistId == 0)
                {
                    sb.Append("<tr align='left'  class='reportHeading2WithBackground'>");
                    sb.Append("<td colspan='10'> " + HttpUtility.HtmlEncode(drState["LocationName"].ToString()) + " </td>");
                    sb.Append("</tr>");
                    sb.Append(AppendStudentsRows(arrStudents));
                }
                else
                {
                    // With StateId 0 and a district chosen, the loop runs once per state. The
                    // district's name row therefore repeats under every state, and students appear
                    // only where the state and district pair matches.
                    foreach (DataRow drDistrict in Districts)
                    {
                        arrStudents = dtStudents.Select("PADistrict=" + drDistrict["LocationId"].ToString() + " AND PAState=" + drState["LocationId"].ToString());
                        if (MandalId == 0)
                        {
                            sb.Append("<tr align='left'  class='reportHeading2WithBackground'>");
                            sb.Append("<td colspan='10'> " + HttpUtility.HtmlEncode(drDistrict["LocationName"].ToString()) + " </td>");
                            sb.Append("</tr>");
                            sb.Append(AppendStudentsRows(arrStudents));
                        }
                        else
                        {
                            foreach (DataRow drMandal in Mandals)
                            {
                                arrStudents = dtStudents.Select("PAMandal=" + drMandal["LocationId"].ToString() + " AND  PADistrict=" + drDistrict["LocationId"].ToString() + " AND PAState=" + drState["LocationId"].ToString());

                                if (VillId == 0)
                                {
                                    sb.Append("<tr align='left'  class='reportHeading2WithBackground'>");
                                    sb.Append("<td colspan='10'> " + HttpUtility.HtmlEncode(drMandal["LocationName"].ToString()) + " </td>");
                                    sb.Append("</tr>");
                                    sb.Append(AppendStudentsRows(arrStudents));
                                }
                                else
                                {
                                    // This path writes no name rows at any level, so the filter
                                    // block above is the only place the chosen names appear.
                                    foreach (DataRow drVillage in Villages)
                                    {
                                        arrStudents = dtStudents.Select("PAVillage=" + drVillage["LocationId"].ToString() + " AND PAMandal=" + drMandal["LocationId"].ToString() + " AND PADistrict=" + drDistrict["locationId"].ToString() + " AND PAState=" + drState["locationId"].ToString());
                                        sb.Append(AppendStudentsRows(arrStudents));
                                    }
                                }

                                
                            }
                        }
                    }
                }
            }

            sb.Append("</table>");
            sb.Append("</td></tr>");
            sb.Append("</table>");
            sb.Append("</div></center>");
            sb.Append("<br/>" + General.AppendUtilityButtons(true, "_onCancelClick()"));
        }
        else
        {
            sb.Append("<span class='style24'>Sorry, database error !</span>");
        }
        return sb.ToString();
    }
    /// <summary>
    /// Renders one ten-cell row per student, numbered from 1, and returns the fragment for the
    /// caller to append. An empty array gives an empty string. The callers pass DataTable.Select
    /// results, which are never null.
    /// </summary>
    private string AppendStudentsRows(DataRow[] DRowStudents)
    {
        StringBuilder sb = new StringBuilder();
        int sno = 1;
        foreach (DataRow drStudent in DRowStudents)
        {
            sb.Append("<tr align='left' >");
            sb.Append("<td class='cellBorder' align='center'>" + sno.ToString() + "</td>");
            // The student table returned for this report must have a "rollnumber" column, or
            // indexing the row throws.
            sb.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(drStudent["rollnumber"].ToString()) + "</td>");
            sb.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(drStudent["StudentName"].ToString()) + "</td>");
            sb.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(drStudent["Gender"].ToString()) + " </td>");
            sb.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(drStudent["EamcetRank"].ToString()) + "</td>");
            sb.Append("<td class='cellBorder' align='center'>" + HttpUtility.HtmlEncode(drStudent["mobilenumber"].ToString()) + "</td>");
            sb.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(drStudent["FatherName"].ToString()) + "</td>");
            sb.Append("<td class='cellBorder' align='center'>" + HttpUtility.HtmlEncode(drStudent["FathermobileNumber"].ToString()) + "</td>");
            sb.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(drStudent["CorrespondenceAddress"].ToString()) + "</td>");
            sb.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(drStudent["PermanentAddress"].ToString()) + "</td>");
            sb.Append("</tr>");
            sno++;
        }
        return sb.ToString();
    }
}
