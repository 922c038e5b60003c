/*
 * Builds an admissions reporting page: on the first request it fills the course, category and
 * seat-type filter lists, and the browser then calls the Ajax methods to get finished HTML
 * fragments. fillBranchesByCourse and FillCastes return dependent select lists for a chosen course
 * or category. GenReport returns the student admissions table. getCmpReport returns a year-by-year
 * comparison chart with a grid. GetCategoriesReport returns per-category male and female counts by
 * course and branch. Each Ajax method stores a new CAPAdminDAL in the shared field before it
 * queries, so none of them relies on Page_Load having run first.
 */
using System;
using System.Data;
using System.Web;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.SessionState;
using System.Text;
using System.IO;
using System.Drawing;
using Ajax;
using NsCAPDAL;
using NsCommonWeb;
using WebChart;
// Type : ASP.NET C# Web Page
// Purpose : Code behind of Student Report
public partial class Admissions_AdmissionsReport : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Shared data-access handle. Page_Load assigns it only on a first load, and every Ajax method
    /// replaces it with its own new instance before use.
    /// </summary>
    CAPAdminDAL dalReport = null;
    // Declarations
    protected DropDownList ddlYear;
    protected DropDownList ddlCourse;
    protected DropDownList ddlSeatType;
    protected DropDownList ddlCategory;
    protected DropDownList ddlCCourse;
    protected DropDownList ddlCCategory;
    protected HtmlSelect ddlCSeatType;
    protected DropDownList ddlCatCourse;
    protected DropDownList ddlCatyear;

    #region Events

    /// <summary>
    /// Registers this page and AjaxGeneral for Ajax on every request, so the client-side proxies
    /// exist on postbacks as well. The list binding and most client handlers are set up only on the
    /// first load.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Ajax method initialization
        Ajax.Utility.RegisterTypeForAjax(typeof(Admissions_AdmissionsReport));
        Ajax.Utility.RegisterTypeForAjax(typeof(AjaxGeneral));
        if (!IsPostBack)
        {
            dalReport =  new CAPAdminDAL();
            DataTableCollection dtcCourses;
            dtcCourses = dalReport.GetCourses(false);
            ddlCourse.DataTextField="CourseName";
            ddlCourse.DataValueField="CourseId";
            // Only the first table of the returned collection is used; it must carry CourseName
            // and CourseId columns.
            ddlCourse.DataSource = dtcCourses[0];
            ddlCourse.DataBind();

            ddlCCourse.DataTextField="CourseName";
            ddlCCourse.DataValueField="CourseId";
            ddlCCourse.DataSource = dtcCourses[0];
            ddlCCourse.DataBind();
            
            // dtbl refers to the same table bound to ddlCourse and ddlCCourse above. The "-All-"
            // row is inserted only after those two lists were bound, so only ddlCatCourse gets the
            // extra first item, with value 0.
            DataTable dtbl=dtcCourses[0];
            DataRow dr=dtbl.NewRow();
            dr["CourseName"] = "-All-";
            dr["CourseId"] = 0;
            dtbl.Rows.InsertAt(dr,0);
            ddlCatCourse.DataTextField="CourseName";
            ddlCatCourse.DataValueField="CourseId";
            ddlCatCourse.DataSource = dtbl;
            ddlCatCourse.DataBind();
            
            // The course and year lists of the category report share one handler, so changing
            // either one refreshes that report.
            ddlCatCourse.Attributes.Add("onchange", "_onCatCourseChange()");

            DataTable dtblCaste=dalReport.GetCastes();

            // Prepends an "-All-" row with CasteId 0, so value 0 means no category filter in both
            // category lists bound from this table.
            DataRow drr= dtblCaste.NewRow();
            drr["CasteId"] = 0;
            drr["CasteName"] = "-All-";
            dtblCaste.Rows.InsertAt(drr, 0);
            
            ddlCategory.DataTextField = "CasteName";
            ddlCategory.DataValueField = "CasteId";
            ddlCategory.DataSource = dtblCaste;
            ddlCategory.DataBind();
            
            ddlCCategory.DataTextField = "CasteName";
            ddlCCategory.DataValueField = "CasteId";
            ddlCCategory.DataSource = dtblCaste;
            ddlCCategory.DataBind();

            // The boolean passed to _fillCastes tells report from comparison and lines up with the
            // IsForReport argument of FillCastes, which picks the ddlCasteR or ddlCasteC id.
            ddlCategory.Attributes.Add("onchange", "_fillCastes(true)");
            ddlCCategory.Attributes.Add("onchange", "_fillCastes(false)");

            ddlCatyear.Attributes.Add("onchange", "_onCatCourseChange()");

            DataTable dtblSeatTypes = dalReport.ShowSeatTypes();

            // Reuses drr for a new row of the seat-type table; "-All-" with value 0 becomes the
            // first entry of both seat-type lists.
            drr = dtblSeatTypes.NewRow();
            drr["SeatType"] = "-All-";
            drr["SeatTypeValue"] = 0;
            dtblSeatTypes.Rows.InsertAt(drr, 0);
            
            ddlCSeatType.DataTextField = "SeatType";
            ddlCSeatType.DataValueField = "SeatTypeValue";
            ddlCSeatType.DataSource = dtblSeatTypes;
            ddlCSeatType.DataBind();

            ddlSeatType.DataTextField = "SeatType";
            ddlSeatType.DataValueField = "SeatTypeValue";
            ddlSeatType.DataSource = dtblSeatTypes;
            ddlSeatType.DataBind();

            ddlYear.SelectedIndex = 0;
            ddlCatyear.SelectedIndex = 0;
            
            // The master page must contain a control with id MasterBody that is an
            // HtmlGenericControl, otherwise the cast or the attribute call fails on the first
            // load.
            HtmlGenericControl ctrl=(HtmlGenericControl)Master.FindControl("MasterBody");
            ctrl.Attributes.Add("onload", "_onBodyLoad()");

       }
        // These two handlers are attached on every request, postbacks included, unlike the ones
        // inside the first-load block.
        ddlCourse.Attributes.Add("onchange", "fillBranches()");
        ddlCCourse.Attributes.Add("onchange", "fillBrs()");
    }
    #endregion
    #region WebAjaxMethods
    /// <summary>
    /// Returns branch options for a course as raw select markup, which the client inserts as it is.
    /// A first option "-ALL-" with value 0 always comes before the branches, so a course with two
    /// branches gives three options.
    /// </summary>
    [AjaxMethod()]
    public string fillBranchesByCourse(int crseId, int CmpOrNor)
    {
        StringBuilder sb = new StringBuilder();
        dalReport =  new CAPAdminDAL();
        DataSet dts = new DataSet();
        
        dts = dalReport.GetBranches(crseId);
        string idrName = "ddlCBranch";
        // CmpOrNor 0 gives the id ddlBranch used by the report form; any other value gives
        // ddlCBranch for the comparison form.
        if (CmpOrNor == 0)
        {
            idrName = "ddlBranch";
        }
        sb.Append("<select id='" + idrName + "' style='width:90%'><option value='0'>-ALL-</option>");
        for(int i=0;i<dts.Tables[0].Rows.Count;i++)
        {
            sb.Append("<option value='"+dts.Tables[0].Rows[i]["BranchId"].ToString()+"'>"+dts.Tables[0].Rows[i]["BranchName"].ToString()+"</option>");
        }
        sb.Append("</select>");
        return sb.ToString();
    }
    /// <summary>
    /// Queries admissions with the given filters and returns one HTML table, or a "No results found
    /// !" message when nothing matches. Gender and admissiontype must each be a string of exactly
    /// one character, since Convert.ToChar and char.Parse throw on anything longer or shorter.
    /// </summary>
    [AjaxMethod()]
    public string GenReport(int crseId,int branchId,string admDate,int seatTyp,string categry,int yrCode,string BranchNames,string BranchIds,string CourseName,string Gender,int CasteId,bool AllowPrint,string admissiontype)
    {
        StringBuilder sb=new StringBuilder();
        dalReport = new CAPAdminDAL();
        DataTable dtb = new DataTable();
        // An empty admDate is passed to the data layer unchanged; any other value goes through
        // General.DateConversion first.
        if (admDate != "")
        {
            admDate = General.DateConversion(admDate);
        }
        dtb=dalReport.AdmissionsReport(crseId,branchId,admDate,seatTyp,categry,yrCode,Convert.ToChar(Gender),CasteId,char.Parse(admissiontype));
        int rwCnt=dtb.Rows.Count;
        if (rwCnt > 0)
        {
            sb.Append("<div id='tblReport' style='background-color:white;'>");
            sb.Append(General.ReportHead("ADMISSIONS REPORT ( " + HttpUtility.HtmlEncode(CourseName) + " )"));
            sb.Append("<table cellpadding='2' cellspacing='0' width='100%' >");
            sb.Append("<tr align='left' class='reportHeading2WithBackground'>");
            sb.Append("<td class='cellBorder'>Sl.No</td><td class='cellBorder'>Date</td>");
            sb.Append("<td class='cellBorder'>Admn.No</td>");
            sb.Append("<td class='cellBorder'>RollNo</td>");
            sb.Append("<td class='cellBorder'>Student Name</td>");
            sb.Append("<td class='cellBorder'>Father Name</td>");
            sb.Append("<td class='cellBorder'>EAMCET Rank</td>");
            sb.Append("<td class='cellBorder'>Category</td>");
            sb.Append("<td class='cellBorder'>Gender</td>");
            sb.Append("</td></tr>");
            // slno runs across all branch groups, so numbering does not restart at each branch
            // heading.
            int slno=1;string gndr="";string admnNo="";DataRow[] drs;
            // When BranchIds is given, rows are grouped under branch headings in the order of the
            // pipe-separated ids. BranchNames must list the names at the same positions.
            if (BranchIds != "")
            {
                string[] brs=BranchNames.Split('|');
                string[] brsId=BranchIds.Split('|');
                // The loop stops one short of the split length, so the strings are expected to end
                // with a separator. For example "3|7|" splits into "3", "7" and "", and only
                // branches 3 and 7 are shown.
                for(int k=0;k<brsId.Length-1;k++)
                {
                    // The id is put straight into a DataTable filter expression, so each segment
                    // must be a numeric branch id.
                    drs = dtb.Select("BranchId=" + brsId[k]);
                    // A branch with no matching rows produces neither a heading nor any rows.
                    if (drs.Length > 0)
                    {
                         sb.Append("<tr align='left' class='reportHeading2WithBackground'><td colspan='2' align='left'>Branch : </td><td colspan='7' align='left'>" + HttpUtility.HtmlEncode(brs[k]) + "</td></tr>");
                        foreach (DataRow dr in drs)
                        {
                            // Only "M" maps to Male; any other value, empty included, is shown as
                            // Female.
                            gndr = dr["Gender"].ToString() == "M" ? "Male" : "Female";
                            admnNo = dr["AdmissionNo"].ToString();
                            // When AdmissionNo is blank, the row shows StudentId in that column.
                            if (admnNo == "")
                            {
                                admnNo = dr["StudentId"].ToString();
                            }
                            sb.Append("<tr align='left'  class='reportData2'><td class='cellBorder'>" + slno + "</td>");
                            sb.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["DOA"].ToString()) + "</td>");
                            sb.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(admnNo) + "</td>");
                            sb.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["ROllNo"].ToString()) + "</td>");
                            sb.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["StudentName"].ToString()) + "</td>");
                            sb.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["FatherName"].ToString()) + "</td>");
                            sb.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["EAMCETRank"].ToString()) + "</td>");
                            sb.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["Caste"].ToString()) + "</td>");
                            sb.Append("<td class='cellBorder'>" + gndr + "</td></tr>");
                            slno++;
                        }
                    }
                }
            }
            else
            {
                // Without branch ids, all rows are listed in the order the data layer returned
                // them, with no branch headings and no cellBorder class on the cells.
                foreach (DataRow dr in dtb.Rows)
                {
                    gndr = dr["Gender"].ToString() == "M" ? "Male" : "Female";
                    admnNo = dr["AdmissionNo"].ToString();
                    if (admnNo == "")
                    {
                        admnNo = dr["StudentId"].ToString();
                    }
                    sb.Append("<tr align='left'  class='reportData2'><td>" + slno + "</td>");
                    sb.Append("<td>" + HttpUtility.HtmlEncode(dr["DOA"].ToString()) + "</td>");
                    sb.Append("<td>" + HttpUtility.HtmlEncode(admnNo) + "</td>");
                    sb.Append("<td>" + HttpUtility.HtmlEncode(dr["ROllNo"].ToString()) + "</td>");
                    sb.Append("<td>" + HttpUtility.HtmlEncode(dr["StudentName"].ToString()) + "</td>");
                    sb.Append("<td>" + HttpUtility.HtmlEncode(dr["FatherName"].ToString()) + "</td>");
                    sb.Append("<td>" + HttpUtility.HtmlEncode(dr["EAMCETRank"].ToString()) + "</td>");
                    sb.Append("<td>" + HttpUtility.HtmlEncode(dr["Caste"].ToString()) + "</td>");
                    sb.Append("<td>" + gndr + "</td></tr>");
                    slno++;
                }
            }
            sb.Append("</table></div>");
            // Print and cancel buttons follow the table only when results exist; AllowPrint is
            // passed through to General.AppendUtilityButtons.
            sb.Append(General.AppendUtilityButtons(AllowPrint, "_onCancelClick()"));
        }
        else
        {
            sb.Append("<br/><br/><span class='style24'>No results found !</span>");
        }
        return sb.ToString();
    }
    
    /// <summary>
    /// Returns a column chart followed by a grid of the comparative figures, or an empty string
    /// when the data layer returns null or no rows. seatTypeName and category are used only to
    /// build column labels, and "-All-" in either one is read as no filter.
    /// </summary>
    [AjaxMethod()]
    public string getCmpReport(string category, int seatType, int brchId, int crseId,string seatTypeName,int CasteId)
    {
        StringBuilder sb = new StringBuilder();
        dalReport = new CAPAdminDAL();
        DataTable dtb = new DataTable();
        dtb = dalReport.ComparitiveAnalysis(category, seatType, brchId, crseId,CasteId);
        if (dtb != null && dtb.Rows.Count > 0)
        {
            GridView ge = new GridView();
            ge.ID = "GridAdm";
            ge.Width=600;
            StringWriter stgg = new StringWriter();
            HtmlTextWriter wwt = new HtmlTextWriter(stgg);
            // Renames the SeatTypeData and CategoryData columns to readable labels before anything
            // is bound. The grid headers and the chart's X values both come from these column
            // names.
            foreach (DataColumn dc in dtb.Columns)
            {
                string typ = "";
                if (dc.ColumnName == "SeatTypeData")
                {
                    if (seatTypeName == "-All-")
                    {
                        typ = "All Seat Types";
                    }
                    else
                    {
                        typ = seatTypeName;
                    }
                }
                else if (dc.ColumnName == "CategoryData")
                {
                    if (seatTypeName == "-All-")
                    {
                        // With both filters at "-All-" the label becomes "All " + " Categories",
                        // so it holds two spaces. For seat type "X" and category "-All-" it
                        // becomes "X  All Categories".
                        typ = "All " + ((category == "-All-") ? " Categories" : category);
                    }
                    else
                    {
                        typ = seatTypeName + " " + ((category == "-All-") ? " All Categories" : category);

                    }
                }
                if (typ != "")
                {
                    dc.ColumnName = typ;
                }
            }
            // The GridView is never added to the page; it is bound and rendered by hand, with
            // columns generated from the renamed table.
            ge.DataSource = dtb;
            ge.DataBind();
            // Header cells take their text from column names that include user-supplied labels, so
            // they are HTML-encoded after binding.
            foreach (TableCell headerCell in ge.HeaderRow.Cells)
            {
                headerCell.Text = HttpUtility.HtmlEncode(headerCell.Text);
            }
            ge.HeaderRow.CssClass = "gvHeaderStyle";
            ge.HeaderRow.HorizontalAlign = HorizontalAlign.Left;
            // The grid's markup is captured in stgg through wwt and is placed into the result at
            // the end.
            ge.RenderControl(wwt);
            ge.Style.Add("display", "none");
            #region Chart
            // Pivots the data for the chart: each source row, one per DataYear, becomes a column,
            // and each source column after the first becomes a row whose TypesOfData is that
            // column's name.
            DataTable chartData = new DataTable();
            chartData.Columns.Add("TypesOfData", typeof(System.String));
            foreach (DataRow dr in dtb.Rows)
            {
                // Each DataYear value becomes a column name, so two rows with the same year make
                // Columns.Add throw.
                chartData.Columns.Add(dr["DataYear"].ToString(), typeof(System.String));
            }
            bool isFirstColumn = true;
            // The first source column is skipped whatever its name, so the data layer must return
            // DataYear as its first column for the pivot to hold only figures.
            foreach (DataColumn dc in dtb.Columns)
            {
                if (isFirstColumn != true)
                {
                    DataRow dr = chartData.NewRow();
                    dr["TypesOfData"] = dc.ColumnName;
                    foreach (DataRow dr1 in dtb.Rows)
                    {
                        dr[dr1["DataYear"].ToString()] = dr1[dc.ColumnName].ToString();
                    }
                    chartData.Rows.Add(dr);
                }
                else
                {
                    isFirstColumn = false;
                }
            }
            ChartControl chartAdmissions = new ChartControl();
            chartAdmissions.ID = "chrtCntrl";
            // The chart widens with the number of years, for example 2 rows give 350 pixels.
            chartAdmissions.Width = 175 * dtb.Rows.Count;
            chartAdmissions.Height = 400;
            chartAdmissions.AlternateText = "Student Data";
            chartAdmissions.XTitle.Text = "Seat Types";
            chartAdmissions.YTitle.Text = "No. of Seats";
            chartAdmissions.YTitle.StringFormat = new StringFormat(StringFormatFlags.DirectionVertical);
            chartAdmissions.YValuesInterval = 50;
            chartAdmissions.ShowTitlesOnBackground = true;
            chartAdmissions.YTitle.StringFormat.Alignment = StringAlignment.Center;
            chartAdmissions.XTitle.StringFormat.Alignment = StringAlignment.Center;
            chartAdmissions.ChartTitle.Text = "Students Admission Chart";
            string[] clrs = { "Navy", "Olive", "Brown", "Gray", "Green", "Blue", "Purple", "Beige", "Violet" };
            // One ColumnChart series per year column, starting at index 1 to skip TypesOfData.
            // Colors come from clrs[i % 9], so the first series is Olive and the ninth wraps to
            // Navy.
            for (int i = 1; i < chartData.Columns.Count; i++)
            {
                ColumnChart cc = new ColumnChart();
                cc.MaxColumnWidth = 10;
                cc.ShowLineMarkers = true;
                cc.Fill.Color = Color.FromName(clrs[i % clrs.Length]);
                cc.Shadow.Visible = true;
                cc.Legend = chartData.Columns[i].ColumnName;
                cc.DataXValueField = "TypesOfData";
                cc.DataYValueField = chartData.Columns[i].ColumnName;
                cc.DataSource = chartData.DefaultView;
                cc.DataBind();
                cc.DataLabels.Visible = true;
                cc.DataLabels.Separator = ",";
                cc.DataLabels.ShowValue = true;
                cc.DataLabels.ShowXTitle = false;
                cc.DataLabels.ShowLegend = true;
                chartAdmissions.Charts.Add(cc);
            }
            StringWriter sww = new StringWriter();
            HtmlTextWriter wt = new HtmlTextWriter(sww);
            chartAdmissions.Padding = 15;
            chartAdmissions.RedrawChart();
            chartAdmissions.RenderControl(wt);
            #endregion
            // The chart markup comes first, then a line break, then the grid markup from wwt.
            sb.Append(wt.InnerWriter.ToString()+"<br />" + wwt.InnerWriter.ToString());
        }
        return sb.ToString();
    }
    /// <summary>
    /// Returns the child castes of ParentId as select markup headed by a "-Caste-" option with
    /// value 0.
    /// </summary>
    [AjaxMethod()]
    public string FillCastes(int ParentId,bool IsForReport)
    {
        StringBuilder sb = new StringBuilder();
        dalReport = new CAPAdminDAL();
        DataTable dtb = dalReport.GetCastes(ParentId);
        // The id ends in R when IsForReport is true and in C otherwise, so the report and
        // comparison forms each get their own list.
        sb.Append("<select id='ddlCaste"+(IsForReport ? "R" : "C")+"' style='width:75%'><option value='0'>-Caste-</option>");
        foreach(DataRow dr in dtb.Rows)
        {
            sb.Append("<option value='"+dr["CasteId"].ToString()+"'>"+dr["CasteName"].ToString()+"</option>");
        }
        sb.Append("</select>");
        return sb.ToString();
    }
    /// <summary>
    /// Builds a per-category count of male and female students for a year and course, or returns an
    /// empty string if the data layer gives null or fewer than four tables.
    /// </summary>
    [AjaxMethod()]
    public string GetCategoriesReport(int AdmissionYear, int courseId)
    {
        StringBuilder sb = new StringBuilder();
        dalReport = new CAPAdminDAL();
        DataSet dts = dalReport.GetCategoryStudents(AdmissionYear, courseId);
        if (dts != null)
        {
            // The tables are read by position: 0 reserved categories, 1 branches, 2 student
            // counts, 3 courses.
            if (dts.Tables.Count >= 4)
            {
                DataTable reservation = dts.Tables[0];
                DataTable branches = dts.Tables[1];
                DataTable students = dts.Tables[2];
                DataTable courses = dts.Tables[3];
                sb.Append("<center><div id='tblReport' style='background-color:White'>");
                sb.Append(General.ReportHead("CATEGORY STUDENTS"));
                sb.Append("<table width='100%' cellspacing='0' cellpadding='2' >");
                int totalMale = 0;
                int totalFemale = 0;
                // With no student rows, the detail section is skipped but the total rows below are
                // still written with zeros.
                if (students.Rows.Count > 0)
                {
                    sb.Append("<tr class='reportHeading2WithBackground'>");
                    sb.Append("<td style='width:5%' class='cellBorder'>Sl.No</td>");
                    sb.Append("<td style='width:75%'class='cellBorder' align='left'>Branch</td>");
                    sb.Append("<td align='right' class='cellBorder'>Male</td>");
                    sb.Append("<td align='right' class='cellBorder'>Female</td></tr>");
                    int slno = 1;
                    foreach (DataRow reservedCaste in reservation.Rows)
                    {
                        int reservedMale = 0, reservedFemale = 0;
                        sb.Append("<tr class='reportHeading2WithBackground'><td colspan='4'>" + reservedCaste["CasteName"].ToString() + "</td></tr>");
                        // Inside each category, every course is listed, either with one row per
                        // branch or, when it has none, as a single course row.
                        foreach (DataRow course in courses.Rows)
                        {
                            // Branches are matched to the course through a filter on CourseId, so
                            // the branches table must carry that column.
                            DataRow[] courseBranchs = branches.Select("CourseId=" + course["CourseId"].ToString());
                            bool hasBranches = (courseBranchs.Length > 0);
                            int male = 0, female = 0;
                            if (hasBranches)
                            {
                                sb.Append("<tr class='reportHeading2WithBackground'><td colspan='4' align='left'>" + course["CourseName"].ToString() + "</td></tr>");
                                StringBuilder branchesReport = new StringBuilder();
                                foreach (DataRow courseBranch in courseBranchs)
                                {
                                    male = 0; female = 0;
                                    // Only the first matching count row is used, and a branch with
                                    // none shows 0 and 0. Convert.ToInt16 accepts counts up to
                                    // 32767 and throws above that.
                                    DataRow[] branchStudents = students.Select("Caste='" + reservedCaste["CasteName"].ToString() + "' And BranchId=" + courseBranch["BranchId"].ToString());
                                    if (branchStudents.Length > 0)
                                    {
                                        male = Convert.ToInt16(branchStudents[0]["MaleStudents"]);
                                        female = Convert.ToInt16(branchStudents[0]["FemaleStudents"]);
                                    }
                                    branchesReport.Append("<tr><td class='cellBorder'>" + slno + "</td>");
                                    branchesReport.Append("<td align='left' class='cellBorder'>" + courseBranch["BranchName"].ToString() + "</td>");
                                    branchesReport.Append("<td align='right' class='cellBorder'>" + male + "</td>");
                                    branchesReport.Append("<td align='right' class='cellBorder'>" + female + "</td>");
                                    branchesReport.Append("</tr>");
                                    reservedMale += male;
                                    reservedFemale += female;
                                    totalMale += male;
                                    totalFemale += female;
                                    slno++;
                                }
                                sb.Append(branchesReport.ToString());
                            }
                            else
                            {
                                // A course with no branches is counted by CourseId and caste name,
                                // and its name takes the branch column.
                                male = 0; female = 0;
                                DataRow[] branchStudents = students.Select("CourseId=" + course["CourseId"].ToString() + " And Caste='" + reservedCaste["CasteName"].ToString() + "'");
                                if (branchStudents.Length > 0)
                                {
                                    male = Convert.ToInt16(branchStudents[0]["MaleStudents"]);
                                    female = Convert.ToInt16(branchStudents[0]["FemaleStudents"]);
                                }
                                sb.Append("<tr><td class='cellBorder'>" + slno + "</td>");
                                sb.Append("<td align='left' class='cellBorder'>" + course["CourseName"].ToString() + "</td>");
                                sb.Append("<td align='right' class='cellBorder'>" + male + "</td>");
                                sb.Append("<td align='right' class='cellBorder'>" + female + "</td>");
                                sb.Append("</tr>");
                                reservedMale += male;
                                reservedFemale += female;
                                totalMale += male;
                                totalFemale += female;
                                slno++;
                            }
                        }
                        // Subtotal row for the category. For a category whose branches hold 3/1
                        // and 2/0 male/female students, it shows 5 and 1.
                        sb.Append("<tr class='reportHeading1' align='right'><td colspan='2'>" + reservedCaste["CasteName"].ToString() + " Total</td>");
                        sb.Append("<td align='right'>" + reservedMale + "</td><td align='right'>" + reservedFemale + "</td></tr>");
                    }
                }
                // Grand totals add up every category's rows. The next row shows their sum across
                // both columns, for example 5 and 1 give 6.
                sb.Append("<tr class='reportHeading1' align='right'><td colspan='2'>Total</td><td align='right'>" + totalMale + "</td><td align='right'>" + totalFemale + "</td></tr>");
                sb.Append("<tr class='reportHeading1' align='right'><td colspan='2'></td><td align='center' colspan='2'>" + (totalMale + totalFemale) + "</td></tr>");
                sb.Append("</table>");
                sb.Append("</div><br/>");
                // Utility buttons are always printable here and get an empty cancel handler.
                sb.Append(General.AppendUtilityButtons(true,""));
                sb.Append("</center>");
            }
        }
        return sb.ToString();
    }
    #endregion
}
