/*
 * Builds identity cards for students and staff from this ASP.NET page. On the first load,
 * Page_Load fills the course, hostel and route drop-downs and attaches client script handlers. The
 * Ajax methods FillBranches, FillRooms and FillHalts return raw select-element HTML for the
 * dependent lists. GenerateIdCards chooses a data query from the person type, the card type and an
 * optional list of numbers, then passes the DataTable to one of the PDF builders. Each builder
 * writes one page per row into a file under TempPhotos: a background image, a PdfPTable laid over
 * it and a Code 128 barcode. On success it stores the file path in session under "filename" and
 * returns "success".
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
using System.Xml.Linq;
using Ajax;
using System.Text;
using System.IO;
using NsCAPDAL;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Data.SqlClient;
using Image = iTextSharp.text.Image;
using ListItem = System.Web.UI.WebControls.ListItem;
using Bitmap = System.Drawing.Bitmap;


public partial class Admissions_GenerateIdCards : System.Web.UI.Page
{
    /// <summary>
    /// Admin data-access object. Every method that uses it assigns a new instance first, so no
    /// method relies on a value left here by another call.
    /// </summary>
    NsCAPDAL.CAPAdminDAL admdal;
    /// <summary>
    /// Stores data-access object, used for the hostel, route, room and halt lists. Like admdal, it
    /// is reassigned in each method before use.
    /// </summary>
    NsCAPDAL.CAPStoresDAL objStores;
  
   
    /// <summary>
    /// Fills the drop-downs only on the first GET. On postbacks the controls keep their items
    /// through view state, so binding again would be redundant.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Registers this page type with the Ajax library so the methods marked [AjaxMethod]
            // can be called from client script.
            Utility.RegisterTypeForAjax(typeof(Admissions_GenerateIdCards));
            #region Curriculum Formation

            // Text and value fields must be set before DataBind, because binding reads these
            // column names from each row of the source.
            ddlCourse.DataTextField = "CourseName";
            ddlCourse.DataValueField = "CourseId";
            admdal = new CAPAdminDAL();
            // GetCourses returns a table collection; only the first table is bound as the course
            // list. The course list gets no "-All-" entry, so a real course is always selected.
            DataTableCollection dtC = admdal.GetCourses(false);
            ddlCourse.DataSource = dtC[0];
            ddlCourse.DataBind();
            // The onchange handler runs client script when the course changes; FillBranches is the
            // server side that supplies the branch and semester lists.
            ddlCourse.Attributes.Add("onchange", "OnRollNoCourseChange()");

            #endregion

            objStores = new CAPStoresDAL();

            ddlHostel.DataTextField = "HostelName";
            ddlHostel.DataValueField = "HostelId";
            ddlHostel.DataSource = objStores.GetHostelsList();
            ddlHostel.DataBind();
            // The "-All-" item is inserted after DataBind, because binding replaces the item list.
            // Its value 0 is the same "no filter" value that FillRooms checks for.
            ddlHostel.Items.Insert(0, new ListItem("-All-", "0"));
            // Picking a hostel runs client script; FillRooms builds the matching room list on the
            // server.
            ddlHostel.Attributes.Add("onchange", "fillRooms(this)");


            ddlRoute.DataTextField = "RouteNo";
            ddlRoute.DataValueField = "RouteId";
            ddlRoute.DataSource = objStores.GetRoutesList();
            ddlRoute.DataBind();

            // Route list gets the same "-All-"/0 entry as the hostel list. FillHalts returns only
            // the "-All-" option when the route id is 0.
            ddlRoute.Items.Insert(0, new ListItem("-All-", "0"));
            ddlRoute.Attributes.Add("onchange", "fillHalts(this)");
           // The master page must contain a control with ID MasterBody of type HtmlGenericControl.
           // Otherwise the cast or the Attributes call throws on the first load.
           HtmlGenericControl body = (HtmlGenericControl)Master.FindControl("MasterBody");
            body.Attributes.Add("onload", "RollNumbersOnLoad()");
            body.Attributes.Add("onscroll", "_onBodyScroll()");
        }
    }

    #region BindDropDowns

    /// <summary>
    /// Returns two select elements as one HTML string: branches from the first result table, then
    /// semesters from the second. The two are separated by a single '~' character.
    /// </summary>
    [AjaxMethod]
    public string FillBranches(int CourseId)
    {
        admdal = new CAPAdminDAL();
        DataSet ds = admdal.GetBranches(CourseId);
        StringBuilder strbranchYear = new StringBuilder();
        // Branch "-All-" uses value 0, while the semester "-All-" further down uses -1.
        // GenerateIdCards receives these values as BranchId and SemesterId.
        strbranchYear.Append("<select id='ddlBranch' style='width:95%' onchange='RefreshRollNos()'><option value='0'>-All-</option>");

        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            strbranchYear.Append("<option value='" + dr["BranchId"].ToString() + "'>" + dr["BranchName"].ToString() + "</option>");
        }
        strbranchYear.Append("</select>");
        // The '~' placed before the second select is the only separator between the two lists.
        // Neither list's markup may contain that character if the string is to be split into
        // exactly two parts.
        strbranchYear.Append("~<select id='ddlSemester' style='width:100%' onchange='RefreshRollNos()'><option value='-1'>-All-</option>");

        foreach (DataRow dr in ds.Tables[1].Rows)
        {
            strbranchYear.Append("<option value='" + dr["SemesterId"].ToString() + "'>" + dr["SemesterName"].ToString() + "</option>");
        }
        strbranchYear.Append("</select>");

        // Column values are appended as they are, so the markup reflects whatever text the branch
        // and semester rows contain.
        return strbranchYear.ToString();
    }

    #endregion
    #region Generate ID Cards
    /// <summary>
    /// Session access is requested read-only; the method reads Session.SessionID through the PDF
    /// builders. _type "S" selects students and "F" selects staff. For students, _cardtype "H", "T"
    /// or anything else picks the query. Numbers must not be null, because its Length is read on
    /// every path.
    /// </summary>
    [AjaxMethod(HttpSessionStateRequirement.Read)]
    public string GenerateIdCards(int CourseId, int BranchId, int SemesterId, string BranchName, string Course, string Numbers, string _type, string _cardtype, int hostelId, string roomNo, int routeId, int haltId)
    {
        StringBuilder strIDCards = new StringBuilder();
        admdal = new CAPAdminDAL();
        admdal.GetCollegeDetails();
        DataTable dt = null;
        CAPEmpDAL empDAL = new CAPEmpDAL();
        NsCAPDAL.CAPStoresDAL objStoresDAL = new CAPStoresDAL();
        // Each branch leaves dt null when _type is neither "S" nor "F", which ends in the "no
        // data" message below.
        if (_type == "S")
        {
            if (_cardtype == "H")
            {
                // An empty Numbers string means "use the filters"; any other text is passed whole
                // to the roll-number or employee-code lookup, and the filter arguments are then
                // ignored.
                if (Numbers.Length == 0)
                {
                    dt = objStoresDAL.GetHostelStudents_GenerateCards(CourseId, BranchId, SemesterId, hostelId, roomNo);
                }
                else
                {
                    dt = admdal.GetStudentsByRolenos(Numbers);
                }
            }
            else if (_cardtype == "T")
            {
                if (Numbers.Length == 0)
                {
                    dt = objStoresDAL.GetTransportSubscribedStudents(CourseId, BranchId, SemesterId, routeId, haltId);
                }
                else
                {
                    dt = admdal.GetStudentsByRolenos(Numbers);
                }
            }
            else
            {
                if (Numbers.Length == 0)
                {
                    // This is the query for every student card type other than "H" and "T",
                    // including "C".
                    dt = admdal.GetStudentsByCourseBranch(CourseId, BranchId, SemesterId, 0, 'R');
                }
                else
                {
                    dt = admdal.GetStudentsByRolenos(Numbers);
                }
            }

        }
        else if (_type == "F")
        {
            if (Numbers.Length == 0)
            {
                // For staff, only BranchId filters the list; CourseId and SemesterId play no part.
                dt = empDAL.GetEmployeesByBranch(BranchId);
            }
            else
            {
                dt = empDAL.GetEmployeesByEmployeeCodes(Numbers);
            }
        }

        // The builders are reached only with at least one row, so each PDF gets at least one page.
        // A null or empty table yields the apology span instead.
        if (dt != null && dt.Rows.Count > 0)
        {
            if (_type == "S")
            {
                // Student output depends on _cardtype: "C" builds the course card PDF, "H" the
                // hostel PDF and "T" the transport PDF. Any other value appends nothing, so the
                // method returns an empty string.
                if (_cardtype == "C")
                {
                    strIDCards.Append(generateStudentIdCards(dt, Course));
                }
                else if (_cardtype == "H")
                {
                    // The hostel and transport builders get an empty ValidUntil, so the rotated
                    // text cell on those cards shows no text.
                    strIDCards.Append(GenerateHostelIDCards(dt, ""));
                }
                else if (_cardtype == "T")
                {
                    strIDCards.Append(GenerateTransportIDCards(dt, ""));
                }
            }
            else
            {
                strIDCards.Append(generateStaffIdCards(dt));
            }
        }
        else
        {
            // The result is HTML text in this case. On the other paths it is the builder's return
            // value: "success" or an exception message.
            strIDCards.Append("<span class='subMainHead'>Sorry! No data found to generate Id cards.</span>");
        }
        return strIDCards.ToString();
    }
    /// <summary>
    /// Lays out hostel cards as HTML, two per table row. Rows is the ceiling of the record count
    /// over two. For example, 5 records give 5 / 2 = 2, and since 5 % 2 = 1 Rows becomes 3; the
    /// sixth slot gets a non-breaking space.
    /// </summary>
    private string generateStudentIdCards_hostel(DataTable _dtStudentOrFacultyDetails, string Course)
    {
        StringBuilder strdv = new StringBuilder();
        if (_dtStudentOrFacultyDetails != null && _dtStudentOrFacultyDetails.Rows.Count > 0)
        {
            int Rows = _dtStudentOrFacultyDetails.Rows.Count / 2;
            if ((_dtStudentOrFacultyDetails.Rows.Count % 2) > 0)
            {
                Rows = (_dtStudentOrFacultyDetails.Rows.Count / 2) + 1;
            }
            int i = 1;
            int j = 0;

            strdv.Append("<center><div id='tblReport' style='background-color:White;overflow-x:auto; width:1000px;'>");
            strdv.Append("<table width='98%' cellpadding='0' cellspacing='0'>");

            for (; i <= Rows; i++)
            {
                strdv.Append("<tr>");
                // Inner loop fills the two cells of one row. j walks through the records across
                // all rows and is the only index into the table.
                for (int k = 2; k > 0; k--)
                {
                    strdv.Append("<td>");
                    if (j < _dtStudentOrFacultyDetails.Rows.Count)
                    {
                        DataRow dr = _dtStudentOrFacultyDetails.Rows[j];
                        // Records with an empty RoomNo still take a cell and advance j, so they
                        // show as a blank slot rather than shifting the next card into their
                        // place.
                        if (dr["RoomNo"].ToString() != "")
                        {
                            strdv.Append("<table id='Table_01' width='400' height='249' border='0' cellpadding='0' cellspacing='0'>");
                            strdv.Append("<tr>");
                            strdv.Append("<td style='background-image:url(../images/HostelIdCard/HostelIdCard_01.jpg); width:121px;height98px;'>");
                            strdv.Append("</td>");
                            strdv.Append("<td style='background-image:url(../images/HostelIdCard/HostelIdCard_02.jpg); width:180px;height98px;'>");
                            strdv.Append("</td>");
                            strdv.Append("<td style='background-image:url(../images/HostelIdCard/HostelIdCard_03.jpg); width:99px;height:98px;'>");
                            strdv.Append("</td>");
                            strdv.Append("</tr>");
                            strdv.Append("<tr>");
                            strdv.Append("<td style='background-image:url(../images/HostelIDCard/HostelIDCard_04.jpg);width:121px; height:102px; background-repeat:no-repeat;' align='center' valign='middle'>");
                            General objPath = new General();
                            // Photo URL comes from General.RetunStudentPhotoPath with the roll
                            // number and student id; the image is forced to 105 by 105 pixels.
                            strdv.Append("<img src='" + objPath.RetunStudentPhotoPath(dr["Rollno"].ToString(), dr["studentid"].ToString()) + "' alt='' width='105' height='105'/>");
                            strdv.Append("</td>");
                            strdv.Append("<td colspan='2' style='background-image:url(../images/HostelIDCard/HostelIDCard_05.jpg);width:279px; height:102px; background-repeat:no-repeat;'>");
                            strdv.Append("<table width='100%' border='0' cellspacing='0' cellpadding='0'>");
                            strdv.Append("<tr>");
                            strdv.Append("<td colspan='3' align='left' valign='top' class='stdname' >" + dr["StudentName"].ToString() + "</td>");
                            strdv.Append("</tr>");
                            strdv.Append("<tr>");
                            strdv.Append("<td width='30%' class='stdrollno' align='left'>Roll No.</td>");
                            strdv.Append("<td width='2%'>:</td>");
                            strdv.Append("<td width='68%' class='stddobId' align='left'>" + dr["RollNo"].ToString() + "</td>");
                            strdv.Append("</tr>");
                            strdv.Append("<tr>");
                            strdv.Append("<td class='stdrollno' align='left'>Branch </td>");
                            strdv.Append("<td>:</td>");
                            strdv.Append("<td align='left'><span class='stddobId' >" + dr["Branch"].ToString() + "</span></td>");
                            strdv.Append("</tr>");
                            strdv.Append("<tr>");
                            strdv.Append("<td class='stdrollno' align='left'>Hostel</td>");
                            strdv.Append("<td>:</td>");
                            strdv.Append("<td align='left'><span class='stddobId' ></span></td>");
                            strdv.Append("</tr>");
                            strdv.Append("<tr>");
                            strdv.Append("<td class='stdrollno' align='left'>Room No</td>");
                            strdv.Append("<td>:</td>");
                            strdv.Append("<td align='left'><span class='stddobId' >" + dr["RoomNo"].ToString() + "</span></td>");
                            strdv.Append("</tr>");
                            strdv.Append("</table>");
                            strdv.Append("</td>");
                            strdv.Append("</tr>");
                            strdv.Append("<tr>");
                            // The barcode image is requested from barcode.aspx with the roll
                            // number as the code query value, appended as it is without encoding.
                            strdv.Append("<td colspan='3' style='background-image:url(../images/HostelIdCard/HostelIdCard_06.jpg);width:400px; height:35px; background-repeat:no-repeat; vertical-align:bottom;' ><img id='myBarCode' src='barcode.aspx?code=" + dr["Rollno"].ToString() + "' /></td>");
                            strdv.Append("</tr>");
                            strdv.Append("<tr>");
                            strdv.Append("<td colspan='3' style='background-image:url(../images/HostelIdCard/HostelIdCard_07.jpg); width:400px; height:14px; background-repeat:no-repeat;'></td>");
                            strdv.Append("</tr>");
                            strdv.Append("</table>");
                        }
                        // j advances only when a record slot was used, so trailing empty slots in
                        // the last row do not move past the end of the table.
                        j = j + 1;
                    }
                    else
                    {
                        // Fills the empty second slot when the record count is odd.
                        strdv.Append("&nbsp;");
                    }
                    strdv.Append("</td>");
                }
                strdv.Append("</tr>");
            }

            strdv.Append("</table>");
            strdv.Append("</div><br/>");
        }
        return strdv.ToString();
    }

    /// <summary>
    /// Transport version of the HTML card grid. It uses the same two-per-row layout and ceiling row
    /// count, and checks RouteNo instead of RoomNo to decide whether a slot gets a card.
    /// </summary>
    private string generateStudentIdCards_Transport(DataTable _dtStudentOrFacultyDetails)
    {
        StringBuilder strdv = new StringBuilder();
        if (_dtStudentOrFacultyDetails != null && _dtStudentOrFacultyDetails.Rows.Count > 0)
        {
            int Rows = _dtStudentOrFacultyDetails.Rows.Count / 2;
            if ((_dtStudentOrFacultyDetails.Rows.Count % 2) > 0)
            {
                Rows = (_dtStudentOrFacultyDetails.Rows.Count / 2) + 1;
            }
            int i = 1;
            int j = 0;

            // The container is 800 pixels wide, against 1000 for the hostel grid. Each card table
            // is 400 wide, so two cards fill the row exactly.
            strdv.Append("<center><div id='tblReport' style='background-color:White;overflow-x:auto; width:800px;'>");
            strdv.Append("<table width='98%' cellpadding='0' cellspacing='0'>");

            for (; i <= Rows; i++)
            {
                strdv.Append("<tr>");
                for (int k = 2; k > 0; k--)
                {
                    strdv.Append("<td>");
                    if (j < _dtStudentOrFacultyDetails.Rows.Count)
                    {
                        DataRow dr = _dtStudentOrFacultyDetails.Rows[j];

                        // Rows without a route number leave an empty cell but still consume a
                        // record.
                        if (dr["RouteNo"].ToString() != "")
                        {
                            strdv.Append("<table id='Table_01' width='400' height='249' border='0' cellpadding='0' cellspacing='0'>");
                            strdv.Append("<tr>");
                            strdv.Append("<td style='background-image:url(../images/TransportIdCard/TransportIdCard_01.jpg); width:121px; height:98px;'>");
                            strdv.Append("<img src='../images/TransportIdCard/TransportIdCard_01.jpg' width='121' height='98' alt=''></td>");
                            strdv.Append("<td style='background-image:url(../images/TransportIdCard/TransportIdCard_02.jpg);width:180px; height:98px;'>");
                            strdv.Append("</td>");
                            strdv.Append("<td style='background-image:url(../images/TransportIdCard/TransportIdCard_03.jpg); width:99px; height:98px;'>");
                            strdv.Append("</td>");
                            strdv.Append("</tr>");
                            strdv.Append("<tr>");
                            strdv.Append("<td style='background-image:url(../images/TransportIdCard/TransportIdCard_04.jpg); width:121px; height:102px; background-repeat:no-repeat;' align='center' valign='middle'>");
                            General objPath = new General();
                            strdv.Append("<img src='" + objPath.RetunStudentPhotoPath(dr["Rollno"].ToString(), dr["studentid"].ToString()) + "' alt='' width='105' height='105'/>");
                            strdv.Append("</td>");
                            strdv.Append("<td colspan='2' style='background-image:url(../images/TransportIdCard/TransportIdCard_05.jpg); width:279px; height:102px; background-repeat:no-repeat;'>");
                            strdv.Append("<table width='100%' border='0' cellspacing='0' cellpadding='0'>");
                            strdv.Append("<tr>");
                            strdv.Append("<td colspan='3' valign='top' align='left' class='stdname'>" + dr["StudentName"].ToString() + "</td>");
                            strdv.Append("</tr>");
                            strdv.Append("<tr>");
                            strdv.Append("<td width='30%' class='stdrollno' align='left'>Roll No.</td>");
                            strdv.Append("<td width='2%'>:</td>");
                            strdv.Append("<td width='68%' class='stddobId' align='left'>" + dr["RollNo"].ToString() + "</td>");
                            strdv.Append("</tr>");
                            strdv.Append("<tr>");
                            strdv.Append("<td class='stdrollno' align='left' nowrap='nowrap'>Branch & Year</td>");
                            strdv.Append("<td>:</td>");
                            // Branch and semester name share one cell, separated by two
                            // non-breaking spaces.
                            strdv.Append("<td align='left'><span class='stddobId'>" + dr["Branch"].ToString() + "&nbsp;&nbsp;" + dr["SemesterName"].ToString() + "</span></td>");
                            strdv.Append("</tr>");
                            strdv.Append("<tr>");
                            strdv.Append("<td class='stdrollno' align='left'>Stop</td>");
                            strdv.Append("<td>:</td>");
                            strdv.Append("<td align='left'><span class='stddobId' >" + dr["Halt"].ToString() + "</span></td>");
                            strdv.Append("</tr>");
                            strdv.Append("<tr>");
                            strdv.Append("<td class='stdrollno' align='left'>Route No</td>");
                            strdv.Append("<td>:</td>");
                            strdv.Append("<td align='left'><span class='stddobId' >" + dr["RouteNo"].ToString() + "</span></td>");
                            strdv.Append("</tr>");
                            strdv.Append("</table>");
                            strdv.Append("</td>");
                            strdv.Append("</tr>");
                            strdv.Append("<tr>");
                            strdv.Append("<td colspan='3' style='background-image:url(../images/TransportIdCard/TransportIdCard_06.jpg);width:400px; height:35px; background-repeat:no-repeat; vertical-align:bottom;' ><img id='myBarCode' src='barcode.aspx?code=" + dr["Rollno"].ToString() + "' /></td>");
                            strdv.Append("</tr>");
                            strdv.Append("<tr>");
                            strdv.Append("<td colspan='3' style='background-image:url(../images/TransportIdCard/TransportIdCard_07.jpg); width:400px; height:14px; background-repeat:no-repeat;'></td>");
                            strdv.Append("</tr>");
                            strdv.Append("</table>");
                        }

                        j = j + 1;
                    }
                    else
                    {
                        strdv.Append("&nbsp;");
                    }
                    strdv.Append("</td>");
                }
                strdv.Append("</tr>");
            }

            strdv.Append("</table>");
            strdv.Append("</div><br/>");
        }
        return strdv.ToString();
    }
    /// <summary>
    /// Returns "Error while getting data" for a null table, "No data found" for an empty one, and
    /// otherwise the course-card builder's result. GenerateIdCards only calls it with at least one
    /// row.
    /// </summary>
    private string generateStudentIdCards(DataTable _dtStudentOrFacultyDetails, string Course)
    {

        string str = string.Empty;
        if (_dtStudentOrFacultyDetails != null)
        {
            if (_dtStudentOrFacultyDetails.Rows.Count > 0)
            {
                // Hands off to the PDF builder with 0 as its course id, so the card shows only the
                // course named in each row.
                str = GenerateEnggStudentsIDCards(_dtStudentOrFacultyDetails, 0);
            }
            else
            {
                str = "No data found";
            }
        }
        else
        {
            str = "Error while getting data";
        }
        return str;
    }

    /// <summary>
    /// Returns a room select for the chosen hostel. A hostelId of 0 or less, as sent by the "-All-"
    /// entry, returns just the "-All-" option without a database call.
    /// </summary>
    [AjaxMethod()]
    public string FillRooms(int hostelId)
    {
        StringBuilder strHR = new StringBuilder();
        strHR.Append("<select id='ddlRoom'>");
        strHR.Append("<option value='0'>-All-</option>");
        // A null room table is also treated as "no rooms", giving the same single-option list.
        if (hostelId > 0)
        {
            objStores = new CAPStoresDAL();
            DataTable dtRooms = objStores.GetHostelRooms(hostelId);
            if (dtRooms != null)
            {
                foreach (DataRow drr in dtRooms.Rows)
                {
                    // Room number serves as both option value and text. GenerateIdCards later
                    // receives that value as roomNo.
                    strHR.Append("<option value='" + drr["roomno"].ToString() + "'>" + drr["roomno"].ToString() + "</option>");
                }
            }
        }
        strHR.Append("</select>");
        return strHR.ToString();
    }

    /// <summary>
    /// Returns a halt select for the chosen route. It works like FillRooms: value 0 or less, or a
    /// null table, gives only the "-All-" option.
    /// </summary>
    [AjaxMethod()]
    public string FillHalts(int routeId)
    {
        StringBuilder strR = new StringBuilder();
        strR.Append("<select id='ddlHalt'>");
        strR.Append("<option value='0'>-All-</option>");
        if (routeId > 0)
        {
            objStores = new CAPStoresDAL();
            DataTable dtHalts = objStores.GetHaltsByRoute(routeId);
            if (dtHalts != null)
            {
                foreach (DataRow drr in dtHalts.Rows)
                {
                    // Option values are halt ids and option texts are halt names; the selected id
                    // reaches GenerateIdCards as haltId.
                    strR.Append("<option value='" + drr["haltid"].ToString() + "'>" + drr["halt"].ToString() + "</option>");
                }
            }
        }

        strR.Append("</select>");

        return strR.ToString();
    }




    /// <summary>
    /// Writes one course ID card per row into a single PDF and returns "success" or the first
    /// exception message. On success the file path goes into session under "filename".
    /// </summary>
    private string GenerateEnggStudentsIDCards(DataTable DtStudents, int CourseId)
    {
        string Message = string.Empty;
        // Page size is 762 by 484.5 points with zero margins, so the table below can use the full
        // width and absolute positions start at the page corner.
        Document document = new Document(new Rectangle(762, 484.5f), 0, 0, 0, 0);
        Font font1 = FontFactory.GetFont("Times-Roman", 24, Font.BOLD, BaseColor.Black);
        Font font2 = FontFactory.GetFont("Times-Roman", 28, Font.BOLD, BaseColor.Magenta);
        Font font3 = FontFactory.GetFont("Times-Roman", 30, Font.BOLD, BaseColor.Red);
        Font font4 = FontFactory.GetFont("Arial", 24, Font.BOLD, BaseColor.Blue);
        Font font5 = FontFactory.GetFont("Times-Roman", 22, Font.BOLD, BaseColor.Red);
        Font font6 = FontFactory.GetFont("Times-Roman", 26, Font.BOLD, BaseColor.Black);
        // TempPhotos under the application root holds both the PDF and the per-row barcode GIFs.
        string DestinationPath = Server.MapPath("~/TempPhotos/");
        // The session id in the name gives each session its own file; repeated calls in one
        // session overwrite it because FileMode.Create truncates.
        string FilePath = DestinationPath + "\\idcardengg_" + Session.SessionID + ".pdf";

        // The using block disposes the stream after the finally below has closed the document.
        // That order lets iText flush the last page before the file is released.
        using (FileStream stream = new FileStream(FilePath, FileMode.Create))
        {
            PdfWriter PDFWriter = PdfWriter.GetInstance(document, stream);
            document.Open();
            PdfContentByte cb = PDFWriter.DirectContent;
            try
            {
                foreach (DataRow dr in DtStudents.Rows)
                {
                    // Each row starts a new page, so a table of n rows yields an n-page PDF.
                    document.NewPage();


                    // The background image is scaled to fit the page, keeping its aspect ratio. It
                    // is placed at absolute (0,0), the bottom-left corner in PDF coordinates, and
                    // marked UNDERLYING so the table text draws on top.
                    Image GIF = Image.GetInstance(Server.MapPath("~//images/StudentIdCard/student.png"));
                    PdfPCell celll = new PdfPCell(GIF);
                    celll.Border = 0;
                    celll.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                    GIF.ScaleToFit(762, 484.5f);
                    GIF.Alignment = Image.UNDERLYING;
                    GIF.SetAbsolutePosition(0, 0);
                    document.Add(GIF);

                    // Relative column widths sum to 744.7 and are scaled to the locked total of
                    // 762. For example, the first column becomes 66 × 762 / 744.7 ≈ 67.5 points.
                    // Cells fill this grid left to right, row by row, skipping slots held by
                    // earlier rowspans, so adding or dropping one cell shifts every later cell.
                    PdfPTable tblIDCard = new PdfPTable(new float[] { 66, 227.2f, 51, 337.5f, 63 });
                    tblIDCard.LockedWidth = true;
                    tblIDCard.TotalWidth = 762;
                    tblIDCard.DefaultCell.Border = 0;
                    tblIDCard.DefaultCell.Padding = 0;
                    PdfPCell cell = new PdfPCell(new Phrase(string.Empty));
                    cell = new PdfPCell(new Phrase(string.Empty, font1));
                    cell.Border = 0;
                    cell.Colspan = 2;
                    tblIDCard.AddCell(cell);
                    cell = new PdfPCell(new Phrase(string.Empty, font1));
                    cell.Border = 0;
                    cell.Colspan = 2;
                    cell.FixedHeight = 30;
                    tblIDCard.AddCell(cell);
                    // Convert.ToInt16 throws on DBNull or on a value outside the Int16 range. The
                    // exception is caught below and its message becomes the return value, leaving
                    // the PDF incomplete.
                    int joinedBatch = Convert.ToInt16(dr["joinedbatch"]);
                    int acBatch = Convert.ToInt16(dr["acadamicbatch"]);
                    // Shows the joined batch and the end year. For example, joinedbatch 2019,
                    // acadamicbatch 2019 and noofyears 4 give "2019 - 2023".
                    cell = new PdfPCell(new Phrase((joinedBatch).ToString() + " - " + Convert.ToString(acBatch + Convert.ToInt16(dr["noofyears"])), font3));
                    cell.Border = 0;
                    // Rotated 90 degrees and spanning nine rows, this cell runs vertically down
                    // the last column beside the stacked rows that follow.
                    cell.Rotation = 90;
                    cell.HorizontalAlignment = 6;
                    cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                    cell.Rowspan = 9;
                    tblIDCard.AddCell(cell);

                    cell = new PdfPCell(new Phrase(string.Empty, font1));
                    cell.Border = 0;
                    cell.Colspan = 2;
                    tblIDCard.AddCell(cell);
                    cell = new PdfPCell(new Phrase(string.Empty, font1));
                    cell.Border = 0;
                    cell.Colspan = 2;
                    cell.FixedHeight = 31.5f;
                    tblIDCard.AddCell(cell);


                    cell = new PdfPCell(new Phrase(string.Empty, font1));
                    cell.Border = 0;
                    cell.Colspan = 2;
                    tblIDCard.AddCell(cell);
                    cell = new PdfPCell(new Phrase(string.Empty, font1));
                    cell.Border = 0;
                    cell.Colspan = 2;
                    cell.FixedHeight = 27.75f;
                    tblIDCard.AddCell(cell);

                    //Course
                    cell = new PdfPCell(new Phrase(string.Empty, font1));
                    cell.Border = 0;
                    cell.Colspan = 2;
                    tblIDCard.AddCell(cell);
                    cell = new PdfPCell(new Phrase(string.Empty, font1));
                    cell.Border = 0;
                    cell.Colspan = 2;
                    cell.FixedHeight = 52.5f;
                    tblIDCard.AddCell(cell);
                    cell = new PdfPCell(new Phrase(string.Empty, font1));
                    cell.Border = 0;
                    tblIDCard.AddCell(cell);
                    // Course and branch cells are each preceded by a blank cell in the first
                    // column. That blank pushes the text into the second column.
                    cell = new PdfPCell(new Phrase("  " + dr["course"].ToString(), font6));
                    cell.Border = 0;
                    cell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                    cell.VerticalAlignment = PdfPCell.ALIGN_BOTTOM;
                    tblIDCard.AddCell(cell);
                    //RollNo
                    cell = new PdfPCell(new Phrase(dr["rollno"].ToString(), font3));
                    cell.Border = 0;
                    cell.Colspan = 2;
                    cell.FixedHeight = 35f;
                    cell.VerticalAlignment = PdfPCell.ALIGN_BOTTOM;
                    tblIDCard.AddCell(cell);
                    //Branch
                    cell = new PdfPCell(new Phrase(string.Empty, font1));
                    cell.Border = 0;
                    tblIDCard.AddCell(cell);
                    cell = new PdfPCell(new Phrase("  " + dr["branch"].ToString(), font2));
                    cell.Border = 0;
                    cell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                    cell.VerticalAlignment = PdfPCell.ALIGN_BOTTOM;
                    tblIDCard.AddCell(cell);
                    //Name
                    cell = new PdfPCell(new Phrase((dr["studentname"]).ToString(), font4));
                    cell.Border = 0;
                    cell.Colspan = 2;
                    cell.FixedHeight = 28.5f;
                    cell.VerticalAlignment = PdfPCell.ALIGN_BOTTOM;
                    tblIDCard.AddCell(cell);
                    //Empty
                    cell = new PdfPCell(new Phrase(string.Empty, font1));
                    cell.Border = 0;
                    cell.Colspan = 2;
                    cell.FixedHeight = 28.5f;
                    tblIDCard.AddCell(cell);

                    //DOB
                    PdfPTable tblTemp = new PdfPTable(new float[] { 51, 337 });
                    //Row 0
                    cell = new PdfPCell(new Phrase(string.Empty, font1));
                    cell.Border = 0;
                    tblTemp.AddCell(cell);
                    // The dob value is printed as the ToString of the column, so its format
                    // depends on the column type and culture.
                    cell = new PdfPCell(new Phrase("D.O.B: " + dr["dob"].ToString(), font1));
                    cell.Border = 0;
                    tblTemp.AddCell(cell);
                    //DOB Over
                    //Row 1
                    cell = new PdfPCell(new Phrase(string.Empty, font1));
                    cell.Border = 0;
                    tblTemp.AddCell(cell);

                    Chunk cTemp = new Chunk("Blood Group: ", font1);
                    Chunk cTemp2 = new Chunk(dr["bloodgroup"].ToString(), font5);
                    Paragraph pTemp = new Paragraph();
                    pTemp.Add(cTemp);
                    pTemp.Add(cTemp2);
                    cell = new PdfPCell(pTemp);
                    cell.Border = 0;
                    tblTemp.AddCell(cell);
                    cell = new PdfPCell(new Phrase(string.Empty, font1));
                    cell.Border = 0;
                    tblTemp.AddCell(cell);
                    // Father's mobile number is preferred; the mother's number is used only when
                    // the father's is an empty string.
                    cell = new PdfPCell(new Phrase("Phone No:" + (dr["fathermobilenumber"].ToString() == string.Empty ? dr["mothermobilenumber"].ToString() : dr["fathermobilenumber"].ToString()), font1));
                    cell.Border = 0;
                    tblTemp.AddCell(cell);

                    // The nested table of date of birth, blood group and phone spans two columns
                    // and two rows of the outer grid. Its 51/337 split mirrors the 51 and 337.5
                    // widths of columns three and four.
                    cell = new PdfPCell(tblTemp);
                    cell.Border = 0;
                    cell.Colspan = 2;
                    cell.Rowspan = 2;
                    tblIDCard.AddCell(cell);

                    cell = new PdfPCell(new Phrase(string.Empty, font1));
                    cell.Border = 0;
                    // The 46.5-point blank cell sets the height of the row in which the photo cell
                    // begins.
                    cell.FixedHeight = 46.5f;
                    tblIDCard.AddCell(cell);
                    //Photo
                    string CreatedPath;
                    General objPath = new General();
                    // The photo path comes from General.RetunStudentPhotoPathPDF.
                    // Image.GetInstance throws if the file cannot be read, which ends the loop
                    // through the catch below.
                    CreatedPath = objPath.RetunStudentPhotoPathPDF(dr["rollno"].ToString(), dr["studentid"].ToString());
                    GIF = Image.GetInstance(CreatedPath);
                    GIF.ScaleAbsolute(163.5f, 222);
                    // The true flag scales the image to fit the cell, so the fitted size, not only
                    // the ScaleAbsolute size, decides what appears. The photo spans six rows.
                    celll = new PdfPCell(GIF, true);
                    celll.Rowspan = 6;
                    celll.Border = 0;
                    celll.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                    celll.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                    tblIDCard.AddCell(celll);

                    //Hostel/Transport
                    if (dr["halt"].ToString() != string.Empty)
                    {
                        // A non-empty halt takes priority: the transport icon and halt name are
                        // shown. Hostel details appear only when halt is empty.
                        cell = new PdfPCell(new Phrase(string.Empty, font1));
                        cell.Border = 0;
                        tblIDCard.AddCell(cell);
                        // Icon paths come from General.GetImagePath rather than Server.MapPath,
                        // unlike the background image.
                        string ImagePath = General.GetImagePath("images/StudentIdCard", "transport_icon.jpg");
                        GIF = Image.GetInstance(ImagePath);
                        cell = new PdfPCell(GIF);
                        cell.Border = 0;
                        cell.FixedHeight = 41.25f;
                        tblIDCard.AddCell(cell);
                        cell = new PdfPCell(new Phrase("  " + dr["halt"].ToString(), font5));
                        cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                        cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                        cell.Border = 0;
                        tblIDCard.AddCell(cell);
                    }
                    else
                    {
                        cell = new PdfPCell(new Phrase(string.Empty, font1));
                        cell.Border = 0;
                        tblIDCard.AddCell(cell);
                        // With no hostel name, an empty phrase takes the icon's place, so the same
                        // number of cells is added and the grid stays aligned.
                        if (dr["hostelname"].ToString() != string.Empty)
                        {
                            string ImagePath = General.GetImagePath("images/StudentIdCard", "hostel_icon.jpg");
                            GIF = Image.GetInstance(ImagePath);
                            cell = new PdfPCell(GIF);

                        }
                        else
                        {
                            cell = new PdfPCell(new Phrase(string.Empty, font1));
                        }
                        cell.Border = 0;
                        cell.FixedHeight = 41.25f;
                        tblIDCard.AddCell(cell);
                        string Gender = dr["gender"].ToString().ToUpper();
                        // The hostel name cell spans two columns. In the halt branch, the icon and
                        // halt text take one column each.
                        cell = new PdfPCell(new Phrase(dr["hostelname"].ToString(), font5));
                        cell.Colspan = 2;
                        cell.Border = 0;
                        cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                        cell.FixedHeight = 36.75f;
                        tblIDCard.AddCell(cell);

                    }


                    cell = new PdfPCell(new Phrase(string.Empty, font1));
                    cell.Border = 0;
                    // Fixed 93-point height matches the barcode and filler cells that follow,
                    // giving the barcode row one uniform height.
                    cell.FixedHeight = 93f;
                    tblIDCard.AddCell(cell);
                    //Barcode
                    iTextSharp.text.pdf.Barcode128 code128 = new Barcode128();
                    // CODE128 with Extended on allows the full character set. X is the narrow bar
                    // width, and a null Font draws the bars without human-readable text.
                    code128.CodeType = Barcode.CODE128;
                    code128.N = 1.5f;
                    code128.X = 2f;
                    code128.Extended = true;
                    code128.StartStopText = false;

                    code128.Code = dr["rollno"].ToString();
                    code128.Font = null;
                    // Converts the iText barcode drawing into raster form: it is encoded to PNG
                    // bytes with SkiaSharp, then loaded into a System.Drawing Bitmap.
                    Bitmap bm = new Bitmap(new MemoryStream(code128.CreateDrawingImage(System.Drawing.Color.Black, System.Drawing.Color.White).Encode(SkiaSharp.SKEncodedImageFormat.Png, 100).ToArray()));
                    // The barcode is saved as a GIF named after the roll number. Two rows with the
                    // same roll number write the same file, and the later write replaces the
                    // earlier one.
                    bm.Save(DestinationPath + dr["rollno"].ToString() + ".gif", System.Drawing.Imaging.ImageFormat.Gif);
                    GIF = Image.GetInstance(DestinationPath + "\\" + dr["rollno"].ToString() + ".gif");
                    // Scaling to 300 percent only sets the preferred size; the cell below is
                    // created with fit enabled, so the cell width limits the final size.
                    GIF.ScalePercent(300);
                    PdfPTable tblBarcode = new PdfPTable(1);
                    cell = new PdfPCell(GIF, true);
                    cell.Border = 0;
                    cell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                    tblBarcode.AddCell(cell);

                    // Wrapping the barcode in a one-column table lets it be centred both ways
                    // inside a 93-point cell spanning two columns.
                    cell = new PdfPCell(tblBarcode);
                    cell.Border = 0;
                    cell.FixedHeight = 93f;
                    cell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                    cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                    cell.Colspan = 2;
                    tblIDCard.AddCell(cell);
                    cell = new PdfPCell(new Phrase("", font1));
                    cell.Border = 0;
                    cell.FixedHeight = 93f;
                    tblIDCard.AddCell(cell);
                    cell = new PdfPCell(new Phrase("", font1));
                    cell.FixedHeight = 20f;
                    cell.Border = 0;
                    tblIDCard.AddCell(cell);
                    cell = new PdfPCell(new Phrase("", font1));
                    cell.Colspan = 3;
                    cell.FixedHeight = 20f;
                    cell.Border = 0;
                    tblIDCard.AddCell(cell);

                    // The table is added after the underlying background, so it prints over the
                    // image on the same page.
                    document.Add(tblIDCard);
                }
            }
            catch (Exception e)
            {
                // Only the message is kept. The finally still closes the document, so pages
                // already added remain in the file, but the session path is not updated.
                Message = e.Message;
            }
            finally
            {
                // Close finalises the PDF structure. It must run before the using block disposes
                // the stream, or the file would lack its trailer.
                document.Close();
                if (Message == string.Empty)
                {
                    Message = "success";
                    HttpContext.Current.Session["filename"] = FilePath;
                }
            }
        }
        // "success" tells the caller the file is complete; any other non-empty text is an
        // exception message.
        return Message;
    }

    /// <summary>
    /// Builds transport cards as a PDF, one page per row, with a photo on the left, six label/value
    /// rows and a rotated ValidUntil cell on the right. It returns "success" or an exception
    /// message, like the course-card builder.
    /// </summary>
    private string GenerateTransportIDCards(DataTable DtStudents, string ValidUntil)
    {
        string Message = string.Empty;
        Document document = new Document(new Rectangle(762, 484.5f), 0, 0, 0, 0);
        // RegisterDirectories lets FontFactory find fonts installed on the server, in addition to
        // its built-in names.
        FontFactory.RegisterDirectories();
        Font font1 = FontFactory.GetFont("Times-Roman", 24, Font.BOLD, BaseColor.Black);
        Font font2 = FontFactory.GetFont("Times-Roman", 28, Font.BOLD, BaseColor.Magenta);
        Font font3 = FontFactory.GetFont("Times-Roman", 30, Font.BOLD, BaseColor.Red);
        Font font4 = FontFactory.GetFont("Arial", 24, Font.BOLD, BaseColor.Blue);
        Font font5 = FontFactory.GetFont("Times-Roman", 24, Font.BOLD, BaseColor.Red);
        Font font6 = FontFactory.GetFont("Times-Roman", 26, Font.BOLD, BaseColor.Black);
        Font font7 = FontFactory.GetFont("Times-Roman", 18, Font.BOLD, BaseColor.Black);

        string DestinationPath = Server.MapPath("~/TempPhotos/");
        // The file name is fixed, so every call, from any session, writes to the same
        // transportcard.pdf.
        string FilePath = DestinationPath + "\\transportcard.pdf";

        // The stream is not in a using block. It is closed in the finally after document.Close,
        // but an exception thrown before the try leaves it open.
        FileStream stream = new FileStream(FilePath, FileMode.Create);
        PdfWriter PDFWriter = PdfWriter.GetInstance(document, stream);
        document.Open();
        PdfContentByte cb = PDFWriter.DirectContent;

        try
        {
            // Each row gives one page. The background is the same transport.jpg on every page,
            // scaled to fit the page and placed under the content.
            foreach (DataRow dr in DtStudents.Rows)
            {
                document.NewPage();
                Image GIF = Image.GetInstance(Server.MapPath("~//images/StudentIdCard/transport.jpg"));
                PdfPCell celll = new PdfPCell(GIF);
                celll.Border = 0;
                celll.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                GIF.ScaleToFit(762, 484.5f);
                GIF.Alignment = Image.UNDERLYING;
                GIF.SetAbsolutePosition(0, 0);
                document.Add(GIF);
                // Four relative widths summing to 751.75 are scaled to 762 points: photo, label,
                // value, and a narrow right column for the rotated text.
                PdfPTable tblIDCard = new PdfPTable(new float[] { 195, 100.25f, 394.25f, 62.25f });
                tblIDCard.LockedWidth = true;
                tblIDCard.TotalWidth = 762;
                tblIDCard.DefaultCell.Border = 0;
                tblIDCard.DefaultCell.Padding = 0;
                PdfPCell cell = new PdfPCell(new Phrase(string.Empty));
                cell = new PdfPCell(new Phrase(string.Empty, font3));
                cell.Border = 0;
                cell.Colspan = 4;
                // A 166.5-point blank row across all four columns pushes the photo and fields down
                // below the card's header area.
                cell.FixedHeight = 166.5f;
                tblIDCard.AddCell(cell);

                General objPath = new General();
                string CreatedPath;
                // Photo lookup uses the roll number and student id. It is sized to 161.5 by 198
                // points, and this cell is created without the fit flag.
                CreatedPath = objPath.RetunStudentPhotoPathPDF(dr["rollno"].ToString(), dr["studentid"].ToString());
                GIF = Image.GetInstance(CreatedPath);
                GIF.ScaleAbsolute(161.5f, 198);
                celll = new PdfPCell(GIF);
                celll.Border = 0;
                celll.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                celll.HorizontalAlignment = PdfPCell.ALIGN_CENTER;

                // Photo and rotated cell each span six rows, matching the six label/value pairs:
                // ID, Name, Stage, Route, Mobile and Ac Year.
                celll.Rowspan = 6;
                tblIDCard.AddCell(celll);

                cell = new PdfPCell(new Phrase("ID:", font1));
                cell.Border = 0;
                cell.FixedHeight = 40;
                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                tblIDCard.AddCell(cell);

                cell = new PdfPCell(new Phrase(dr["rollno"].ToString(), font3));
                cell.Border = 0;
                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                cell.FixedHeight = 40;
                tblIDCard.AddCell(cell);

                Chunk cTemp = new Chunk("", font7);
                // The first chunk is empty, so only ValidUntil, in the red font, appears in the
                // cell. GenerateIdCards passes an empty string.
                Chunk cTemp2 = new Chunk(ValidUntil, font5);
                Phrase pTemp = new Phrase();
                pTemp.Add(cTemp);
                pTemp.Add(cTemp2);
                celll = new PdfPCell(pTemp);
                celll.Border = 0;
                celll.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                celll.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                // Rotation of 90 degrees turns the text to run vertically down the right-hand
                // column.
                celll.Rotation = 90;
                celll.Rowspan = 6;
                tblIDCard.AddCell(celll);
                cell = new PdfPCell(new Phrase("Name:", font1));
                cell.Border = 0;
                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                cell.FixedHeight = 40;

                tblIDCard.AddCell(cell);
                string name = dr["studentname"].ToString();
                cell = new PdfPCell(new Phrase((name), font4));
                cell.Border = 0;
                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                cell.FixedHeight = 40;
                tblIDCard.AddCell(cell);

                cell = new PdfPCell(new Phrase("Stage:", font1));
                cell.Border = 0;
                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                cell.FixedHeight = 35;

                tblIDCard.AddCell(cell);
                string halt = dr["halt"].ToString();
                cell = new PdfPCell(new Phrase((halt), font5));
                cell.Border = 0;
                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                cell.FixedHeight = 35;
                tblIDCard.AddCell(cell);

                cell = new PdfPCell(new Phrase("Route:", font1));
                cell.Border = 0;
                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                cell.FixedHeight = 38.25f;

                tblIDCard.AddCell(cell);
                string routeno = dr["routeno"].ToString();
                cell = new PdfPCell(new Phrase((routeno), font1));
                cell.Border = 0;
                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                cell.FixedHeight = 38.25f;
                tblIDCard.AddCell(cell);

                cell = new PdfPCell(new Phrase("Mobile:", font1));
                cell.Border = 0;
                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                cell.FixedHeight = 40;

                tblIDCard.AddCell(cell);
                // Uses the same fallback as the course card: the father's number unless it is an
                // empty string, then the mother's.
                string mobile = dr["fathermobilenumber"].ToString() == string.Empty ? dr["mothermobilenumber"].ToString() : dr["fathermobilenumber"].ToString();
                cell = new PdfPCell(new Phrase((mobile), font1));
                cell.Border = 0;
                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                cell.FixedHeight = 40;
                tblIDCard.AddCell(cell);

                // Every card shows General.AcadamicYear, which is the same for all rows and not
                // taken from the row.
                string currentYear = General.AcadamicYear;
                cell = new PdfPCell(new Phrase("Ac Year:", font1));
                cell.Border = 0;
                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                cell.FixedHeight = 38.25f;
                tblIDCard.AddCell(cell);
                cell = new PdfPCell(new Phrase(currentYear, font1));
                cell.Border = 0;
                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                cell.FixedHeight = 38.25f;
                tblIDCard.AddCell(cell);

                // The barcode keeps the default font, so, unlike the course and staff cards,
                // human-readable text can appear under the bars.
                iTextSharp.text.pdf.Barcode128 code128 = new Barcode128();
                code128.CodeType = Barcode.CODE128;
                code128.Code = dr["rollno"].ToString();
                // The Bitmap is not disposed in this loop, while the hostel builder calls Dispose
                // after saving.
                Bitmap bm = new Bitmap(new MemoryStream(code128.CreateDrawingImage(System.Drawing.Color.Black, System.Drawing.Color.White).Encode(SkiaSharp.SKEncodedImageFormat.Png, 100).ToArray()));

                bm.Save(DestinationPath + dr["rollno"].ToString() + ".gif", System.Drawing.Imaging.ImageFormat.Gif);
                GIF = Image.GetInstance(DestinationPath + "\\" + dr["rollno"].ToString() + ".gif");
                GIF.ScalePercent(300);
                // A 500/262 nested table keeps the barcode in the left part of the bottom row,
                // with an empty cell filling the rest.
                PdfPTable tblBarcode = new PdfPTable(new float[] { 500, 262 });
                cell = new PdfPCell(GIF);
                cell.Border = 0;
                cell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                tblBarcode.AddCell(cell);
                cell = new PdfPCell(new Phrase(string.Empty, font2));
                cell.Border = 0;
                tblBarcode.AddCell(cell);

                cell = new PdfPCell(tblBarcode);
                cell.Border = 0;
                cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                // Spanning all four columns, this bottom row comes after the six spanned rows are
                // complete.
                cell.Colspan = 4;
                tblIDCard.AddCell(cell);

                document.Add(tblIDCard);
            }
        }
        catch (Exception e)
        {
            Message = e.Message;
        }
        finally
        {
            // The document is closed before the stream, so iText writes the trailer while the
            // stream is still open.
            document.Close();
            stream.Close();
            if (Message == string.Empty)
            {
                Message = "success";
                HttpContext.Current.Session["filename"] = FilePath;
            }
        }
        return Message;
    }

    /// <summary>
    /// Builds hostel cards as a PDF with the same layout as the transport builder. The Stage and
    /// Route rows are replaced by Hostel and Room.
    /// </summary>
    private string GenerateHostelIDCards(DataTable DtStudents, string ValidUntil)
    {
        string Message = string.Empty;
        Document document = new Document(new Rectangle(762, 484.5f), 0, 0, 0, 0);
        FontFactory.RegisterDirectories();
        Font font1 = FontFactory.GetFont("Times-Roman", 24, Font.BOLD, BaseColor.Black);
        Font font2 = FontFactory.GetFont("Times-Roman", 28, Font.BOLD, BaseColor.Magenta);
        Font font3 = FontFactory.GetFont("Times-Roman", 30, Font.BOLD, BaseColor.Red);
        Font font4 = FontFactory.GetFont("Arial", 24, Font.BOLD, BaseColor.Blue);
        Font font5 = FontFactory.GetFont("Times-Roman", 24, Font.BOLD, BaseColor.Red);
        Font font6 = FontFactory.GetFont("Times-Roman", 26, Font.BOLD, BaseColor.Black);
        Font font7 = FontFactory.GetFont("Times-Roman", 18, Font.BOLD, BaseColor.Black);

        string DestinationPath = Server.MapPath("~/TempPhotos/");
        // Also a fixed name, hostelcard.pdf, shared across calls and sessions.
        string FilePath = DestinationPath + "\\hostelcard.pdf";

        FileStream stream = new FileStream(FilePath, FileMode.Create);
        PdfWriter PDFWriter = PdfWriter.GetInstance(document, stream);
        document.Open();
        PdfContentByte cb = PDFWriter.DirectContent;

        try
        {
            // Each row gives one page, with the same background, grid widths, spacer height and
            // six-row photo span as the transport cards.
            foreach (DataRow dr in DtStudents.Rows)
            {
                document.NewPage();
                Image GIF = Image.GetInstance(Server.MapPath("~//images/StudentIdCard/transport.jpg"));
                PdfPCell celll = new PdfPCell(GIF);
                celll.Border = 0;
                celll.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                GIF.ScaleToFit(762, 484.5f);
                GIF.Alignment = Image.UNDERLYING;
                GIF.SetAbsolutePosition(0, 0);
                document.Add(GIF);
                PdfPTable tblIDCard = new PdfPTable(new float[] { 195, 100.25f, 394.25f, 62.25f });
                tblIDCard.LockedWidth = true;
                tblIDCard.TotalWidth = 762;
                tblIDCard.DefaultCell.Border = 0;
                tblIDCard.DefaultCell.Padding = 0;
                PdfPCell cell = new PdfPCell(new Phrase(string.Empty));
                cell = new PdfPCell(new Phrase(string.Empty, font3));
                cell.Border = 0;
                cell.Colspan = 4;
                cell.FixedHeight = 166.5f;
                tblIDCard.AddCell(cell);

                General objPath = new General();
                string CreatedPath;
                CreatedPath = objPath.RetunStudentPhotoPathPDF(dr["rollno"].ToString(), dr["studentid"].ToString());
                GIF = Image.GetInstance(CreatedPath);
                GIF.ScaleAbsolute(161.5f, 198);
                celll = new PdfPCell(GIF);
                celll.Border = 0;
                celll.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                celll.HorizontalAlignment = PdfPCell.ALIGN_CENTER;

                celll.Rowspan = 6;
                tblIDCard.AddCell(celll);

                cell = new PdfPCell(new Phrase("ID:", font1));
                cell.Border = 0;
                cell.FixedHeight = 40;
                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                tblIDCard.AddCell(cell);

                cell = new PdfPCell(new Phrase(dr["rollno"].ToString(), font3));
                cell.Border = 0;
                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                cell.FixedHeight = 40;
                tblIDCard.AddCell(cell);

                Chunk cTemp = new Chunk("", font7);
                Chunk cTemp2 = new Chunk(ValidUntil, font5);
                Phrase pTemp = new Phrase();
                pTemp.Add(cTemp);
                pTemp.Add(cTemp2);
                celll = new PdfPCell(pTemp);
                celll.Border = 0;
                celll.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                celll.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                celll.Rotation = 90;
                celll.Rowspan = 6;
                tblIDCard.AddCell(celll);
                cell = new PdfPCell(new Phrase("Name:", font1));
                cell.Border = 0;
                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                cell.FixedHeight = 40;

                tblIDCard.AddCell(cell);
                string name = dr["studentname"].ToString();
                cell = new PdfPCell(new Phrase((name), font4));
                cell.Border = 0;
                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                cell.FixedHeight = 40;
                tblIDCard.AddCell(cell);

                cell = new PdfPCell(new Phrase("Hostel:", font1));
                cell.Border = 0;
                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                cell.FixedHeight = 35;

                tblIDCard.AddCell(cell);
                // Hostel name sits in the value column; it is empty text when the row has no
                // hostel.
                string hostelName = dr["hostelname"].ToString();
                cell = new PdfPCell(new Phrase((hostelName), font5));
                cell.Border = 0;
                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                cell.FixedHeight = 35;
                tblIDCard.AddCell(cell);

                cell = new PdfPCell(new Phrase("Room:", font1));
                cell.Border = 0;
                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                cell.FixedHeight = 38.25f;

                tblIDCard.AddCell(cell);
                // Room number comes from the row's roomno column and is printed as it is.
                string roomNo = dr["roomno"].ToString();
                cell = new PdfPCell(new Phrase((roomNo), font1));
                cell.Border = 0;
                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                cell.FixedHeight = 38.25f;
                tblIDCard.AddCell(cell);

                cell = new PdfPCell(new Phrase("Mobile:", font1));
                cell.Border = 0;
                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                cell.FixedHeight = 40;

                tblIDCard.AddCell(cell);
                string mobile = dr["fathermobilenumber"].ToString() == string.Empty ? dr["mothermobilenumber"].ToString() : dr["fathermobilenumber"].ToString();
                cell = new PdfPCell(new Phrase((mobile), font1));
                cell.Border = 0;
                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                cell.FixedHeight = 40;
                tblIDCard.AddCell(cell);

                string currentYear = General.AcadamicYear;
                cell = new PdfPCell(new Phrase("Ac Year:", font1));
                cell.Border = 0;
                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                cell.FixedHeight = 38.25f;
                tblIDCard.AddCell(cell);
                cell = new PdfPCell(new Phrase(currentYear, font1));
                cell.Border = 0;
                cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                cell.FixedHeight = 38.25f;
                tblIDCard.AddCell(cell);

                iTextSharp.text.pdf.Barcode128 code128 = new Barcode128();
                code128.CodeType = Barcode.CODE128;
                code128.Code = dr["rollno"].ToString();
                Bitmap bm = new Bitmap(new MemoryStream(code128.CreateDrawingImage(System.Drawing.Color.Black, System.Drawing.Color.White).Encode(SkiaSharp.SKEncodedImageFormat.Png, 100).ToArray()));

                bm.Save(DestinationPath + dr["rollno"].ToString() + ".gif", System.Drawing.Imaging.ImageFormat.Gif);
                // The Bitmap is released after the GIF is written, before the file is reopened by
                // Image.GetInstance.
                bm.Dispose();
                GIF = Image.GetInstance(DestinationPath + "\\" + dr["rollno"].ToString() + ".gif");
                GIF.ScalePercent(300);
                PdfPTable tblBarcode = new PdfPTable(new float[] { 500, 262 });
                cell = new PdfPCell(GIF);
                cell.Border = 0;
                cell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                tblBarcode.AddCell(cell);
                cell = new PdfPCell(new Phrase(string.Empty, font2));
                cell.Border = 0;
                tblBarcode.AddCell(cell);

                cell = new PdfPCell(tblBarcode);
                cell.Border = 0;
                cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                cell.Colspan = 4;
                tblIDCard.AddCell(cell);

                document.Add(tblIDCard);
            }
        }
        catch (Exception e)
        {
            Message = e.Message;
        }
        finally
        {
            document.Close();
            stream.Close();
            if (Message == string.Empty)
            {
                Message = "success";
                HttpContext.Current.Session["filename"] = FilePath;
            }
        }
        return Message;
    }

    /// <summary>
    /// Builds staff ID cards in portrait pages of 478.5 by 760 points, one per employee row. It
    /// returns "success" or an exception message and stores the path in session on success.
    /// </summary>
    private string generateStaffIdCards(DataTable _dtStudentOrFacultyDetails)
    {
        string str = string.Empty;
        Document document = new Document(new Rectangle(478.5f, 760), 0, 0, 0, 0);
        FontFactory.RegisterDirectories();
        Font font1 = FontFactory.GetFont("Times-Roman", 24, Font.BOLD, BaseColor.Black);
        Font font2 = FontFactory.GetFont("Times-Roman", 24, Font.BOLD, BaseColor.Black);
        Font font3 = FontFactory.GetFont("Arial", 28, Font.BOLD, BaseColor.Blue);
        Font font4 = FontFactory.GetFont("Arial", 26, Font.BOLD, BaseColor.Red);
        Font font5 = FontFactory.GetFont("Times-Roman", 26, Font.BOLD, BaseColor.Red);
        Font font6 = FontFactory.GetFont("Times-Roman", 26, Font.BOLD, BaseColor.Black);
        Font font7 = FontFactory.GetFont("Arial", 26, Font.BOLD, BaseColor.Black);
        string DestinationPath = Server.MapPath("~/TempPhotos/");
        // The session id in the name separates the files of different sessions, as with the course
        // cards.
        string FilePath = DestinationPath + "\\idcardstaff_" + Session.SessionID + ".pdf";
        using (FileStream filestream = new FileStream(FilePath, FileMode.Create))
        {
            PdfWriter PDFWriter = PdfWriter.GetInstance(document, filestream);
            document.Open();
            PdfContentByte cb = PDFWriter.DirectContent;
            try
            {
                Bitmap bm;
                // One Bitmap variable is reused, reassigned for each employee's barcode.
                foreach (DataRow dr in _dtStudentOrFacultyDetails.Rows)
                {
                    document.NewPage();


                    Image GIF = Image.GetInstance(Server.MapPath("~//images/StudentIdCard/staff.png"));
                    PdfPCell celll = new PdfPCell(GIF);
                    celll.Border = 0;
                    celll.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                    GIF.ScaleToFit(478.5f, 760);
                    GIF.Alignment = Image.UNDERLYING;
                    GIF.SetAbsolutePosition(0, 0);
                    document.Add(GIF);

                    // Six relative widths summing to 457.2 are scaled to 478.5 points. The narrow
                    // 21-point column sits between the photo columns and the two right-hand
                    // columns.
                    PdfPTable tblIDCard = new PdfPTable(new float[] { 146.2f, 57, 56.25f, 21, 88.25f, 88.5f });
                    tblIDCard.LockedWidth = true;
                    tblIDCard.TotalWidth = 478.5f;
                    tblIDCard.DefaultCell.Border = 0;
                    tblIDCard.DefaultCell.Padding = 0;
                    PdfPCell cell = new PdfPCell(new Phrase(string.Empty));
                    cell = new PdfPCell(new Phrase(string.Empty, font1));
                    cell.Border = 0;
                    cell.Colspan = 6;
                    // A 135.75-point blank row spanning all six columns pushes the photo down
                    // below the card header.
                    cell.FixedHeight = 135.75f;
                    tblIDCard.AddCell(cell);

                    cell = new PdfPCell(new Phrase(string.Empty, font1));
                    cell.Border = 0;
                    // The first column's 231.75-point blank cell sets the height of the photo row
                    // and indents the photo from the left edge.
                    cell.FixedHeight = 231.75f;
                    tblIDCard.AddCell(cell);

                    General objPath = new General();
                    string CreatedPath;
                    // Photo path comes from General.RetunEmployeePhotoPathPDF using the employee
                    // code and id. It is scaled to 120.5 by 160 points.
                    CreatedPath = objPath.RetunEmployeePhotoPathPDF(dr["employeecode"].ToString(), dr["employeeid"].ToString());
                    GIF = Image.GetInstance(CreatedPath);
                    GIF.ScaleAbsolute(120.5f, 160);
                    cell = new PdfPCell(GIF);
                    cell.Border = 0;
                    cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                    cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                    // The photo spans columns two to five. The joined-year cell then fills the
                    // sixth column of the same row.
                    cell.Colspan = 4;
                    tblIDCard.AddCell(cell);

                    // The joined year is rotated 90 degrees in the last column, beside the photo.
                    cell = new PdfPCell(new Phrase(dr["joinedyear"].ToString(), font5));
                    cell.Rotation = 90;
                    cell.Border = 0;
                    cell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                    tblIDCard.AddCell(cell);

                    // Code, name, designation, department and date of birth each take a full-width
                    // row with its own fixed height. This stacks them at fixed vertical offsets
                    // under the photo.
                    cell = new PdfPCell(new Phrase((dr["employeecode"].ToString()), font3));
                    cell.Border = 0;
                    cell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                    cell.Colspan = 6;
                    cell.FixedHeight = 35.75f;
                    tblIDCard.AddCell(cell);

                    cell = new PdfPCell(new Phrase((dr["employeename"].ToString()), font4));
                    cell.Border = 0;
                    cell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                    cell.Colspan = 6;
                    cell.FixedHeight = 32.75f;
                    tblIDCard.AddCell(cell);
                    cell = new PdfPCell(new Phrase((dr["designation"].ToString()), font1));
                    cell.Border = 0;
                    cell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                    cell.Colspan = 6;
                    cell.FixedHeight = 36f;
                    tblIDCard.AddCell(cell);

                    Chunk cTemp = new Chunk("Dept: ", font5);
                    Chunk cTemp2 = new Chunk(dr["branch"].ToString(), font2);
                    Paragraph pTemp = new Paragraph();
                    pTemp.Add(cTemp);
                    pTemp.Add(cTemp2);
                    cell = new PdfPCell(pTemp);
                    cell.Border = 0;
                    cell.Colspan = 6;
                    cell.FixedHeight = 40f;
                    cell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                    tblIDCard.AddCell(cell);

                    cell = new PdfPCell(new Phrase("D.O.B: " + dr["dob"].ToString(), font1));
                    cell.Border = 0;
                    cell.Colspan = 6;
                    cell.FixedHeight = 31.5f;
                    cell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                    tblIDCard.AddCell(cell);
                    // A blank first-column cell with the same 48.5-point height indents the
                    // cellphone text, which spans the other five columns.
                    cell = new PdfPCell(new Phrase(string.Empty, font1));
                    cell.Border = 0;
                    cell.FixedHeight = 48.5f;

                    tblIDCard.AddCell(cell);
                    cell = new PdfPCell(new Phrase(dr["cellphone"].ToString(), font7));
                    cell.Border = 0;
                    cell.Colspan = 5;
                    cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                    cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                    cell.FixedHeight = 48.5f;
                    tblIDCard.AddCell(cell);

                    //Barcode
                    iTextSharp.text.pdf.Barcode128 code128 = new Barcode128();
                    // Font null removes the text under the bars; the code is the employee code.
                    code128.CodeType = Barcode.CODE128;
                    code128.Code = dr["employeecode"].ToString();
                    code128.Font = null;
                    bm = new Bitmap(new MemoryStream(code128.CreateDrawingImage(System.Drawing.Color.Black, System.Drawing.Color.White).Encode(SkiaSharp.SKEncodedImageFormat.Png, 100).ToArray()));
                    // The GIF is named after the employee code. The card cell below takes its
                    // image from CreateImageWithBarcode rather than from this file.
                    bm.Save(DestinationPath + dr["employeecode"].ToString() + ".gif", System.Drawing.Imaging.ImageFormat.Gif);
                    GIF = Image.GetInstance(DestinationPath + "\\" + dr["employeecode"].ToString() + ".gif");

                    GIF.ScalePercent(416);
                    // CreateImageWithBarcode renders the barcode as a template on the writer's
                    // direct content. It is scaled to 416 percent and then fitted into a
                    // 70-point-high cell spanning all six columns.
                    Image image = code128.CreateImageWithBarcode(cb, null, null);
                    image.ScalePercent(416);
                    cell = new PdfPCell(image, true);
                    cell.Border = 0;
                    cell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                    cell.Colspan = 6;
                    cell.FixedHeight = 70f;
                    tblIDCard.AddCell(cell);
                    // Leading spaces indent "Blood Group:" within its four-column cell. The
                    // remaining two columns are filled by an empty cell of the same height.
                    cTemp = new Chunk("       Blood Group: ", font1);
                    cTemp2 = new Chunk(dr["bloodgroup"].ToString(), font5);
                    pTemp = new Paragraph();
                    pTemp.Add(cTemp);
                    pTemp.Add(cTemp2);
                    cell = new PdfPCell(pTemp);
                    cell.Border = 0;
                    cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                    cell.VerticalAlignment = PdfPCell.ALIGN_MIDDLE;
                    cell.Colspan = 4;
                    cell.FixedHeight = 61.5f;
                    tblIDCard.AddCell(cell);
                    cell = new PdfPCell(new Phrase(string.Empty, font1));
                    cell.Border = 0;
                    cell.Colspan = 2;
                    cell.FixedHeight = 61.5f;
                    tblIDCard.AddCell(cell);
                    // The table is added after the underlying staff.png background, so the text
                    // prints over it.
                    document.Add(tblIDCard);
                }
            }
            catch (Exception e)
            {
                // An exception ends the loop; pages already added stay in the file, and the
                // session path is left unchanged.
                str = e.Message;
            }
            finally
            {
                document.Close();
                // Only an empty message counts as success, because str starts empty and is set
                // only by the catch.
                if (str == string.Empty)
                {
                    str = "success";
                    HttpContext.Current.Session["filename"] = FilePath;
                }
            }
        }
        // Returned as it is to GenerateIdCards, which appends it to the Ajax response.
        return str;
    }
    #endregion
}
