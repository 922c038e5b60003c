/*
 * Serves a student admission form and the Ajax calls its client script makes. On the first GET,
 * Page_Load fills the course, caste-category and seat-type dropdowns and registers the page type
 * so the [AjaxMethod] members can be called from the browser. Those methods return dependent
 * dropdowns as HTML text (branches and semesters, castes, hostels, rooms, locations), save the
 * personal, parent, address and academic sections through CAPAdminDAL, and look up, delete or show
 * students. An uploaded photo waits in TempPhotos under the name held in Session["imgFileName"].
 * UploadImages and GenerateThumbNail resize it into StudentPhotos, then the temp file is deleted
 * and the session key removed. ShowReportPDF writes a registration form PDF into TempPhotos and
 * records its path in Session["filename"].
 */
#region NameSpaces

using System;
using System.Data;
using Ajax;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using NsCAPDAL;
using System.Drawing;
using System.IO;
using System.Text;
using System.Collections.Generic;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Drawing.Imaging;
#endregion

public partial class Admissions_newadmission : System.Web.UI.Page
{
    #region Variables

    /// <summary>
    /// Admin data-access object. Every method that uses it assigns a new instance first, so no call
    /// depends on a value left by Page_Load or by another call.
    /// </summary>
    private CAPAdminDAL objDal;
    /// <summary>
    /// Stores data-access object. It is used only by the hostel and room lookups, and each of them
    /// creates it before use.
    /// </summary>
    private CAPStoresDAL objStores;

    /// <summary>
    /// Fixed pixel size of every stored student photo. GenerateThumbNail stretches the source to
    /// exactly 313 by 357 without keeping its aspect ratio. For example, a 626x714 upload shrinks
    /// to half in each direction, while a 1000x1000 upload is squeezed more horizontally than
    /// vertically.
    /// </summary>
    protected Size ThumbNailSize = new Size(313, 357);
    #endregion

    #region Methods
    /// <summary>
    /// Registers the Ajax proxy on every request, postbacks included. The dropdowns are bound only
    /// on the first GET because view state restores their items on postback. Rebinding on postback
    /// would reset the user's selections.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Admissions_newadmission));

        if (!IsPostBack)
        {
            // The optional "mode" query value is copied into a hidden field, where client script
            // can read it after load.
            if (Request.QueryString["mode"] != null)
            {
                hdnMode.Value = Request.QueryString["mode"];
            }

            objDal = new CAPAdminDAL();

            ddlCourse.DataTextField = "CourseName";
            ddlCourse.DataValueField = "CourseId";
            // Only the first element of what GetCourses(false) returns is bound. That element must
            // expose CourseName and CourseId columns for the text and value fields set above.
            ddlCourse.DataSource = objDal.GetCourses(false)[0];
            ddlCourse.DataBind();
            // Changing the course runs the client function _fillBranches. The server side
            // counterpart that builds branch and semester lists from a course id is FillBranches.
            ddlCourse.Attributes.Add("onchange", "_fillBranches()");

            ddlCategory.DataTextField = "CasteName";
            ddlCategory.DataValueField = "CasteId";
            DataTable dt = objDal.GetCastes();
            // Adds a row with CasteId 0 and text "-Select-" at index 0, so the first entry means
            // "no category chosen". NewRow requires the table returned by GetCastes to contain
            // both columns, or the assignments throw.
            DataRow dr = dt.NewRow();
            dr["CasteId"] = 0;
            dr["CasteName"] = "-Select-";
            dt.Rows.InsertAt(dr, 0);
            ddlCategory.DataSource = dt;
            ddlCategory.DataBind();
            // The handler receives the select element itself, so client code can read the chosen
            // category id.
            ddlCategory.Attributes.Add("onchange", "_fillCastes(this)");

            ddlSeat.DataTextField = "SeatType";
            ddlSeat.DataValueField = "SeatTypeValue";
            ddlSeat.DataSource = objDal.ShowSeatTypes();
            ddlSeat.DataBind();
            // The "-Select-" seat entry is inserted after DataBind, because DataBind replaces the
            // Items collection and an earlier insert would be lost. Its value "0" marks no seat
            // type chosen.
            ddlSeat.Items.Insert(0, new System.Web.UI.WebControls.ListItem("-Select-", "0"));

            // FindControl returns null when the master page has no server control with this id. In
            // that case no body onload handler is attached.
            HtmlGenericControl htmlControl = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (htmlControl != null)
            {
                htmlControl.Attributes.Add("onload", "_onBodyLoad()");
            }
        }
    }

    /// <summary>
    /// Returns two HTML select elements joined by a '~'. Branches come from table 0 and are headed
    /// by a "-Select-" option with value 0; semesters come from table 1 with no such entry. For
    /// example, branches 3 and 5 plus semesters 1 and 2 give "&lt;select id='ddlBranch'
    /// &gt;&lt;option value='0'&gt;-Select-&lt;/option&gt;&lt;option
    /// value='3'&gt;…&lt;/option&gt;&lt;option
    /// value='5'&gt;…&lt;/option&gt;&lt;/select&gt;~&lt;select id='ddlSemester' &gt;&lt;option
    /// value='1'&gt;…&lt;/option&gt;&lt;option value='2'&gt;…&lt;/option&gt;&lt;/select&gt;". If a
    /// table is absent, its list stays empty apart from the branch "-Select-" entry.
    /// </summary>
    [Ajax.AjaxMethod]
    public string FillBranches(int CourseId)
    {
        StringBuilder sbBranches = new StringBuilder();
        sbBranches.Append("<select id='ddlBranch' ><option value='0'>-Select-</option>");

        objDal = new CAPAdminDAL();
        DataSet ds = objDal.GetBranchesAndSemestersByCourseId(CourseId);
        if (ds.Tables.Count > 0)
        {
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                sbBranches.Append("<option value='" + dr["BranchId"].ToString() + "'>");
                sbBranches.Append(dr["BranchName"].ToString());
                sbBranches.Append("</option>");
            }
        }
        // The '~' separates the branch markup from the semester markup, so the caller can split
        // the returned string into the two lists.
        sbBranches.Append("</select>~");
        sbBranches.Append("<select id='ddlSemester' >");
        if (ds.Tables.Count > 1)
        {
            foreach (DataRow dr in ds.Tables[1].Rows)
            {
                sbBranches.Append("<option value='" + dr["SemesterId"].ToString() + "'>");
                sbBranches.Append(dr["SemesterName"].ToString());
                sbBranches.Append("</option>");
            }
        }
        sbBranches.Append("</select>");

        return sbBranches.ToString();
    }

    /// <summary>
    /// Normalises the name fields and dates, then moves the pending temp photo into StudentPhotos
    /// as "&lt;StudentId&gt;.jpg". It returns "&lt;id&gt;~&lt;photo result&gt;", where the photo
    /// result is the stored relative path, an error message from thumbnail generation, or "" when
    /// no temp photo exists. Session access is ReadWrite because the method reads and removes
    /// Session["imgFileName"].
    /// </summary>
    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
    public string SaveStudent(int StudentId, 
        string StudentName, 
        string Gender, 
        string FatherName, 
        string Occupation, 
        string Income, 
        string DOB, 
        string Religion, 
        string PresentAddress, 
        string PhoneNo, 
        string MobileNo, 
        string PermanentAddress, 
        string Photo, 
        int EAMCETRank, 
        string HallTicketNo, 
        string SeatType, 
        string Caste, 
        string ParentEmail, 
        string IdentificationMarks, 
        int CourseId, 
        int BranchId, 
        string DOA, 
        int TenthMarks, 
        int InterMarks, 
        int CasteId, 
        bool Scholarship, 
        string AdmissionType, 
        int SemesterId, 
        string EmailId, 
        string EntranceType, 
        string BloodGroup, 
        string ParentMobileNo, 
        string GuardianName, 
        string GuardianRelation, 
        string LastStudyInstitute, 
        string admissionNo, 
        string DMarks,
        string rollNo,
        string tenthPerc,
        string interPerc,
        int hostelId,
        string roomNo,
        string outingWith,
        string MotherName,
        string Nationality)
    {
        // Upper-casing happens before anything else, so a null StudentName or FatherName throws
        // here.
        StudentName = StudentName.ToUpper();
        FatherName = FatherName.ToUpper();
        // Empty dates are left as "" rather than passed to General.DateConversion.
        if (DOB != "")
            DOB = General.DateConversion(DOB);
        if (DOA != "")
            DOA = General.DateConversion(DOA);
        // Only the first character of the seat type is kept. For example, "Management" becomes
        // "M". An empty SeatType makes Substring throw ArgumentOutOfRangeException.
        SeatType = SeatType.Substring(0, 1);

        objDal = new CAPAdminDAL();
        long iStudentId = 0;
        // Convert.ToInt32 on a missing session value yields 0, so a request without a logged-in
        // user still proceeds with user id 0.
        int iUserId = Convert.ToInt32(Session["UserId"]);
        string returnVal = "";
        if (returnVal == "")
        {
            string fileName = "";
            if (Session["imgFileName"] != null)
            {
                // iStudentId starts at 0, so the StudentId passed in becomes the photo's file
                // name.
                if (iStudentId == 0)
                {
                    iStudentId = StudentId;
                }

                // The session file name is appended directly after "..//TempPhotos", so it must
                // begin with a path separator to point inside that folder. For example, "/abc.jpg"
                // maps "..//TempPhotos/abc.jpg".
                string path = Server.MapPath("..//TempPhotos" + Session["imgFileName"].ToString());
                // With no temp file on disk, fileName stays "" and the session key is kept for a
                // later attempt.
                if (File.Exists(path))
                {
                    string imgFileName = iStudentId.ToString() + ".jpg";
                    // UploadImages returns either a relative path ending in ".jpg" or an exception
                    // message. The ".jpg" test tells them apart, so the temp file is deleted only
                    // after a successful resize.
                    fileName = UploadImages(path, imgFileName);
                    if (fileName.IndexOf(".jpg") != -1)
                        DeleteTempImage(path);

                    // Once the temp file has been found, the session key is removed even if the
                    // resize failed. A retry therefore needs a new upload.
                    Session.Remove("imgFileName");
                }
            }
            // The '~' separates the id from the photo result for the client to split.
            return iStudentId.ToString() + "~" + fileName;
        }
        else
        {
            return returnVal;
        }
    }

    /// <summary>
    /// Saves or updates the personal section through InsertUpdateStudentPersonalData. The DAL
    /// writes the affected student id back through ref studentId. An empty string from the DAL
    /// means success; the result is then [id, photo result], and otherwise it is ["", DAL message].
    /// After a successful save, any pending temp photo is stored under a name derived from the
    /// upper-cased roll number.
    /// </summary>
    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
    public string[] SaveStudentPersonalDetails(int studentId, string rollNo, string studentName, int courseId, int branchId,
        int semesterId, string admissionNo, string gender, string bloodGroup, string dob, string caste, string nationality,
        string religion, string motherTongue, string idMarks, string EAMCETHTNo, string EAMCETRank, string category, string doa,
        int seatType, string admissionStatus, string telphoneNo, string mobileNo, int casteId, bool scholarship, string mailId,
        string entranceType, string lastStudied, int distance, string bankACNo, string rationCardNo, string adharCardNo,
        string phc, string hostelType, string outingWith, string isOldStudent,int agentid,string studentstatus,
        string passportno, int joinedbatch)
    {
        // An empty flag defaults to "N" so that Convert.ToChar below receives exactly one
        // character.
        if (isOldStudent == string.Empty)
        {
            isOldStudent = "N";
        }
        objDal = new CAPAdminDAL();
        // char.Parse needs a string of exactly one character. An empty or longer gender, admission
        // status, phc, hostel type or outing value throws FormatException before anything is
        // written.
        char iGender = char.Parse(gender);
        char iAdmStatus = char.Parse(admissionStatus);
        char bPhc = char.Parse(phc);
        char iHType = char.Parse(hostelType);
        char iOuting = char.Parse(outingWith);
        string dobForPassword = "";
        if (doa != "")
            doa = General.DateConversion(doa);
        if (dob != "")
        {
            dob = General.DateConversion(dob);
            // The converted DOB must be parseable by DateTime.Parse in the server culture. The
            // date is reformatted with IndianDateFormat and its slashes are removed, so the
            // password seed is the date's digits only.
            dobForPassword = General.IndianDateFormat(DateTime.Parse(dob)).Replace("/","");
        }

        int userId = 0;
        // Without a session user the DAL receives user id 0.
        if (Session["UserId"] != null)
            userId = Convert.ToInt32(Session["UserId"]);

        char bIsOldStudent = Convert.ToChar(isOldStudent);
        // Roll number and name are trimmed before saving. studentId and bIsOldStudent are passed
        // by ref, so their values after this call are the ones the DAL set. The studentId written
        // into returnVal[0] therefore reflects an insert's new id.
        string returnValue = objDal.InsertUpdateStudentPersonalData(studentId, rollNo.Trim(), studentName.Trim(), courseId,
            branchId, semesterId, admissionNo, iGender, bloodGroup, dob, category, nationality, religion, motherTongue,
            idMarks, EAMCETHTNo, EAMCETRank, caste, doa, seatType, iAdmStatus, telphoneNo, mobileNo, casteId, scholarship,
            mailId, entranceType, lastStudied, distance, bankACNo, rationCardNo, adharCardNo, bPhc, iHType,
            iOuting, userId, ref studentId, ref bIsOldStudent, string.Empty, string.Empty, 1, agentid, 'O',
            char.Parse(studentstatus),string.Empty,joinedbatch,dobForPassword,passportno);

        string[] returnVal = new string[2];
        // Success is signalled by the DAL returning an empty string. Any other text is treated as
        // an error message.
        if (returnValue == "")
        {
            returnVal[0] = studentId.ToString();
            string fileName = "";
            if (Session["imgFileName"] != null)
            {

                // Same folder as SaveStudent, written with a single slash. The session file name
                // must still start with a separator.
                string path = Server.MapPath("../TempPhotos" + Session["imgFileName"].ToString());
                if (File.Exists(path))
                {
                    General objGen = new General();
                    // The stored name is EncryptPhoto of the upper-cased roll number plus ".jpg".
                    // ShowPhotoPath looks for EncryptPhoto(rollNo) first when finding a photo.
                    string imgFileName = objGen.EncryptPhoto(rollNo.ToUpper()) + ".jpg";
                    fileName = UploadImages(path, imgFileName);
                    if (fileName.IndexOf(".jpg") != -1)
                        DeleteTempImage(path);

                    Session.Remove("imgFileName");
                }
            }
            // fileName can hold an exception message from GenerateThumbNail, which is passed to
            // the client unchanged in the second slot.
            returnVal[1] = fileName;
        }
        else
        {
            // On failure the first slot is empty, and the client uses that to tell failure from
            // success.
            returnVal[0] = "";
            returnVal[1] = returnValue;
        }
        return returnVal;
    }

    /// <summary>
    /// Trims the parent names and hands the parent section to UpdateParentDetails, returning its
    /// result string unchanged. annualIncome goes through double.Parse in the current culture, so
    /// an empty or non-numeric income throws FormatException instead of returning a message.
    /// </summary>
    [Ajax.AjaxMethod]
    public string UpdateStudentParentsInformation(int studentId, string fatherName, string fatherOccupation,
        string fatherMobileNo, string fatherEmail, string motherName, string motherOccupation, string motherMobileNo,
        string guardianName, string guardianContactNo, string guardianAddress, string annualIncome, 
        string isOldStudent,string fatheraadharno,string motheraadharno)
    {
        objDal = new CAPAdminDAL();
        // Defaults an empty flag to "N" so char.Parse receives one character.
        if (isOldStudent == string.Empty)
        {
            isOldStudent = "N";
        }
        return objDal.UpdateParentDetails(studentId, fatherName.Trim(), fatherOccupation, fatherMobileNo, fatherEmail,
            motherName.Trim(), motherOccupation, motherMobileNo, guardianName, guardianContactNo, guardianAddress,
            double.Parse(annualIncome), char.Parse(isOldStudent),fatheraadharno,motheraadharno);
    }

    /// <summary>
    /// Builds a printable multi-line block for each address, permanent (pa) and present (ac).
    /// Non-empty parts are appended in the order door, street, village, mandal, district, state,
    /// pin, each followed by a CRLF except the pin. A place name is then cleared when its id is
    /// above 0, so the DAL stores a name only for places typed as free text. For example, village
    /// id 12 named "X" adds "X\r\n" to the block but passes village name "". Village id 0 with name
    /// "Y" keeps "Y" in both.
    /// </summary>
    [Ajax.AjaxMethod]
    public string UpdateAddresses(int studentId, string paDoorNo, string paStreet, int paStateId, int paDistrictId, int paMandalId, int paVillageId,
        string paPin, string acDoorNo, string acStreet, int acStateId, int acDistrictId,
        int acMandalId, int acVillageId, string acPin, string paStateName,
        string paDistrictName, string paMandalName, string paVillageName, string acStateName,
        string acDistrictName, string acMandalName, string acVillageName, string isOldStudent)
    {
        // Empty flag becomes "N" for char.Parse in the DAL call.
        if (isOldStudent == string.Empty)
        {
            isOldStudent = "N";
        }
        objDal = new CAPAdminDAL();

        StringBuilder sbPermanent = new StringBuilder();
        StringBuilder sbPresent = new StringBuilder();
        if (paDoorNo != "")
        {
            sbPermanent.Append(paDoorNo + "\r\n");
        }
        if (paStreet != "")
        {
            sbPermanent.Append(paStreet + "\r\n");
        }
        if (paVillageName != "")
        {
            sbPermanent.Append(paVillageName + "\r\n");
            // The name has already been copied into the block, so clearing it affects only the
            // separate name column.
            if (paVillageId > 0)
            {
                paVillageName = "";
            }

        }
        if (paMandalName != "")
        {
            sbPermanent.Append(paMandalName + "\r\n");
            if (paMandalId > 0)
            {
                paMandalName = "";
            }
        }
        if (paDistrictName != "")
        {
            sbPermanent.Append(paDistrictName + "\r\n");
            if (paDistrictId > 0)
            {
                paDistrictName = "";
            }
        }
        if (paStateName != "")
        {
            sbPermanent.Append(paStateName + "\r\n");
            if (paStateId > 0)
            {
                paStateName = "";
            }
        }
        // The pin closes the block without a line break. When the pin is empty, the block ends
        // with the CRLF of the last part present.
        if (paPin != "")
        {
            sbPermanent.Append(paPin);
        }

        // The present address is assembled by the same rules as the permanent one.
        if (acDoorNo != "")
        {
            sbPresent.Append(acDoorNo + "\r\n");
        }
        if (acStreet != "")
        {
            sbPresent.Append(acStreet + "\r\n");
        }
        if (acVillageName != "")
        {
            sbPresent.Append(acVillageName + "\r\n");
            if (acVillageId > 0)
            {
                acVillageName = "";
            }
        }
        if (acMandalName != "")
        {
            sbPresent.Append(acMandalName + "\r\n");
            if (acMandalId > 0)
            {
                acMandalName = "";
            }
        }
        if (acDistrictName != "")
        {
            sbPresent.Append(acDistrictName + "\r\n");
            if (acDistrictId > 0)
            {
                acDistrictName = "";
            }
        }
        if (acStateName != "")
        {
            sbPresent.Append(acStateName + "\r\n");
            if (acStateId > 0)
            {
                acStateName = "";
            }
        }
        if (acPin != "")
        {
            sbPresent.Append(acPin);
        }

        // Passes both the structured parts and the two assembled blocks. The blocks always use the
        // names as entered, even where the separate name fields were cleared above.
        return objDal.UpdateStudentAddress(studentId, paDoorNo, paStreet, paStateId, paDistrictId, paMandalId, paVillageId, paPin,
                acDoorNo, acStreet, acStateId, acDistrictId, acMandalId, acVillageId, acPin, paStateName,
                paDistrictName, paMandalName, paVillageName, acStateName, acDistrictName, acMandalName, acVillageName,
                sbPermanent.ToString(), sbPresent.ToString(), char.Parse(isOldStudent));
    }

    /// <summary>
    /// Sends the SSC, intermediate, diploma and graduation records to UpdateStudentAcadamicRecord
    /// and returns its result string. Every obtained-marks and percent string, including those of
    /// the diploma and graduation sections, goes through double.Parse. Each must therefore be
    /// numeric in the current culture, or the call throws before reaching the DAL.
    /// </summary>
    [Ajax.AjaxMethod]
    public string UpdateAcadamicRecord(int studentId, string sscHTNo, string sscBoard, int sscYOP,
        string sscLastStudy, int sscTotalMarks, string sscObtained, string sscPercent,
        string interHTNo, string interBoard, int interYOP,
        string interLastStudy, int interTotalMarks, string interObtained, string interPercent,
                string dHTNo, string dBoard, int dYOP,
        string dLastStudy, int dTotalMarks, string dObtained, string gHTNo,
        string gBoard, int gYOP, string gLastStudy,
        int gTotalMarks, string gObtained, string isOldStudent, string tenthGradePoints, 
        string interGradePoints, string tgradeletter, string igradeletter)
    {
        // Empty flag becomes "N" so char.Parse gets a single character.
        if (isOldStudent == string.Empty)
        {
            isOldStudent = "N";
        }

        objDal = new CAPAdminDAL();
        // Empty grade points default to "0" so double.Parse accepts them. For example, "" becomes
        // 0.0 and "9.5" becomes 9.5. Marks fields get no such default.
        tenthGradePoints = tenthGradePoints == string.Empty ? "0" : tenthGradePoints;
        interGradePoints = interGradePoints == string.Empty ? "0" : interGradePoints;
        return objDal.UpdateStudentAcadamicRecord(studentId, sscHTNo, sscBoard, sscYOP, sscLastStudy, sscTotalMarks,
                    double.Parse(sscObtained), double.Parse(sscPercent),
                    interHTNo, interBoard, interYOP, interLastStudy, interTotalMarks,
                    double.Parse(interObtained), double.Parse(interPercent),
                    dHTNo, dBoard, dYOP, dLastStudy, dTotalMarks, double.Parse(dObtained),
                    gHTNo, gBoard, gYOP, gLastStudy, gTotalMarks, double.Parse(gObtained),
                    char.Parse(isOldStudent),double.Parse(tenthGradePoints),double.Parse(interGradePoints), tgradeletter, igradeletter);
    }

    /// <summary>
    /// Writes the resized photo into StudentPhotos under strImgName and returns GenerateThumbNail's
    /// result: a relative path on success or an exception message on failure.
    /// </summary>
    protected string UploadImages(string filePath, string strImgName)
    {
        string extension = Path.GetExtension(filePath);
        string fileName = Path.Combine(Server.MapPath("..\\StudentPhotos"), strImgName);

        // Any earlier photo with the same name is removed first, so the new thumbnail replaces it.
        DeleteTempImage(fileName);
        return GenerateThumbNail(filePath, fileName, ImageFormat.Jpeg);
    }
    /// <summary>
    /// Loads the source image, re-encodes it as JPEG in memory and reloads it from that stream. It
    /// then draws it stretched onto a new bitmap of ThumbNailSize and saves that bitmap in oFormat
    /// at the target path. It returns "..\\" plus the target path from its last "StudentPhotos"
    /// onward. For example, "D:\\site\\StudentPhotos\\42.jpg" gives "..\\StudentPhotos\\42.jpg".
    /// Any exception returns its message instead, and callers detect that by the missing ".jpg".
    /// </summary>
    public string GenerateThumbNail(string sPhysicalPath, string sThumbNailFilePath, ImageFormat oFormat)
    {
        try
        {
            System.Drawing.Image img = System.Drawing.Image.FromFile(sPhysicalPath);
            Stream new_inmemory_stream = new System.IO.MemoryStream();
            // Re-encoding to JPEG means the stored photo is always drawn from JPEG data, whatever
            // format was uploaded.
            img.Save(new_inmemory_stream, ImageFormat.Jpeg);
            System.Drawing.Image loadedImage = System.Drawing.Image.FromStream(new_inmemory_stream);
            // The thumbnail copies the pixel format of the reloaded image, and its size is fixed
            // by ThumbNailSize.
            System.Drawing.Image thumbNail = new Bitmap(ThumbNailSize.Width, ThumbNailSize.Height, loadedImage.PixelFormat);
            Graphics g = Graphics.FromImage(thumbNail);
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            // The target rectangle covers the whole thumbnail, so the source is scaled
            // non-uniformly to fill it.
            System.Drawing.Rectangle rectangle = new System.Drawing.Rectangle(0, 0, ThumbNailSize.Width, ThumbNailSize.Height);
            g.DrawImage(loadedImage, rectangle);
            thumbNail.Save(sThumbNailFilePath, oFormat);

            g.Dispose();
            thumbNail.Dispose();
            // Image.FromStream needs its stream open for as long as the image lives, so
            // loadedImage is disposed before the stream it came from.
            loadedImage.Dispose();
            new_inmemory_stream.Dispose();
            // Image.FromFile keeps the source file open until disposal. The callers can delete the
            // temp file only because img is disposed here, before this method returns.
            img.Dispose();

            return "..\\" + sThumbNailFilePath.Substring(sThumbNailFilePath.LastIndexOf("StudentPhotos"));
        }
        catch (Exception ex)
        {
            return ex.Message;
        }
    }
    /// <summary>
    /// Removes the file if present and does nothing otherwise. It serves both for clearing a temp
    /// upload and for clearing an old stored photo before overwrite.
    /// </summary>
    protected void DeleteTempImage(string strpath)
    {
        if (File.Exists(strpath))
        {
            File.Delete(strpath);
        }
    }

    /// <summary>
    /// Returns the DataTable from GetStudentDetails for the roll number. The message the DAL writes
    /// back through ref is not passed to the client.
    /// </summary>
    [Ajax.AjaxMethod]
    public DataTable FindStudent(string rollNo)
    {
        objDal = new CAPAdminDAL();
        string message = "";
        return objDal.GetStudentDetails(rollNo, ref message);
    }

    /// <summary>
    /// Looks for "&lt;StudentId&gt;.jpg" in StudentPhotos and returns its relative URL, or the
    /// generic "not available" image. The appended "?mode=" timestamp makes the URL differ between
    /// calls, so the browser fetches a replaced photo instead of a cached copy.
    /// </summary>
    [Ajax.AjaxMethod]
    public string GetPhotoPath(string StudentId)
    {
        string filename = Server.MapPath("..\\StudentPhotos") + "\\" + StudentId + ".jpg";
        if (File.Exists(filename))
        {
            return "../StudentPhotos/" + StudentId + ".jpg?mode=" + General.ConvertUTCTimeToIndianTime().ToString("ddMMyyyyhhmmss");
        }
        else
        {
            return "../Images/imgna.gif";
        }
    }

    /// <summary>
    /// Builds a caste select with id ddlCaste, headed by "-Select Caste-" with value 0. Its options
    /// are CasteId/CasteName pairs from the GetCastes overload that takes the parent category id
    /// chosen in ddlCategory.
    /// </summary>
    [Ajax.AjaxMethod]
    public string FillCastes(int ParentId)
    {
        StringBuilder sbCastes = new StringBuilder();
        objDal = new CAPAdminDAL();
        DataTable dtCastes = new DataTable();
        dtCastes = objDal.GetCastes(ParentId);
        sbCastes.Append("<select id='ddlCaste'><option value='0'>-Select Caste-</option>");
        foreach (DataRow dr in dtCastes.Rows)
        {
            sbCastes.Append("<option value='" + dr["CasteId"].ToString() + "'>");
            sbCastes.Append(dr["CasteName"].ToString());
            sbCastes.Append("</option>");
        }
        sbCastes.Append("</select>");
        return sbCastes.ToString();
    }

    /// <summary>
    /// Deletes only when a user id is in session, passing that id to the DAL. Without one it
    /// returns "SE" and the DAL is never called.
    /// </summary>
    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
    public string DeleteStudent(string rollno, int StudentId, string studenttype)
    {
        if (Session["UserId"] != null)
        {
            objDal = new CAPAdminDAL();
            return objDal.DeleteStudent(rollno, StudentId, studenttype, Convert.ToInt32(Session["UserId"]));
        }
        else
        {
            return "SE";
        }
    }

    /// <summary>
    /// Returns whatever admission number the DAL supplies.
    /// </summary>
    [Ajax.AjaxMethod]
    public int GetAdmissionNo()
    {
        objDal = new CAPAdminDAL();
        return objDal.GetAdmissionNo();
    }

    /// <summary>
    /// Loads every hostel and filters in memory with DataTable.Select on HostelType. Single quotes
    /// are doubled so the value stays one string literal in the filter expression, and null is
    /// treated as "". For example, "G" gives HostelType='G', and O'B gives HostelType='O''B'. The
    /// returned select calls _fillRooms when changed.
    /// </summary>
    [Ajax.AjaxMethod]
    public string FillHostelNames(string hType)
    {
        objStores = new CAPStoresDAL();
        DataTable dtHostels = objStores.GetHostelsList();

        StringBuilder sbhostel = new StringBuilder();
        sbhostel.Append("<select id='ddlHostel' onchange='_fillRooms()'><option value='0'>-Select-</option>");

        DataRow[] hostellist = dtHostels.Select("HostelType='" + (hType ?? string.Empty).Replace("'", "''") + "'");
        foreach (DataRow dr in hostellist)
        {
            sbhostel.Append("<option value='" + dr["HostelId"].ToString() + "'>");
            sbhostel.Append(dr["HostelName"].ToString());
            sbhostel.Append("</option>");
        }
        sbhostel.Append("</select>");
        return sbhostel.ToString();
    }

    /// <summary>
    /// Lists the rooms of one hostel after a "-Select-" entry with value 0. RoomNo serves as both
    /// option value and text, so the client receives the room number itself.
    /// </summary>
    [Ajax.AjaxMethod]
    public string FillRooms(int hostelId)
    {
        StringBuilder sbrooms = new StringBuilder();
        objStores = new CAPStoresDAL();
        DataTable dtRooms = objStores.GetHostelRooms(hostelId);
        sbrooms.Append("<select id='ddlRoom'><option value='0'>-Select-</option>");

        foreach (DataRow dr in dtRooms.Rows)
        {
            sbrooms.Append("<option value='" + dr["RoomNo"].ToString() + "'>");
            sbrooms.Append(dr["RoomNo"].ToString());
            sbrooms.Append("</option>");
        }
        sbrooms.Append("</select>");
        return sbrooms.ToString();
    }

    /// <summary>
    /// Returns the nationality markup built by General.ShowNationality unchanged.
    /// </summary>
    [Ajax.AjaxMethod]
    public string FillNationality()
    {
        General objGen = new General();
        return objGen.ShowNationality();
    }

    /// <summary>
    /// Builds the select for one level of the state, district, mandal and village chain. The level
    /// letter picks the element id prefix and the next level passed to _fillLocations: S→D, D→M,
    /// M→V. V keeps '-', meaning no further level. loadFor is appended to the id and passed back,
    /// so separate address sections get distinct elements. For example, ("S", "X") gives id
    /// "ddlStateX" and onchange _fillLocations(this,'D','X'). A letter outside S, D, M, V leaves
    /// the id empty, and a locationType longer than one character makes char.Parse throw.
    /// </summary>
    [Ajax.AjaxMethod]
    public string LoadLocations(int parentId, string locationType, string loadFor)
    {
        StringBuilder sbLocations = new StringBuilder();
        char chrlocationType = char.Parse(locationType);
        char chrChickType = '-';
        string ddlLocations = "";
        if (chrlocationType == 'S')
        {
            ddlLocations = "ddlState" + loadFor;
            chrChickType = 'D';
        }
        else if (chrlocationType == 'D')
        {
            ddlLocations = "ddlDistrict" + loadFor;
            chrChickType = 'M';
        }
        else if (chrlocationType == 'M')
        {
            ddlLocations = "ddlMandal" + loadFor;
            chrChickType = 'V';
        }
        else if (chrlocationType == 'V')
        {
            ddlLocations = "ddlVillage" + loadFor;
        }

        // loadFor sits in a JavaScript string inside a double-quoted attribute. It is therefore
        // JavaScript-encoded first and HTML-attribute-encoded second, matching the browser, which
        // HTML-decodes the attribute before running the script.
        sbLocations.Append("<select id='" + HttpUtility.HtmlAttributeEncode(ddlLocations) + "' onchange=\"_fillLocations(this,'" + chrChickType + "','" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(loadFor)) + "')\"><option value='0'>-Select-</option>");
        objDal = new CAPAdminDAL();

        DataTable dt = objDal.GetLocations(chrlocationType, parentId);
        // A null table from the DAL yields a select with only the "-Select-" entry.
        if (dt != null)
        {
            foreach (DataRow dr in dt.Rows)
            {
                sbLocations.Append("<option value='" + dr["LocationId"].ToString() + "'>");
                sbLocations.Append(dr["LocationName"].ToString());
                sbLocations.Append("</option>");
            }
        }
        sbLocations.Append("</select>");
        return sbLocations.ToString();
    }

    /// <summary>
    /// Finds a student photo by trying the roll-number name first (EncryptPhoto(rollNo).jpg, as
    /// written by SaveStudentPersonalDetails). Next it tries "&lt;studentId&gt;.jpg", the name
    /// SaveStudent uses, and falls back to the "not available" image. A timestamp query is appended
    /// so a replaced photo is not served from the browser cache.
    /// </summary>
    [Ajax.AjaxMethod]
    public string ShowPhotoPath(string rollNo, int studentId)
    {
        General objGen = new General();
        string excPhoto = objGen.EncryptPhoto(rollNo);
        string imgpath = "../StudentPhotos/" + excPhoto + ".jpg";
        string imgFile = Server.MapPath("../StudentPhotos") + "/" + excPhoto + ".jpg";
        if (File.Exists(imgFile))
        {
            imgpath = "../StudentPhotos/" + excPhoto + ".jpg";
        }
        else
        {
            imgFile = Server.MapPath("../StudentPhotos") + "/" + studentId + ".jpg";
            if (File.Exists(imgFile))
            {
                imgpath = "../StudentPhotos/" + studentId + ".jpg";
            }
            else
            {
                imgpath = "../Images/imgna.gif";
            }
        }
        return imgpath + "?mode=" + General.ConvertUTCTimeToIndianTime().ToString("ddMMyyyyhhmmss");
    }

    /// <summary>
    /// Returns the student details text built by General.ShowStudentDetails for the roll number.
    /// </summary>
    [Ajax.AjaxMethod]
    public string ShowReport(string rollNo)
    {
        General objGen = new General();
        return objGen.ShowStudentDetails(rollNo);        
    }

    /// <summary>
    /// Writes a three-page registration form PDF to TempPhotos, named after the session id.
    /// Concurrent sessions therefore get separate files, and a repeat call in one session
    /// overwrites its own. On success it returns "" and stores the file path in
    /// Session["filename"]; an error inside the layout block returns the exception message. The
    /// page is 594.9 by 841.35 points, with margins of 40 left, 14 right and 14.16 top and bottom.
    /// Apart from the photo lookup, rollNo does not affect the content; every label and value cell
    /// is fixed text.
    /// </summary>
    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
    public string ShowReportPDF(string rollNo)
    {
        string returnVal=string.Empty;
        string fileName = string.Empty;
        iTextSharp.text.Document doc = new iTextSharp.text.Document(new iTextSharp.text.Rectangle(594.9f, 841.35f), 40, 14, 14.16f, 14.16f);

        
        // The font is loaded from an absolute path with CP1252 encoding and is not embedded. This
        // call runs before the try block, so a missing font file throws out of the method instead
        // of being returned as a message.
        BaseFont baseFont =iTextSharp.text.pdf.BaseFont.CreateFont("/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf", BaseFont.CP1252, BaseFont.NOT_EMBEDDED);
        iTextSharp.text.Font GetFont = new iTextSharp.text.Font(baseFont, 10f);

        iTextSharp.text.Font GetFont2 = new iTextSharp.text.Font(baseFont, 10f, iTextSharp.text.Font.BOLD);
        iTextSharp.text.FontFactory.GetFont("Times-Roman", 18, iTextSharp.text.Font.BOLD, iTextSharp.text.BaseColor.Black);
        iTextSharp.text.Font docHd1 = iTextSharp.text.FontFactory.GetFont("Arial", 12, iTextSharp.text.Font.BOLD, iTextSharp.text.BaseColor.Black);
        iTextSharp.text.FontFactory.GetFont("Arial", 16, iTextSharp.text.Font.UNDERLINE, iTextSharp.text.BaseColor.Black);
        iTextSharp.text.FontFactory.GetFont("Times-Roman", 11, iTextSharp.text.Font.BOLD, iTextSharp.text.BaseColor.Black);
        iTextSharp.text.FontFactory.GetFont("Times-Roman", 10, iTextSharp.text.Font.BOLD, iTextSharp.text.BaseColor.Black);
        iTextSharp.text.Font docCellFont = iTextSharp.text.FontFactory.GetFont("Times-Roman", 11, iTextSharp.text.Font.NORMAL, iTextSharp.text.BaseColor.Black);
        iTextSharp.text.FontFactory.GetFont("Times-Roman", 10, iTextSharp.text.Font.BOLD, iTextSharp.text.BaseColor.Black);
        iTextSharp.text.FontFactory.GetFont("Times-Roman", 16, iTextSharp.text.Font.UNDERLINE, iTextSharp.text.BaseColor.Black);


        string path_output = HttpContext.Current.Server.MapPath("~/TempPhotos/");
        // path_output already ends with "/", so the added "\\" produces a doubled separator before
        // the file name.
        fileName = path_output + "\\" + "admissionform_" + Session.SessionID + ".pdf";

        // doc.Close runs inside this using block, so the PDF is finished while the file stream is
        // still open.
        using (FileStream fs = new FileStream(fileName, FileMode.Create))
        {
            PdfWriter writer = PdfWriter.GetInstance(doc, fs);

            // The document must be open before NewPage or Add is called on it.
            doc.Open();
            try
            {
                int fixedBorder = iTextSharp.text.Rectangle.NO_BORDER;
                doc.NewPage();
                // Four columns of 150, 150, 150 and 90 points sum to 540. LockedWidth keeps the
                // table at exactly 540, which fits the 594.9-point page less the 40 and 14 point
                // side margins (540.9). Every row below must fill all four columns through its
                // colspans.
                iTextSharp.text.pdf.PdfPTable schooltable = new PdfPTable(new float[] { 150f, 150f, 150f, 90f });
                schooltable.TotalWidth = 540;
                schooltable.LockedWidth = true;
                schooltable.DefaultCell.Border = fixedBorder;

                string path = string.Empty;
                path = System.Web.HttpContext.Current.Server.MapPath("~/collegeimages/") + "reporthead.png";

                iTextSharp.text.Image jpg = iTextSharp.text.Image.GetInstance(path);
                // Scales the header image to fit within 540 by 64.5 points while keeping its
                // aspect ratio.
                jpg.ScaleToFit(540f, 64.5f);

                iTextSharp.text.pdf.PdfPCell cell = new PdfPCell(jpg);
                cell.Border = fixedBorder;
                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                cell.Colspan = 4;
                schooltable.AddCell(cell);

                // An empty full-width cell with FixedHeight 14 acts as vertical spacing between
                // rows.
                cell = new PdfPCell(new Phrase("", GetFont));
                cell.Border = fixedBorder;
                cell.FixedHeight = 14f;
                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                cell.Colspan = 4;
                schooltable.AddCell(cell);


                cell = new PdfPCell(new Phrase("COURSE REGISTRATION FORM FOR THE ACADEMIC YEAR " + General.AcadamicYear, docHd1));
                cell.Border = fixedBorder;
                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                cell.Colspan = 4;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("", GetFont));
                cell.Border = fixedBorder;
                cell.FixedHeight = 14f;
                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                cell.Colspan = 4;
                schooltable.AddCell(cell);

                // A label spanning two columns plus a value spanning two makes one full row.
                cell = new PdfPCell(new Phrase("1. Course in which admitted & branch:", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 30f;
                cell.Colspan = 2;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("UG - B.Tech. Civil Engineering", GetFont));
                cell.Colspan = 2;
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                // This row holds only a label and a value in columns 1 and 2. The photo cell added
                // next fills columns 3 and 4.
                cell = new PdfPCell(new Phrase("2. Semester :", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("I B.TECH I SEMESTER", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                General objGen = new General();
                // The photo path comes from RetunStudentPhotoPath and is mapped to disk. If the
                // file is missing, Image.GetInstance throws, and the catch below returns that
                // message with no Session["filename"] set.
                path = objGen.RetunStudentPhotoPath(rollNo, "studentid");
                jpg = iTextSharp.text.Image.GetInstance(Server.MapPath(path));
                jpg.ScaleToFit(100f, 100f);

                cell = new PdfPCell(jpg);
                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                cell.Border = fixedBorder;
                cell.Colspan = 2;
                // Rowspan 5 holds columns 3 and 4 for this row and the next four. That is why the
                // academic year, admission route, hall ticket and rank rows each add only two
                // cells. The admission category row after them is the first to use colspan 3
                // again.
                cell.Rowspan = 5;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("3. Academic Year:", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("2020-21", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("4. Admission Through:", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("TS EAMCET", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("5. Entrance Hall Ticket No:", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("HTNO2030930393", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);


                cell = new PdfPCell(new Phrase("6. Entrance Rank:", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("Rank1000", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("7. Admission Category:", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("EAMCET CONVENER", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Border = fixedBorder;
                cell.Colspan = 3;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("8. Date of Admission:", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("01/11/2020", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Border = fixedBorder;
                cell.Colspan = 3;
                schooltable.AddCell(cell);


                // Name row: one label cell, a value spanning two and a signature box. Only the
                // signature cell keeps the default border, so it prints as a box.
                cell = new PdfPCell(new Phrase("9. Name as in SSC or its Equivalent Certificate", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("Student name", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Border = fixedBorder;
                cell.Colspan = 2;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("Signature", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("10. Gender:", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("Male", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Border = fixedBorder;
                cell.Colspan = 3;
                schooltable.AddCell(cell);


                cell = new PdfPCell(new Phrase("11. Date of Birth:", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("20/09/2002", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Border = fixedBorder;
                cell.Colspan = 3;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("12. Place of Birth   :", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("Jagityala, Karimnagar", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Border = fixedBorder;
                cell.Colspan = 3;
                schooltable.AddCell(cell);

                // Community and sub caste share one row as four single cells, one label and one
                // value each.
                cell = new PdfPCell(new Phrase("13. Community :", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("OC", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("Sub Caste:", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("XXXXXX", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("14. Father’s name: ", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("Subba Rao", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Border = fixedBorder;
                cell.Colspan = 3;
                schooltable.AddCell(cell);

                // Occupation and annual income also share a row of four single cells.
                cell = new PdfPCell(new Phrase("15. Father’s occupation:", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("Engineer", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("15.  a. Annual Income of Father:", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("1000000", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("16. Mother’s name", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("Subbamma", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Border = fixedBorder;
                cell.Colspan = 3;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("17. Mother’s occupation:  ", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("Teacher", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);


                cell = new PdfPCell(new Phrase("17.  a. Annual Income of Mother:", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("700000", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("18. Mother tongue:", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("Telugu", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Border = fixedBorder;
                cell.Colspan = 3;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("19. Blood group :", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);


                cell = new PdfPCell(new Phrase("A+", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Border = fixedBorder;
                cell.Colspan = 3;
                schooltable.AddCell(cell);



                doc.Add(schooltable);


                // Each table is added before NewPage, so the three tables start on separate pages.
                doc.NewPage();




                // The second page uses the same 540-point four-column layout so its rows line up
                // with page one.
                schooltable = new PdfPTable(new float[] { 150f, 150f, 150f, 90f });
                schooltable.TotalWidth = 540;
                schooltable.LockedWidth = true;
                schooltable.DefaultCell.Border = fixedBorder;


                cell = new PdfPCell(new Phrase("", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 30f;
                cell.Colspan = 4;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("20. Identification marks (moles)  as per SSC or Equivalent  ", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Colspan = 4;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                // An empty first cell indents each numbered identification mark line, which fills
                // the other three columns.
                cell = new PdfPCell(new Phrase("", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("1. ", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Colspan = 3;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("2. ", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Colspan = 3;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("21.  Are you Differently abled person:", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Colspan=2;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("NO ", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Colspan = 2;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);


                cell = new PdfPCell(new Phrase("22. Have you participated sports/games:", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Colspan = 2;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("YES", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Colspan = 2;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("   Name of the Sport/Game:", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Colspan = 2;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("Cricket", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Colspan = 2;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);


                cell = new PdfPCell(new Phrase("23. Do you need Hostel Accommodation:", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Colspan = 2;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("YES", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Colspan = 2;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);



                cell = new PdfPCell(new Phrase("24. Religion:", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("HINDU", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Colspan = 3;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("25. Nationality:", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Border = fixedBorder; 
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("Indian", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Colspan = 3;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("26. Aadhar Number of the Student:", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Colspan=2;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("1234 5678 9012 3456", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;                
                cell.Colspan = 2;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("27. Mobile number of the student", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Colspan = 2;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("8989898989", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Colspan = 2;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("28. EMail Id of the student:", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Colspan = 2;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("studentmail@mail.example", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Colspan = 2;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("29. Permanent Address:", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Colspan = 4;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                // CRLFs inside the phrase print as separate lines. FixedHeight 75 gives room for a
                // few lines and clips anything taller.
                cell = new PdfPCell(new Phrase("Address 1\r\nAddress 3\r\nAddress 2", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Colspan = 4;
                cell.FixedHeight = 75f;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("30. Present Address:", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Colspan = 4;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("Address 1\r\nAddress 3\r\nAddress 2", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Colspan = 4;
                cell.FixedHeight = 75f;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("31. Mobile Number of Father:", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Colspan = 2;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("Father mobile", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Colspan = 2;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("32. E- mail Id of Father:", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Colspan = 2;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("fathermail@mail.example", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Colspan = 2;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("33. Aadhar number of the Father:", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Colspan = 2;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("Father aadhar no", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Colspan = 2;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("34. Mobile Number of Mother:", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Colspan = 2;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("Mother mobile", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Colspan = 2;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("35. E-Mail Id of Mother:", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Colspan = 2;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("mothermail@mail.example", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Colspan = 2;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);


                cell = new PdfPCell(new Phrase("36. Aadhar number of the Mother:", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Colspan = 2;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("Mother aadhar no", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Colspan = 2;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                doc.Add(schooltable);

                doc.NewPage();
                schooltable = new PdfPTable(new float[] { 150f, 150f, 150f, 90f });
                schooltable.TotalWidth = 540;
                schooltable.LockedWidth = true;
                schooltable.DefaultCell.Border = fixedBorder;


                // A 30-point empty row gives top spacing on the third page.
                cell = new PdfPCell(new Phrase("", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 30f;
                cell.Colspan = 4;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);


                cell = new PdfPCell(new Phrase("37. Mobile no of the Guardian:", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Border = fixedBorder;
                cell.FixedHeight = 25f;
                cell.Colspan = 2;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("Guardian mobile", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Colspan = 2;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("38. E- Mail Id of the Guardian:", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Border = fixedBorder;
                cell.Colspan = 2;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("guardianmail@mail.example", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.Colspan = 2;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("39 . Academic Record:", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.FixedHeight = 25f;
                cell.Colspan = 4;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);



                // Nine columns of 50, 90, 100 and six of 50 points sum to 540. This nested table
                // is as wide as the outer one and is placed in a four-column cell below.
                PdfPTable table = new PdfPTable(new float[] { 50f, 90f, 100f,50f,50f,50f,50f,50f, 50f });
                table.TotalWidth = 540;
                table.LockedWidth = true;


                // Header row of the academic record, one bold cell per column in the same order as
                // the widths above.
                cell = new PdfPCell(new Phrase("Exam name",GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                table.AddCell(cell);

                cell = new PdfPCell(new Phrase("Board/University", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                table.AddCell(cell);

                cell = new PdfPCell(new Phrase("Institute name", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                table.AddCell(cell);

                cell = new PdfPCell(new Phrase("HTNo", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                table.AddCell(cell);

                cell = new PdfPCell(new Phrase("Year\r\nof Pass", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                table.AddCell(cell);

                cell = new PdfPCell(new Phrase("Medium", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                table.AddCell(cell);


                cell = new PdfPCell(new Phrase("Total\r\nmarks", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                table.AddCell(cell);

                cell = new PdfPCell(new Phrase("Marks\r\nObained", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                table.AddCell(cell);

                cell = new PdfPCell(new Phrase("Grade Points\r\n&\r\nLetter", GetFont2));
                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                table.AddCell(cell);



                //Values of Table

                cell = new PdfPCell(new Phrase("SSC", GetFont));
                // Each data row is 50 points tall, leaving writing space. Only the first cell
                // names the exam; the other eight are left empty.
                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                cell.FixedHeight = 50f;
                table.AddCell(cell);

                cell = new PdfPCell(new Phrase("", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                table.AddCell(cell);

                cell = new PdfPCell(new Phrase("", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                table.AddCell(cell);

                cell = new PdfPCell(new Phrase("", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                table.AddCell(cell);

                cell = new PdfPCell(new Phrase("", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                table.AddCell(cell);

                cell = new PdfPCell(new Phrase("", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                table.AddCell(cell);

                cell = new PdfPCell(new Phrase("", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                table.AddCell(cell);

                cell = new PdfPCell(new Phrase("", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                table.AddCell(cell);

                cell = new PdfPCell(new Phrase("", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                table.AddCell(cell);


                cell = new PdfPCell(new Phrase("10+2", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                cell.FixedHeight = 50f;
                table.AddCell(cell);

                cell = new PdfPCell(new Phrase("", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                table.AddCell(cell);

                cell = new PdfPCell(new Phrase("", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                table.AddCell(cell);

                cell = new PdfPCell(new Phrase("", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                table.AddCell(cell);

                cell = new PdfPCell(new Phrase("", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                table.AddCell(cell);

                cell = new PdfPCell(new Phrase("", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                table.AddCell(cell);

                cell = new PdfPCell(new Phrase("", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                table.AddCell(cell);

                cell = new PdfPCell(new Phrase("", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                table.AddCell(cell);

                cell = new PdfPCell(new Phrase("", GetFont));
                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                table.AddCell(cell);

                // The nested table goes into one full-width borderless cell of the outer table.
                cell = new PdfPCell(table);
                cell.Colspan = 4;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);



                Paragraph p = new Paragraph(new Phrase("Declaration I.:  I hereby declare that all the particulars furnished by me in this application " +
                    "form are true and complete to the best of my knowledge and belief. In the event " +
                    "of any information being found false or incorrect being detected at any time action can " +
                    "be initiated against me by SYDENO.", docCellFont));
                cell = new PdfPCell(p);
                cell.SetLeading(0f, 2.5f);
                cell.HorizontalAlignment = Element.ALIGN_JUSTIFIED;
                cell.Colspan = 4;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                // A 14-point spacer separates the two declarations.
                cell = new PdfPCell(new Phrase("", GetFont));
                cell.Colspan = 4;
                cell.FixedHeight = 14f;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);


                p = new Paragraph(new Phrase("Declaration II. I declare that I shall submit ALL THE CERTIFICATES, which are due from me " +
                    " in original from the date of admission in the college, failing which , I am fully aware that my admission in the college stands cancelled. " +
                    "I assure that I will not participate in any Ragging now & in future. I am aware of the consequences of getting involved in any ragging incident.", docCellFont));


                cell = new PdfPCell(p);
                cell.SetLeading(0f, 2.5f);
                cell.HorizontalAlignment = Element.ALIGN_JUSTIFIED;
                cell.Colspan = 4;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);


                // A 50-point empty row leaves space for handwritten signatures above the captions.
                cell = new PdfPCell(new Phrase("", GetFont));
                cell.Colspan = 4;
                cell.FixedHeight = 50f;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                // The two signature captions each span two columns and complete the final row.
                cell = new PdfPCell(new Phrase("Parent’s/Guardian’s Signature", GetFont));
                cell.Colspan = 2;
                cell.Border = fixedBorder;
                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                schooltable.AddCell(cell);

                cell = new PdfPCell(new Phrase("Signature of the Student", GetFont));
                cell.Colspan = 2;
                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                cell.Border = fixedBorder;
                schooltable.AddCell(cell);

                doc.Add(schooltable);
            }
            catch (Exception err)
            {
                // Any error while laying out the pages becomes the return value instead of an
                // exception.
                returnVal = err.Message;
            }
            finally
            {
                // The file path is stored for later retrieval only when no error occurred. The
                // finally block runs before doc.Close, so the path is set while the file is still
                // being written.
                if (returnVal == string.Empty)
                {
                    Session["filename"] = fileName;
                }
            }
            // Closing the document writes the remaining PDF structure to the stream. It must
            // happen before the using block disposes the stream.
            doc.Close();
        }
        return returnVal;
    }
    #endregion
}
