/*
 * Builds HTML report fragments of the college's student counts and returns them as strings to
 * client script through [AjaxMethod] calls, which Page_Load registers. Three report methods each
 * fetch a DataSet from CAPAdminDAL and walk courses, then years, then branches. A course with no
 * branches is shown as one row per year. Each method looks up counts in a strength table with
 * DataTable.Select and writes branch rows, per course-year subtotal rows and a final grand total
 * row. Many count cells call the client function showStudentsList, and ShowStudentsList renders
 * the student list for that drill-down. The only shared state is the objAdmin field, which every
 * method assigns afresh before use.
 */
using System;
using System.Linq;
using System.Web;
using Ajax;
using NsCAPDAL;
using System.Data;
using System.Text;
using System.Web.Security;

/// <summary>
/// College strength reports for the admissions section
/// </summary>
public partial class Admissions_collegestrength : System.Web.UI.Page
{
    /// <summary>
    /// Data-access object for the report queries. Each Ajax method creates a new CAPAdminDAL here
    /// before its call, so no method depends on an instance left by an earlier request.
    /// </summary>
    CAPAdminDAL objAdmin;
    /// <summary>
    /// Registers this page type for Ajax on every request, postbacks included. On the first load it
    /// also hooks the master page body's onload.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registration makes the [AjaxMethod] members below callable from client script. It runs
        // before the IsPostBack check so it happens on postbacks too.
        Utility.RegisterTypeForAjax(typeof(Admissions_collegestrength));
        if (!IsPostBack)
        {
            // The master page is expected to expose a control with ID MasterBody. If FindControl
            // returns null, the cast yields null and the onload hook is skipped without error.
            System.Web.UI.HtmlControls.HtmlGenericControl MasterBody = (System.Web.UI.HtmlControls.HtmlGenericControl)Master.FindControl("MasterBody");
            if (MasterBody != null)
            {
                // Sets the body's onload attribute so the browser runs _onRBClick('A') once the
                // page has loaded. This is only done on the first, non-postback request.
                MasterBody.Attributes.Add("onload", "_onRBClick('A')");
            }
        }
    }

    /// <summary>
    /// Returns the HTML of the general strength report: college, transportation, hostel and
    /// own-transportation counts, split into boys, girls and total. There are branch rows per
    /// course-year, a Total row after each course-year that has branches, and a Grand Total row.
    /// Instead of the table, it returns a message span when there are no strength rows or when the
    /// DataSet is missing or short.
    /// </summary>
    [AjaxMethod]
    public string ShowAllStrength()
    {
        StringBuilder sb = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        // With false, GetCollegeStrength yields tables in this order: courses, branches, years,
        // strength, academic year. The indexes below depend on that order.
        DataSet ds = objAdmin.GetCollegeStrength(false);
        // The report is built only when the call returned a DataSet holding at least four tables.
        // Otherwise the database error span at the end is returned.
        if (ds != null && ds.Tables.Count >= 4)
        {
            DataTable dtCourses = ds.Tables[0];
            DataTable dtBranches = ds.Tables[1];
            DataTable dtYears = ds.Tables[2];
            DataTable dtStrength = ds.Tables[3];
            DataTable dtAY = ds.Tables[4];

            // An empty strength table ends the work with the "No data found" span, even when
            // courses, branches and years are present.
            if (dtStrength.Rows.Count > 0)
            {
                string academic_year = "";
                // If the academic-year table has no rows, the heading shows no year. Only the
                // first row's AcadamicYear value is read.
                if (dtAY.Rows.Count > 0)
                {
                    academic_year = dtAY.Rows[0]["AcadamicYear"].ToString();
                }

                // The wrapper div scrolls horizontally because the report is 14 columns wide.
                sb.Append("<div id='tblReport' style='background-color:White;overflow-x:scroll'>");
                sb.Append(General.ReportHead("COLLEGE STRENGTH FOR THE ACADEMIC YEAR " + academic_year));
                // The header takes two rows. The first has PARTICULARS, four groups spanning three
                // columns each, and REMARKS. The second labels BOYS, GIRLS and TOTAL under each
                // group. That makes 1 + 4×3 + 1 = 14 columns, which matches the colspan of the
                // course-year heading rows.
                sb.Append("<table width='95%'  cellspacing='0' cellpadding='2'>");
                sb.Append("<tr class='reportHeading2WithBackground'>");
                sb.Append("<td class='headcellBorder'>PARTICULARS</td>");
                sb.Append("<td colspan='3' class='headcellBorder' align='center'>COLLEGE STRENGTH</td>");
                sb.Append("<td colspan='3' class='headcellBorder' align='center'>TRANSPORTATION</td>");
                sb.Append("<td colspan='3' class='headcellBorder' align='center'>HOSTEL</td>");
                sb.Append("<td colspan='3' class='headcellBorder' align='center'>OWN TRANSPORTATION</td>");
                sb.Append("<td class='headcellBorder'>REMARKS</td>");
                sb.Append("</tr>");
                sb.Append("<tr class='reportHeading2WithBackground'>");
                sb.Append("<td style='width:10%' class='headcellBorder'>&nbsp;</td>");
                sb.Append("<td style='width:7%' class='headcellBorder' align='center'>BOYS</td><td style='width:7%' class='headcellBorder' align='center'>GIRLS</td><td style='width:7%' class='headcellBorder' align='center'>TOTAL</td>");
                sb.Append("<td style='width:7%' class='headcellBorder' align='center'>BOYS</td><td style='width:7%' class='headcellBorder' align='center'>GIRLS</td><td style='width:7%' class='headcellBorder' align='center'>TOTAL</td>");
                sb.Append("<td style='width:7%' class='headcellBorder' align='center'>BOYS</td><td style='width:7%' class='headcellBorder' align='center'>GIRLS</td><td style='width:7%' class='headcellBorder' align='center'>TOTAL</td>");
                sb.Append("<td style='width:7%' class='headcellBorder' align='center'>BOYS</td><td style='width:7%' class='headcellBorder' align='center'>GIRLS</td><td style='width:7%' class='headcellBorder' align='center'>TOTAL</td>");
                sb.Append("<td class='headcellBorder'>&nbsp;</td>");
                sb.Append("</tr>");

                // Per-row values read from a strength row, kept in Int16. Each sum below is cast
                // back to Int16 because adding two shorts in C# yields an int.
                Int16 cb = 0, cg = 0, ct = 0, tb = 0, tg = 0, tt = 0, hb = 0, hg = 0, ht = 0, ob = 0, og = 0, ot = 0; //data variables
                // Per course-year subtotals. They are reset at the start of each year of a course
                // that has branches and printed in that year's Total row.
                Int16 ctb = 0, ctg = 0, ctt = 0, ttb = 0, ttg = 0, ttt = 0, thb = 0, thg = 0, tht = 0, tob = 0, tog = 0, tot = 0; //course total variables
                // Grand totals, added to directly from every data row in both the branch and
                // no-branch paths, so they never pass through the course subtotals.
                Int16 gctb = 0, gctg = 0, gctt = 0, gtb = 0, gtg = 0, gtt = 0, ghb = 0, ghg = 0, ght = 0, gob = 0, gog = 0, got = 0; //grand total variables

                foreach (DataRow courses in dtCourses.Rows)
                {
                    // CourseId is converted to a byte, so a value outside 0–255 makes
                    // Convert.ToByte throw OverflowException. The byte is then concatenated into
                    // the Select filters.
                    byte courseid = Convert.ToByte(courses["CourseId"]);
                    string courseName = courses["CourseName"].ToString();

                    // Both branches and years are filtered by course only. Every branch of the
                    // course is repeated under each of its years.
                    DataRow[] branches = dtBranches.Select("CourseId=" + courseid);
                    DataRow[] years = dtYears.Select("CourseId=" + courseid);

                    Int32 branchCount = branches.Length;
                    Int32 yearsCount = years.Length;

                    // Each year of the course produces either a heading row, branch rows and a
                    // Total row (course has branches), or a single data row (course has none).
                    foreach (DataRow dr in years)
                    {
                        //if course has branches, show year and course name in a heading row
                        if (branchCount > 0)
                        {
                            //course total
                            ctb = 0; ctg = 0; ctt = 0;
                            ttb = 0; ttg = 0; ttt = 0;
                            thb = 0; thg = 0; tht = 0;
                            tob = 0; tog = 0; tot = 0;

                            // Heading row such as "I Year, B.Tech" (year name, then course name)
                            // spanning all 14 columns.
                            sb.Append("<tr class='reportHeading2WithBackground'><td colspan='14' align='left'>" + dr["YearName"].ToString() + ", " + courses["CourseName"].ToString() + "</td></tr>");

                            // Each branch gets a row opened with its name. The count cells are
                            // added only when a strength row matches.
                            foreach (DataRow branch in branches)
                            {
                                sb.Append("<tr><td class='cellBorder'>" + branch["Branch"].ToString() + "</td>");

                                // Looks up the strength row for this course, branch and year. If
                                // several rows match, only the first, val[0], is used.
                                DataRow[] val = dtStrength.Select("CourseId=" + courseid + " And BranchId=" + branch["BranchId"].ToString() + " And YearId=" + dr["YearId"].ToString());

                                if (val.Length > 0)
                                {
                                    //DataRow values
                                    DataRow dataRow = val[0];

                                    // The columns come in groups of three: C for college strength,
                                    // T for transportation, H for hostel, O for own
                                    // transportation. Each group has B (boys), G (girls) and T
                                    // (total) suffixes.
                                    cb = Convert.ToInt16(dataRow["CB"]);
                                    cg = Convert.ToInt16(dataRow["CG"]);
                                    ct = Convert.ToInt16(dataRow["CT"]);

                                    // Example: if an earlier branch gave ctb 30 and this row has
                                    // CB 25, ctb becomes 55 and shows in the course-year Total
                                    // row.
                                    ctb = (Int16)(ctb + cb);
                                    ctg = (Int16)(ctg + cg);
                                    ctt = (Int16)(ctt + ct);

                                    tb = Convert.ToInt16(dataRow["TB"]);
                                    tg = Convert.ToInt16(dataRow["TG"]);
                                    tt = Convert.ToInt16(dataRow["TT"]);

                                    ttb = (Int16)(ttb + tb);
                                    ttg = (Int16)(ttg + tg);
                                    ttt = (Int16)(ttt + tt);

                                    hb = Convert.ToInt16(dataRow["HB"]);
                                    hg = Convert.ToInt16(dataRow["HG"]);
                                    ht = Convert.ToInt16(dataRow["HT"]);

                                    thb = (Int16)(thb + hb);
                                    thg = (Int16)(thg + hg);
                                    tht = (Int16)(tht + ht);

                                    ob = Convert.ToInt16(dataRow["OB"]);
                                    og = Convert.ToInt16(dataRow["OG"]);
                                    ot = Convert.ToInt16(dataRow["OT"]);

                                    tob = (Int16)(tob + ob);
                                    tog = (Int16)(tog + og);
                                    tot = (Int16)(tot + ot);

                                    // The boys and girls counts are links. The onclick passes
                                    // course id, branch id, year id, gender M or F, and a list
                                    // letter: A here, then T, H and O for the later groups, the
                                    // letters ShowStudentsList filters on. It also passes a
                                    // caption of course name and year name, and a group label.
                                    // Total cells are plain text.
                                    sb.Append("<td class='cellBorder' align='center'><span class='spanLink' onclick=\"showStudentsList(" + courses["courseid"].ToString() + "," + branch["branchid"].ToString() + "," + dr["yearid"].ToString() + ",'M','A','" + courseName + " " + dr["yearname"].ToString() + "','All')\"><u>" + cb + "</u></span></td>");
                                    sb.Append("<td class='cellBorder' align='center'><span class='spanLink' onclick=\"showStudentsList(" + courses["courseid"].ToString() + "," + branch["branchid"].ToString() + "," + dr["yearid"].ToString() + ",'F','A','" + courseName + " " + dr["yearname"].ToString() + "','All')\"><u>" + cg + "</u></span></td>");
                                    sb.Append("<td class='cellBorder' align='center'>" + ct + "</td>");
                                    sb.Append("<td class='cellBorder' align='center'><span class='spanLink' onclick=\"showStudentsList(" + courses["courseid"].ToString() + "," + branch["branchid"].ToString() + "," + dr["yearid"].ToString() + ",'M','T','" + courseName + " " + dr["yearname"].ToString() + "','Transport')\"><u>" + tb + "</u></span></td>");
                                    sb.Append("<td class='cellBorder' align='center'><span class='spanLink' onclick=\"showStudentsList(" + courses["courseid"].ToString() + "," + branch["branchid"].ToString() + "," + dr["yearid"].ToString() + ",'F','T','" + courseName + " " + dr["yearname"].ToString() + "','Transport')\"><u>" + tg + "</u></span></td>");
                                    sb.Append("<td class='cellBorder' align='center'>" + tt + "</td>");
                                    sb.Append("<td class='cellBorder' align='center'><span class='spanLink' onclick=\"showStudentsList(" + courses["courseid"].ToString() + "," + branch["branchid"].ToString() + "," + dr["yearid"].ToString() + ",'M','H','" + courseName + " " + dr["yearname"].ToString() + "','Hostel')\"><u>" + hb + "</u></span></td>");
                                    sb.Append("<td class='cellBorder' align='center'><span class='spanLink' onclick=\"showStudentsList(" + courses["courseid"].ToString() + "," + branch["branchid"].ToString() + "," + dr["yearid"].ToString() + ",'F','H','" + courseName + " " + dr["yearname"].ToString() + "','Hostel')\"><u>" + hg + "</u></span></td>");
                                    sb.Append("<td class='cellBorder' align='center'>" + ht + "</td>");
                                    sb.Append("<td class='cellBorder' align='center'><span class='spanLink' onclick=\"showStudentsList(" + courses["courseid"].ToString() + "," + branch["branchid"].ToString() + "," + dr["yearid"].ToString() + ",'M','O','" + courseName + " " + dr["yearname"].ToString() + "','Own Transport')\"><u>" + ob + "</u></span></td>");
                                    sb.Append("<td class='cellBorder' align='center'><span class='spanLink' onclick=\"showStudentsList(" + courses["courseid"].ToString() + "," + branch["branchid"].ToString() + "," + dr["yearid"].ToString() + ",'F','O','" + courseName + " " + dr["yearname"].ToString() + "','Own Transport')\"><u>" + og + "</u></span></td>");
                                    sb.Append("<td class='cellBorder' align='center'>" + ot + "</td>");

                                    //grand total
                                    gctb = (Int16)(gctb + cb);
                                    gctg = (Int16)(gctg + cg);
                                    gctt = (Int16)(gctt + ct);

                                    gtb = (Int16)(gtb + tb);
                                    gtg = (Int16)(gtg + tg);
                                    gtt = (Int16)(gtt + tt);

                                    ghb = (Int16)(ghb + hb);
                                    ghg = (Int16)(ghg + hg);
                                    ght = (Int16)(ght + ht);

                                    gob = (Int16)(gob + ob);
                                    gog = (Int16)(gog + og);
                                    got = (Int16)(got + ot);
                                }
                                // The empty REMARKS cell closes the branch row. When no strength
                                // row matched, it follows directly after the branch name cell.
                                sb.Append("<td class='cellBorder'>&nbsp;</td></tr>");
                            }

                            //course wise total
                            sb.Append("<tr class='reportHeading2WithBackground'>");
                            // Prints the subtotals for this course-year across all its branches,
                            // in the same 14-column order as the header.
                            sb.Append("<td class='cellBorder'>Total</td>");
                            sb.Append("<td class='cellBorder' align='center'>" + ctb + "</td><td class='cellBorder' align='center'>" + ctg + "</td><td class='cellBorder' align='center'>" + ctt + "</td>");
                            sb.Append("<td class='cellBorder' align='center'>" + ttb + "</td><td class='cellBorder' align='center'>" + ttg + "</td><td class='cellBorder' align='center'>" + ttt + "</td>");
                            sb.Append("<td class='cellBorder' align='center'>" + thb + "</td><td class='cellBorder' align='center'>" + thg + "</td><td class='cellBorder' align='center'>" + tht + "</td>");
                            sb.Append("<td class='cellBorder' align='center'>" + tob + "</td><td class='cellBorder' align='center'>" + tog + "</td><td class='cellBorder' align='center'> " + tot + "</td>");
                            sb.Append("<td class='cellBorder'>&nbsp;</td></tr>");
                        }
                        else
                        {
                            // A course without branches gets one row per year, labelled with year
                            // name and course name, with no heading row and no Total row.
                            sb.Append("<tr>");
                            sb.Append("<td class='cellBorder'>" + dr["YearName"].ToString() + ", " + courses["CourseName"].ToString() + "</td>");

                            // Without branches, the lookup is by course and year only. Again, only
                            // the first matching row is used.
                            DataRow[] val = dtStrength.Select("CourseId=" + courseid + " And YearId=" + dr["YearId"].ToString());

                            if (val.Length > 0)
                            {
                                //DataRow values
                                DataRow dataRow = val[0];

                                cb = Convert.ToInt16(dataRow["CB"]);
                                cg = Convert.ToInt16(dataRow["CG"]);
                                ct = Convert.ToInt16(dataRow["CT"]);
                                tb = Convert.ToInt16(dataRow["TB"]);
                                tg = Convert.ToInt16(dataRow["TG"]);
                                tt = Convert.ToInt16(dataRow["TT"]);
                                hb = Convert.ToInt16(dataRow["HB"]);
                                hg = Convert.ToInt16(dataRow["HG"]);
                                ht = Convert.ToInt16(dataRow["HT"]);
                                ob = Convert.ToInt16(dataRow["OB"]);
                                og = Convert.ToInt16(dataRow["OG"]);
                                ot = Convert.ToInt16(dataRow["OT"]);

                                // Branch id 0 is passed in the drill-down for branchless courses.
                                // It goes through to GetStudentsList unchanged.
                                sb.Append("<td class='cellBorder'><span class='spanLink' onclick=\"showStudentsList(" + courses["courseid"].ToString() + ",0," + dr["yearid"].ToString() + ",'M','A','" + courseName + " " + dr["yearname"].ToString() + "','All')\"><u>" + cb + "</u></span></td>");
                                sb.Append("<td class='cellBorder'><span class='spanLink' onclick=\"showStudentsList(" + courses["courseid"].ToString() + ",0," + dr["yearid"].ToString() + ",'F','A','" + courseName + " " + dr["yearname"].ToString() + "','All')\"><u>" + cg + "</u></span></td>");
                                sb.Append("<td class='cellBorder'>" + ct + "</td>");
                                sb.Append("<td class='cellBorder'><span class='spanLink' onclick=\"showStudentsList(" + courses["courseid"].ToString() + ",0," + dr["yearid"].ToString() + ",'M','T','" + courseName + " " + dr["yearname"].ToString() + "','Transport')\"><u>" + tb + "</u></span></td>");
                                sb.Append("<td class='cellBorder'><span class='spanLink' onclick=\"showStudentsList(" + courses["courseid"].ToString() + ",0," + dr["yearid"].ToString() + ",'F','T','" + courseName + " " + dr["yearname"].ToString() + "','Transport')\"><u>" + tg + "</u></span></td>");
                                sb.Append("<td class='cellBorder'>" + tt + "</td>");
                                sb.Append("<td class='cellBorder'><span class='spanLink' onclick=\"showStudentsList(" + courses["courseid"].ToString() + ",0," + dr["yearid"].ToString() + ",'M','H','" + courseName + " " + dr["yearname"].ToString() + "','Hostel')\"><u>" + hb + "</u></span></td>");
                                sb.Append("<td class='cellBorder'><span class='spanLink' onclick=\"showStudentsList(" + courses["courseid"].ToString() + ",0," + dr["yearid"].ToString() + ",'F','H','" + courseName + " " + dr["yearname"].ToString() + "','Hostel')\"><u>" + hg + "</u></span></td>");
                                sb.Append("<td class='cellBorder'>" + ht + "</td>");
                                sb.Append("<td class='cellBorder'><span class='spanLink' onclick=\"showStudentsList(" + courses["courseid"].ToString() + ",0," + dr["yearid"].ToString() + ",'M','O','" + courseName + " " + dr["yearname"].ToString() + "','Own Transport')\"><u>" + ob + "</u></span></td>");
                                sb.Append("<td class='cellBorder'><span class='spanLink' onclick=\"showStudentsList(" + courses["courseid"].ToString() + ",0," + dr["yearid"].ToString() + ",'F','O','" + courseName + " " + dr["yearname"].ToString() + "','Own Transport')\"><u>" + og + "</u></span></td>");
                                sb.Append("<td class='cellBorder'>" + ot + "</td>");

                                //grand total
                                gctb = (Int16)(gctb + cb);
                                gctg = (Int16)(gctg + cg);
                                gctt = (Int16)(gctt + ct);

                                gtb = (Int16)(gtb + tb);
                                gtg = (Int16)(gtg + tg);
                                gtt = (Int16)(gtt + tt);

                                ghb = (Int16)(ghb + hb);
                                ghg = (Int16)(ghg + hg);
                                ght = (Int16)(ght + ht);

                                gob = (Int16)(gob + ob);
                                gog = (Int16)(gog + og);
                                got = (Int16)(got + ot);
                            }
                            sb.Append("<td class='cellBorder'>&nbsp;</td></tr>");
                        }
                    }
                }
                // The Grand Total row sums every data row printed above, both branch rows and
                // branchless course-year rows.
                sb.Append("<tr class='reportHeading2WithBackground'>");
                sb.Append("<td class='cellBorder'>Grand Total</td>");
                // Example: one branch row with CB 40 and one branchless row with CB 35 give gctb =
                // 75 in the first cell.
                sb.Append("<td class='cellBorder' align='center'>" + gctb + "</td><td class='cellBorder' align='center'>" + gctg + "</td><td align='center'>" + gctt + "</td>");
                sb.Append("<td class='cellBorder' align='center'>" + gtb + "</td><td align='center'>" + gtg + "</td><td class='cellBorder' align='center'>" + gtt + "</td>");
                sb.Append("<td class='cellBorder' align='center'>" + ghb + "</td><td align='center'>" + ghg + "</td><td class='cellBorder' align='center'>" + ght + "</td>");
                sb.Append("<td class='cellBorder' align='center'>" + gob + "</td><td align='center'>" + gog + "</td><td class='cellBorder' align='center'>" + got + "</td>");
                sb.Append("<td>&nbsp;</td></tr>");
                sb.Append("</table>");
                sb.Append("</div>");
                // Appends the shared utility buttons. The script argument empties the #divReport
                // element and calls ResizeIFrame.
                sb.Append("<br/>" + General.AppendUtilityButtons(true, "$('#divReport').html('');ResizeIFrame();"));
            }
            else
            {
                // Returned when the strength table has no rows.
                sb.Append("<span class='style24'>No data found !</span>");
            }
        }
        else
        {
            // Returned when the DataSet is null or has fewer than four tables.
            sb.Append("<span class='style24'>Sorry, database error !</span>");
        }
        // The result is either the full report HTML or one of the two message spans.
        return sb.ToString();
    }

    /// <summary>
    /// Returns the caste-category report. For each course-year branch, or each branchless
    /// course-year, it shows boys and girls per category, then total boys, total girls and their
    /// sum. Branch groups get year-wise Total rows, and a Grand Total row follows. Per-category
    /// sums are held in two-dimensional arrays indexed by the category's position in the category
    /// table.
    /// </summary>
    [AjaxMethod]
    public string ShowCastewiseStrength()
    {
        StringBuilder sb = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        // With true, GetCollegeStrength yields tables in this order: categories, courses,
        // branches, years, strength, academic year. Everything is one index later than in
        // ShowAllStrength.
        DataSet ds = objAdmin.GetCollegeStrength(true);
        if (ds != null && ds.Tables.Count >= 4)
        {
            DataTable dtCategories = ds.Tables[0];
            DataTable dtCourses = ds.Tables[1];
            DataTable dtBranches = ds.Tables[2];
            DataTable dtYears = ds.Tables[3];
            DataTable dtStrength = ds.Tables[4];
            // The academic-year table is read from index 5 here.
            DataTable dtAY = ds.Tables[5];

            if (dtStrength.Rows.Count > 0)
            {
                string academic_year = "";
                if (dtAY.Rows.Count > 0)
                {
                    academic_year = dtAY.Rows[0]["AcadamicYear"].ToString();
                }

                sb.Append("<div id='tblReport' style='background-color:White'>");
                sb.Append(General.ReportHead("COLLEGE STRENGTH FOR THE ACADEMIC YEAR " + academic_year + " (CASTE CATEGORY)"));
                sb.Append("<table width='95%' cellspacing='0' cellpadding='2' class='reportTable'>");
                sb.Append("<tr class='reportHeading2WithBackground'>");
                sb.Append("<td align='center' class='headcellBorder'>PARTICULARS</td>");

                // The width covers PARTICULARS, two columns per category, two total columns and
                // one grand total column, so 1 + 2n + 2 + 1. Example: 3 categories give 3×2 + 4 =
                // 10, used as the colspan of the course-year heading rows.
                int cols = (dtCategories.Rows.Count * 2) + 4;

                // Grand totals per category: row i matches the i-th category row, column 0 holds
                // boys and column 1 holds girls. Example: 3 categories give a 3×2 array of zeros.
                int[,] CatWiseTotal = new int[dtCategories.Rows.Count, 2];

                // First header row: one two-column cell per category name, in table order. That
                // order is the index order used in every array below.
                foreach (DataRow dr in dtCategories.Rows)
                {
                    sb.Append("<td colspan='2' align='center' class='headcellBorder'>" + dr["CategoryName"].ToString() + "</td>");
                }
                sb.Append("<td colspan='2' class='headcellBorder' align='center'>TOTAL</td><td class='headcellBorder'>Grand Total</td>");
                sb.Append("</tr>");
                sb.Append("<tr class='reportHeading2WithBackground'>");
                sb.Append("<td class='headcellBorder'>&nbsp;</td>");
                foreach (DataRow dr in dtCategories.Rows)
                {
                    sb.Append("<td align='center' class='headcellBorder'>BOYS</td><td align='center' class='headcellBorder'>GIRLS</td>");
                }
                sb.Append("<td align='center' class='headcellBorder'>BOYS</td><td align='center' class='headcellBorder'>GIRLS</td><td class='headcellBorder'>&nbsp;</td>");
                sb.Append("</tr>");

                // Reused counters. total_gender_boys and total_gender_girls hold row or section
                // sums. category_wise_total is the running category index, not a total.
                int total_gender_boys = 0, total_gender_girls = 0, category_wise_total = 0; //course total variables

                foreach (DataRow courses in dtCourses.Rows)
                {
                    // As in ShowAllStrength, CourseId must fit in a byte for this conversion.
                    byte courseid = Convert.ToByte(courses["CourseId"]);
                    string courseName = courses["CourseName"].ToString();

                    DataRow[] branches = dtBranches.Select("CourseId=" + courseid);
                    DataRow[] years = dtYears.Select("CourseId=" + courseid);

                    Int32 branchCount = branches.Length;
                    Int32 yearsCount = years.Length;

                    foreach (DataRow dr in years)
                    {
                        //if course has branches, show year and course name in a heading row
                        if (branchCount > 0)
                        {
                            //course total

                            int[,] CatWiseTotalYearwise = new int[dtCategories.Rows.Count, 2];

                            // The year-wise sums were just created fresh for this course-year. The
                            // heading row spans all cols columns.
                            sb.Append("<tr class='reportHeading2WithBackground'><td  align='left' colspan='" + cols + "'>" + dr["YearName"].ToString() + ", " + courses["CourseName"].ToString() + "</td></tr>");

                            foreach (DataRow branch in branches)
                            {
                                sb.Append("<tr ><td class='cellBorder'>" + branch["Branch"].ToString() + "</td>");
                                // Each branch row starts its gender sums and category index at
                                // zero.
                                total_gender_boys = 0; total_gender_girls = 0; category_wise_total = 0;

                                // The loop walks categories in the same order as the header, so
                                // each pair of cells lands under its category.
                                foreach (DataRow Categories in dtCategories.Rows)
                                {
                                    // The strength table's CT column holds the category id in this
                                    // data set. It is matched against CategoryId together with
                                    // course, branch and year.
                                    DataRow[] val = dtStrength.Select("CourseId=" + courseid + " And BranchId=" + branch["BranchId"].ToString() + " And YearId=" + dr["YearId"].ToString() + " And CT=" + Categories["CategoryId"].ToString());

                                    if (val.Length > 0)
                                    {
                                        DataRow dataRow = val[0];
                                        // A zero count is written as a plain 0 without a
                                        // drill-down link. The link passes the category name twice
                                        // and a seat type of 0.
                                        if (Convert.ToInt16(val[0]["CB"]) > 0)
                                        {
                                            sb.Append("<td class='cellBorder' align='center'><span class='spanLink' onclick=\"showStudentsList(" + courses["courseid"].ToString() + "," + branch["branchid"].ToString() + "," + dr["yearid"].ToString() + ",'M','A','" + courseName + " " + dr["yearname"].ToString() + "','" + Categories["CategoryName"].ToString() + "','" + Categories["CategoryName"].ToString() + "',0)\"><u>" + dataRow["CB"].ToString() + "</u></span></td>");
                                        }
                                        else
                                        {
                                            sb.Append("<td class='cellBorder' align='center'>0</td>");
                                        }

                                        if (Convert.ToInt16(val[0]["CG"]) > 0)
                                        {
                                            sb.Append("<td class='cellBorder' align='center'><span class='spanLink' onclick=\"showStudentsList(" + courses["courseid"].ToString() + "," + branch["branchid"].ToString() + "," + dr["yearid"].ToString() + ",'F','A','" + courseName + " " + dr["yearname"].ToString() + "','" + Categories["CategoryName"].ToString() + "','" + Categories["CategoryName"].ToString() + "',0)\"><u>" + dataRow["CG"].ToString() + "</u></span></td>");
                                        }
                                        else
                                        {
                                            sb.Append("<td class='cellBorder' align='center'>0</td>");
                                        }

                                        // Row totals for the rightmost three cells. They take in
                                        // only categories that have a matching strength row.
                                        total_gender_boys = total_gender_boys + Convert.ToInt16(val[0]["CB"]);
                                        total_gender_girls = total_gender_girls + Convert.ToInt16(val[0]["CG"]);

                                        // The same counts go into both the year-wise sums, for
                                        // this course-year's Total row, and the overall sums, for
                                        // the Grand Total row.
                                        CatWiseTotalYearwise[category_wise_total, 0] = CatWiseTotalYearwise[category_wise_total, 0] + Convert.ToInt16(dataRow["CB"]);
                                        CatWiseTotalYearwise[category_wise_total, 1] = CatWiseTotalYearwise[category_wise_total, 1] + Convert.ToInt16(dataRow["CG"]);

                                        CatWiseTotal[category_wise_total, 0] = CatWiseTotal[category_wise_total, 0] + Convert.ToInt16(dataRow["CB"]);
                                        CatWiseTotal[category_wise_total, 1] = CatWiseTotal[category_wise_total, 1] + Convert.ToInt16(dataRow["CG"]);
                                    }
                                    else
                                    {
                                        // A missing category spans both of its columns with a
                                        // blank cell so later cells stay under the right headers.
                                        sb.Append("<td colspan='2' class='cellBorder'>&nbsp;</td>");
                                    }
                                    // The index advances whether or not a row matched, which keeps
                                    // it aligned with the category's position in both arrays.
                                    category_wise_total++;
                                }
                                // Example: boys 12 and 8 across two categories with girls 10 and 5
                                // give 20, 15 and 35.
                                sb.Append("<td class='cellBorder' align='center'>" + total_gender_boys + "</td><td class='cellBorder' align='center'>" + total_gender_girls + "</td><td class='cellBorder' align='center'>" + (total_gender_boys + total_gender_girls) + "</td>");
                                sb.Append("</tr>");
                            }
                            //course wise total
                            sb.Append("<tr class='reportHeading2WithBackground'><td class='cellBorder'>Total</td>");
                            // The counters are reset and reused to walk the year-wise array in
                            // category order for the Total row.
                            category_wise_total = 0; total_gender_boys = 0; total_gender_girls = 0;
                            foreach (DataRow Categories in dtCategories.Rows)
                            {
                                // Prints boys then girls for each category from the year-wise sums
                                // of this course-year.
                                sb.Append("<td class='cellBorder' align='center'>" + CatWiseTotalYearwise[category_wise_total, 0] + "</td>");
                                sb.Append("<td class='cellBorder' align='center'>" + CatWiseTotalYearwise[category_wise_total, 1] + "</td>");
                                total_gender_boys = total_gender_boys + CatWiseTotalYearwise[category_wise_total, 0];
                                total_gender_girls = total_gender_girls + CatWiseTotalYearwise[category_wise_total, 1];
                                category_wise_total++;
                            }
                            // Totals across categories for the course-year. These equal the sums
                            // of the branch-row totals above.
                            sb.Append("<td class='cellBorder' align='center'>" + total_gender_boys + "</td><td class='cellBorder' align='center'>" + total_gender_girls + "</td><td class='cellBorder' align='center'>" + (total_gender_boys + total_gender_girls) + "</td>");
                            sb.Append("</tr>");
                        }
                        else
                        {
                            // A branchless course-year gets a single row, without a heading or a
                            // Total row.
                            sb.Append("<tr><td class='cellBorder'>" + dr["YearName"].ToString() + ", " + courses["CourseName"].ToString() + "</td>");
                            total_gender_boys = 0; total_gender_girls = 0; category_wise_total = 0;

                            foreach (DataRow Categories in dtCategories.Rows)
                            {
                                // Matches course, year and category only, since there is no branch
                                // to filter on.
                                DataRow[] val = dtStrength.Select("CourseId=" + courseid + " And YearId=" + dr["YearId"].ToString() + " AND CT=" + Categories["CategoryId"].ToString());

                                if (val.Length > 0)
                                {
                                    DataRow dataRow = val[0];

                                    if (Convert.ToInt16(dataRow["CB"]) > 0)
                                    {
                                        sb.Append("<td class='cellBorder' align='center'><span class='spanLink' onclick=\"showStudentsList(" + courses["courseid"].ToString() + ",0," + dr["yearid"].ToString() + ",'M','A','" + courseName + " " + dr["yearname"].ToString() + "','" + Categories["CategoryName"].ToString() + "','" + Categories["CategoryName"].ToString() + "',0)\"><u>" + dataRow["CB"].ToString() + "</u></span></td>");
                                    }
                                    else
                                    {
                                        sb.Append("<td class='cellBorder' align='center'>0</td>");
                                    }

                                    if (Convert.ToInt16(dataRow["CG"]) > 0)
                                    {
                                        sb.Append("<td class='cellBorder' align='center'><span class='spanLink' onclick=\"showStudentsList(" + courses["courseid"].ToString() + ",0," + dr["yearid"].ToString() + ",'F','A','" + courseName + " " + dr["yearname"].ToString() + "','" + Categories["CategoryName"].ToString() + "','" + Categories["CategoryName"].ToString() + "',0)\"><u>" + dataRow["CG"].ToString() + "</u></span></td>");
                                    }
                                    else
                                    {
                                        sb.Append("<td class='cellBorder' align='center'>0</td>");
                                    }

                                    total_gender_boys = total_gender_boys + Convert.ToInt16(dataRow["CB"]);
                                    total_gender_girls = total_gender_girls + Convert.ToInt16(dataRow["CG"]);

                                    // Branchless rows add only to the overall sums, because they
                                    // have no year-wise Total row.
                                    CatWiseTotal[category_wise_total, 0] = CatWiseTotal[category_wise_total, 0] + Convert.ToInt16(dataRow["CB"]);
                                    CatWiseTotal[category_wise_total, 1] = CatWiseTotal[category_wise_total, 1] + Convert.ToInt16(dataRow["CG"]);
                                }
                                else
                                {
                                    sb.Append("<td colspan='2' class='cellBorder'>&nbsp;</td>");
                                }
                                category_wise_total++;
                            }
                            sb.Append("<td class='cellBorder' align='center'>" + total_gender_boys + "</td><td class='cellBorder' align='center'>" + total_gender_girls + "</td><td class='cellBorder' align='center'>" + (total_gender_boys + total_gender_girls) + "</td>");
                            sb.Append("</tr>");
                        }
                    }
                }
                // The Grand Total row is built from the overall per-category sums of all rows
                // above.
                sb.Append("<tr class='reportHeading2WithBackground'><td>Grand Total</td>");
                category_wise_total = 0; total_gender_boys = 0; total_gender_girls = 0;
                foreach (DataRow Categories in dtCategories.Rows)
                {
                    // Two cells per category in header order, followed by the combined boys, girls
                    // and overall sum.
                    sb.Append("<td align='center'>" + CatWiseTotal[category_wise_total, 0] + "</td><td align='center'>" + CatWiseTotal[category_wise_total, 1] + "</td>");
                    total_gender_boys = total_gender_boys + CatWiseTotal[category_wise_total, 0];
                    total_gender_girls = total_gender_girls + CatWiseTotal[category_wise_total, 1];
                    category_wise_total++;
                }
                // Example: category sums of (20,15) and (7,3) give 27 boys, 18 girls and 45 in
                // all.
                sb.Append("<td class='cellBorder' align='center'>" + total_gender_boys + "</td><td class='cellBorder' align='center'>" + total_gender_girls + "</td><td class='cellBorder' align='center'>" + (total_gender_boys + total_gender_girls) + "</td>");
                sb.Append("</tr>");
                sb.Append("</table>");
                sb.Append("</div>");
                sb.Append("<br/>" + General.AppendUtilityButtons(true, "$('#divReport').html('');ResizeIFrame();"));
            }
            else
            {
                sb.Append("<span class='style24'>No data found !</span>");
            }
        }
        else
        {
            sb.Append("<span class='style24'>Sorry, database error !</span>");
        }
        return sb.ToString();
    }
    
    /// <summary>
    /// Returns the seat-type report. For each course-year branch, or branchless course-year, it
    /// shows boys and girls per seat type and their totals, with course-year Total rows and a Grand
    /// Total row. Counts are the number of matching rows in the strength table, not stored numbers.
    /// An empty string is returned when the DataSet is missing or short.
    /// </summary>
    [AjaxMethod]
    public string ShowStrengthBySeatType()
    {
        StringBuilder sb = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        // Without an argument, the tables come back in this order: courses, years, branches, seat
        // types, strength. The order of years and branches is swapped compared with the other two
        // reports.
        DataSet ds = objAdmin.GetCollegeStrength();
        // No else branch follows, so a null or short DataSet makes the method return an empty
        // string.
        if (ds != null && ds.Tables.Count >= 4)
        {
            DataTable dtCourses = ds.Tables[0];
            DataTable dtYears = ds.Tables[1];
            DataTable dtBranches = ds.Tables[2];
            DataTable dtSeatTypes = ds.Tables[3];
            DataTable dtStrength = ds.Tables[4];

            sb.Append("<div id='tblReport' style='background-color:White;overflow-x:scroll'>");
            // The academic year comes from General.AcadamicYear instead of a table in the DataSet.
            sb.Append(General.ReportHead("COLLEGE STRENGTH FOR THE ACADEMIC YEAR " + General.AcadamicYear));
            sb.Append("<table width='95%'  cellspacing='0' cellpadding='2'>");
            sb.Append("<tr class='reportHeading2WithBackground'>");
            sb.Append("<td class='headcellBorder' align='center'>PARTICULARS</td>");
            // cols counts table columns for the heading colspan. k counts seat types and sizes the
            // arrays.
            Int16 cols = 1; Int16 k = 0;
            foreach (DataRow dr in dtSeatTypes.Rows)
            {
                // Each seat type spans two columns. Example: 4 seat types give cols = 1 + 8 + 3 =
                // 12 and k = 4.
                sb.Append("<td colspan='2' class='cellBorder' class='headcellBorder' align='center'>" + dr["SeatType"].ToString() + "</td>");
                cols = (Int16)(cols + 2); k += 1;
            }
            sb.Append("<td colspan='3' class='cellBorder' class='headcellBorder' align='center'>Total</td>");
            cols = (Int16)(cols + 3);
            sb.Append("</tr>");
            sb.Append("<tr class='reportHeading2WithBackground'>");
            sb.Append("<td class='cellBorder'>&nbsp;</td>");

            // Grand totals per seat type: row i is the i-th seat-type row, column 0 holds boys and
            // column 1 holds girls.
            int[,] CatWiseTotal = new int[k, 2];
            foreach (DataRow dr in dtSeatTypes.Rows)
            {
                sb.Append("<td class='cellBorder' align='center'>Boys</td><td class='cellBorder' align='center'>Girls</td>");
            }

            sb.Append("<td class='cellBorder' align='center'>Boys</td><td class='cellBorder' align='center'>Girls</td><td class='cellBorder'>&nbsp;</td>");
            sb.Append("</tr>");

            // TCatWiseB is the running seat-type index within a row. TCatWiseG is the index for
            // the Total row loop. The two Gender sums are reused for row, subtotal and grand
            // totals.
            int Gender_boys = 0, Gender_girls = 0,
                TCatWiseG = 0, TCatWiseB = 0; //course total variables


            foreach (DataRow courses in dtCourses.Rows)
            {
                string courseName = courses["coursename"].ToString();

                // Years are selected per course using the CourseId value as it stands, with no
                // byte conversion here.
                DataRow[] years = dtYears.Select("CourseId=" + courses["CourseId"].ToString());

                foreach (DataRow year in years)
                {
                    DataRow[] strength = null;
                    // Branches depend only on the course, so the same list is selected again for
                    // every year.
                    DataRow[] branches = dtBranches.Select("CourseId=" + courses["CourseId"].ToString());


                    if (branches.Length > 0)
                    {
                        // Per-course-year sums by seat type. They are added into CatWiseTotal only
                        // when the Total row below is written.
                        int[,] CatWise = new int[k, 2];


                        sb.Append("<tr class='reportHeading2WithBackground'>");
                        sb.Append("<td align='left' colspan='" + cols + "'>");
                        sb.Append(courses["CourseName"].ToString() + ", " + year["YearName"].ToString());
                        sb.Append("</td>");
                        sb.Append("</tr>");

                        foreach (DataRow branch in branches)
                        {
                            sb.Append("<tr>");
                            sb.Append("<td class='cellBorder'>" + branch["Branch"].ToString() + "</td>");
                            TCatWiseB = 0;
                            Gender_boys = 0;
                            Gender_girls = 0;
                            foreach (DataRow seatType in dtSeatTypes.Rows)
                            {
                                // Each matching student row counts as one, so the cell shows the
                                // number of rows for this branch, year, gender M and seat type.
                                strength = dtStrength.Select("BranchId=" + branch["BranchId"].ToString() + " And YearId=" + year["YearId"].ToString() + " And Gender='M' And SeatTypeId=" + seatType["SeatTypeValue"].ToString());
                                if (strength.Length > 0)
                                {
                                    // This drill-down passes nine arguments: the seat type name, a
                                    // '-' placeholder and the numeric seat type value after the
                                    // caption.
                                    sb.Append("<td class='cellBorder' align='center'><span class='spanLink' onclick=\"showStudentsList(" + courses["courseid"].ToString() + "," + branch["branchid"].ToString() + "," + year["yearid"].ToString() + ",'M','A','" + courseName + " " + year["yearname"].ToString() + "','" + seatType["seattype"].ToString() + "','-'," + seatType["seattypevalue"].ToString() + ")\"><u>" + strength.Length + "</u></span></td>");
                                }
                                else
                                {
                                    sb.Append("<td class='cellBorder' align='center'>0</td>");
                                }
                                Gender_boys = Gender_boys + strength.Length;
                                // TCatWiseB starts at 0 for each branch and goes up by one per
                                // seat type, so it indexes CatWise in header order.
                                CatWise[TCatWiseB, 0] = CatWise[TCatWiseB, 0] + strength.Length;

                                strength = dtStrength.Select("BranchId=" + branch["BranchId"].ToString() + " And YearId=" + year["YearId"].ToString() + " And Gender='F' And SeatTypeId=" + seatType["SeatTypeValue"].ToString());
                                if (strength.Length > 0)
                                {
                                    sb.Append("<td class='cellBorder' align='center'><span class='spanLink' onclick=\"showStudentsList(" + courses["courseid"].ToString() + "," + branch["branchid"].ToString() + "," + year["yearid"].ToString() + ",'F','A','" + courseName + " " + year["yearname"].ToString() + "','" + seatType["seattype"].ToString() + "','-'," + seatType["seattypevalue"].ToString() + ")\"><u>" + strength.Length + "</u></span></td>");
                                }
                                else
                                {
                                    sb.Append("<td class='cellBorder' align='center'>0</td>");
                                }
                                Gender_girls = Gender_girls + strength.Length;
                                CatWise[TCatWiseB, 1] = CatWise[TCatWiseB, 1] + strength.Length;
                                // Incremented after both genders are written, so boys and girls of
                                // one seat type share an index.
                                TCatWiseB++;
                            }
                            // Example: 3 boys and 2 girls over all seat types give 3, 2 and 5.
                            sb.Append("<td class='cellBorder' align='center'>" + Gender_boys + "</td><td class='cellBorder' align='center'>" + Gender_girls + "</td><td class='cellBorder' align='center'>" + Convert.ToString(Gender_boys + Gender_girls) + "</td>");
                            sb.Append("</tr>");
                        }
                        // Reset so these variables can hold the course-year totals for the Total
                        // row.
                        Gender_boys = 0; Gender_girls = 0;
                        sb.Append("<tr class='reportHeading2WithBackground'><td class='cellBorder'>Total</td>");
                        TCatWiseG = 0;
                        // Walks all k seat types. It prints the course-year sums and, in the same
                        // pass, adds them to CatWiseTotal. Without this loop the branch counts
                        // would never reach the grand total.
                        for (TCatWiseG = 0; TCatWiseG < k; TCatWiseG++)
                        {
                            sb.Append("<td class='cellBorder' align='center'>" + CatWise[TCatWiseG, 0] + "</td>");
                            sb.Append("<td class='cellBorder' align='center'>" + CatWise[TCatWiseG, 1] + "</td>");
                            Gender_boys = Gender_boys + CatWise[TCatWiseG, 0];
                            Gender_girls = Gender_girls + CatWise[TCatWiseG, 1];

                            // This is the only place branch counts enter the grand totals.
                            CatWiseTotal[TCatWiseG, 0] = CatWiseTotal[TCatWiseG, 0] + CatWise[TCatWiseG, 0];
                            CatWiseTotal[TCatWiseG, 1] = CatWiseTotal[TCatWiseG, 1] + CatWise[TCatWiseG, 1];
                        }
                        sb.Append("<td class='cellBorder' align='center'>" + Gender_boys + "</td><td class='cellBorder' align='center'>" + Gender_girls + "</td><td class='cellBorder' align='center'>" + Convert.ToString(Gender_boys + Gender_girls) + "</td>");
                        sb.Append("</tr>");
                    }
                    else
                    {
                        // A branchless course-year resets its row sums here because there is no
                        // branch loop to do it.
                        Gender_boys = 0;
                        Gender_girls = 0;

                        sb.Append("<tr><td class='cellBorder'>" + year["YearName"].ToString() + ", " + courses["CourseName"].ToString() + "</td>");

                        TCatWiseB = 0;
                        foreach (DataRow seatType in dtSeatTypes.Rows)
                        {
                            // The branchless lookup filters by year, gender and seat type, without
                            // a branch or course term.
                            strength = dtStrength.Select("YearId=" + year["YearId"].ToString() + " And Gender='M' And SeatTypeId=" + seatType["SeatTypeValue"].ToString());
                            if (strength.Length > 0)
                            {
                                sb.Append("<td class='cellBorder' align='center'><span class='spanLink' onclick=\"showStudentsList(" + courses["courseid"].ToString() + ",0," + year["yearid"].ToString() + ",'M','A','" + courseName + " " + year["yearname"].ToString() + "','" + seatType["seattype"].ToString() + "','-'," + seatType["seattypevalue"].ToString() + ")\"><u>" + strength.Length + "</u></span></td>");
                            }
                            else
                            {
                                sb.Append("<td class='cellBorder' align='center'>0</td>");
                            }
                            Gender_boys = Gender_boys + strength.Length;
                            // Branchless counts go straight into CatWiseTotal, since no Total row
                            // is written for them.
                            CatWiseTotal[TCatWiseB, 0] = CatWiseTotal[TCatWiseB, 0] + strength.Length;

                            strength = dtStrength.Select("YearId=" + year["YearId"].ToString() + " And Gender='F' And SeatTypeId=" + seatType["SeatTypeValue"].ToString());
                            if (strength.Length > 0)
                            {
                                sb.Append("<td class='cellBorder' align='center'><span class='spanLink' onclick=\"showStudentsList(" + courses["courseid"].ToString() + ",0," + year["yearid"].ToString() + ",'F','A','" + courseName + " " + year["yearname"].ToString() + "','" + seatType["seattype"].ToString() + "','-'," + seatType["seattypevalue"].ToString() + ")\"><u>" + strength.Length + "</u></span></td>");
                            }
                            else
                            {
                                sb.Append("<td class='cellBorder' align='center'>0</td>");
                            }
                            Gender_girls = Gender_girls + strength.Length;
                            CatWiseTotal[TCatWiseB, 1] = CatWiseTotal[TCatWiseB, 1] + strength.Length;
                            // Advances to the next seat type's array row, matching the header
                            // order.
                            TCatWiseB++;
                        }
                        sb.Append("<td class='cellBorder' align='center'>" + Gender_boys + "</td><td class='cellBorder' align='center'>" + Gender_girls + "</td><td class='cellBorder' align='center'>" + Convert.ToString(Gender_boys + Gender_girls) + "</td>");
                        sb.Append("</tr>");
                    }
                }
            }
            //grand total row
            sb.Append("<tr class='reportHeading2WithBackground'>");
            sb.Append("<td class='cellBorder'>Grand Total</td>");
            // Resets the index and sums to read CatWiseTotal for the Grand Total row.
            TCatWiseB = 0;
            Gender_boys = 0;
            Gender_girls = 0;
            // One boys cell and one girls cell per seat type, followed by the overall boys, girls
            // and combined count.
            foreach (DataRow seatType in dtSeatTypes.Rows)
            {
                sb.Append("<td class='cellBorder' align='center'>" + CatWiseTotal[TCatWiseB, 0] + "</td>");
                sb.Append("<td class='cellBorder' align='center'>" + CatWiseTotal[TCatWiseB, 1] + "</td>");
                Gender_boys = Gender_boys + CatWiseTotal[TCatWiseB, 0];
                Gender_girls = Gender_girls + CatWiseTotal[TCatWiseB, 1];
                TCatWiseB++;
            }
            sb.Append("<td class='cellBorder' align='center'>" + Gender_boys + "</td><td class='cellBorder' align='center'>" + Gender_girls + "</td><td class='cellBorder' align='center'>" + Convert.ToString(Gender_boys + Gender_girls) + "</td>");
            sb.Append("</tr>");
            sb.Append("</table>");
            sb.Append("</div><br/>");
            sb.Append(General.AppendUtilityButtons(true, "$('#divReport').html('');ResizeIFrame();"));
        }
        // Returns the report HTML, or an empty string when the DataSet check failed.
        return sb.ToString();
    }

    /// <summary>
    /// Returns an HTML table of students for one drill-down: serial number, roll number, name, and
    /// a last column chosen by listtype. Rows are sorted by rollno. An error span is returned when
    /// the data table is null.
    /// </summary>
    [AjaxMethod]
    public string ShowStudentsList(int courseid, int branchid, int yearid, string gender, string listtype, string category, int seattypeid)
    {
        StringBuilder sb = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        // char.Parse needs gender to be exactly one character, such as "M" or "F". Otherwise it
        // throws FormatException, or ArgumentNullException for null.
        DataTable dt = objAdmin.GetStudentsList(courseid, branchid, yearid, char.Parse(gender), category,seattypeid);
        // A null table from GetStudentsList produces the error span instead of a table.
        if (dt != null)
        {
            sb.Append("<table width='100%' cellpadding='2' cellspacing='0' id='tblstudents' class='popupTable'>");
            sb.Append("<tr>");
            sb.Append("<td><b>Sl.No</b></td>");
            sb.Append("<td align='left'><b>Roll.No</b></td>");
            sb.Append("<td align='left'><b>Student Name</b></td>");
            sb.Append("<td align='left'><b>");
            DataRow[] filterRows = null;
            // listtype picks the row filter and the heading of the last column. A shows every
            // student, T those with a halt name, H those with a hostel name, O those with neither.
            if (listtype == "A")
            {
                // An empty filter expression selects all rows, and the second argument sorts them
                // by rollno.
                filterRows = dt.Select("", "rollno");
                sb.Append("Location");
            }
            else if (listtype == "T")
            {
                filterRows = dt.Select("haltname<>''", "rollno");
                sb.Append("Halt");
            }
            else if (listtype == "H")
            {
                filterRows = dt.Select("hostelname<>''", "rollno");
                sb.Append("Hostel");
            }
            else if (listtype == "O")
            {
                // Own-transport students are those with both haltname and hostelname empty. Their
                // village is shown, as for A.
                filterRows = dt.Select("haltname='' and hostelname=''", "rollno");
                sb.Append("Location");
            }
            sb.Append("</b></td>");
            sb.Append("</tr>");

            // Serial numbers start at 1 and follow the rollno sort order of the filtered rows.
            int slno = 1;
            foreach (DataRow dr in filterRows)
            {
                sb.Append("<tr>");
                sb.Append("<td>" + slno + "</td>");
                // Each data value is HTML-encoded before it is placed in a cell.
                sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["rollno"].ToString()) + "</td>");
                sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["studentname"].ToString()) + "</td>");
                sb.Append("<td align='left'>");
                // The last column shows village for A and O, halt name for T and hostel name for
                // H, matching the heading chosen above.
                if (listtype == "A" || listtype == "O")
                {
                    sb.Append(HttpUtility.HtmlEncode(dr["village"].ToString()));
                }
                else if (listtype == "T")
                {
                    sb.Append(HttpUtility.HtmlEncode(dr["haltname"].ToString()));
                }
                else if (listtype == "H")
                {
                    sb.Append(HttpUtility.HtmlEncode(dr["hostelname"].ToString()));
                }
                sb.Append("</td>");
                sb.Append("</tr>");
                slno++;
            }
            sb.Append("</table>");
        }
        else
        {
            sb.Append("<span class='style24'>Error while getting data !</span>");
        }
        // Returns either the student table or the error span.
        return sb.ToString();
    }
}
