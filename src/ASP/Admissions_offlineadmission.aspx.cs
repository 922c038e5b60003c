/*
 * Imports student admission records from an uploaded Excel sheet into the admissions data layer,
 * one sheet row per student. Page_Load fills the batch list and registers the page so script can
 * call ImportStudentsData and ImportStudentsDataNew. Both of those methods find the sheet through
 * GetUploadedSheetPath, which ties the file name to the session id, and read the named worksheet
 * through OLE DB into a DataTable before saving anything. ImportStudentsData saves one record per
 * row and, on a failure, passes the ids saved so far to DeleteStudents. ImportStudentsDataNew
 * saves each row in four stages (personal, parent, address and academic data), stops at the first
 * failing stage, and deletes the uploaded sheet when it finishes. btnImport_Click is a postback
 * path that takes course, branch, semester and batch from the page's own controls and reports into
 * lblError.
 */
namespace ASP {
    using Ajax;
    using System;
    
    
    /// <summary>
    /// Admissions_offlineadmission class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public partial class Admissions_offlineadmission : System.Web.UI.Page {
        
        /// <summary>
        /// Runs on every request. Ajax registration happens each time, but the batch list and the
        /// body hook are set up only when IsPostBack is false.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e) {
            // Registers the page type with the Ajax library so client script can call the methods
            // marked [Ajax.AjaxMethod] below.
            Utility.RegisterTypeForAjax(typeof(Admissions_offlineadmission));
            if ((IsPostBack == false)) {
                // The list starts at the year of the date that General.ConvertUTCTimeToIndianTime
                // returns. The loop then adds ten years counting down, so a current year Y gives
                // the items Y, Y-1, and so on down to Y-9, newest first.
                int offlinebatch = General.ConvertUTCTimeToIndianTime().Year;
                for (int i = 0; (i < 10); i = (i + 1)) {
                    this.ddlBatch.Items.Add(offlinebatch.ToString());
                    offlinebatch = (offlinebatch - 1);
                }
                // Looks up the master page's body element by the id "MasterBody". If the master
                // has no control with that id, FindControl returns null and the onload hook below
                // is skipped.
                System.Web.UI.HtmlControls.HtmlGenericControl htmlBody = ((System.Web.UI.HtmlControls.HtmlGenericControl)(this.Master.FindControl("MasterBody")));
                if ((htmlBody != null)) {
                    // Makes the browser call the client function _onBodyLoad once the page has
                    // loaded.
                    htmlBody.Attributes.Add("onload", "_onBodyLoad()");
                }
            }
        }
        
        /// <summary>
        /// Builds the full path TempPhotos\NA_&lt;SessionID&gt;&lt;fileExt&gt;, with TempPhotos one
        /// folder above this page. The caller supplies the extension with its dot, so ".xls" with
        /// session id S gives &lt;TempPhotos&gt;\NA_S.xls. A sheet is found only if it was saved
        /// under this exact name for the current session.
        /// </summary>
        private string GetUploadedSheetPath(string fileExt) {
            // GetFullPath normalises the folder, and TrimEnd strips any trailing separator. This
            // is needed because Path.GetDirectoryName, used in the comparison below, returns the
            // folder without one, and an equal folder with a trailing slash would otherwise fail
            // the check.
            string baseFolder = System.IO.Path.GetFullPath(this.Server.MapPath("..\\TempPhotos")).TrimEnd(System.IO.Path.DirectorySeparatorChar);
            // GetFullPath resolves any ".." parts that fileExt carries, so the check below
            // compares against the place the path really points to and not against the text that
            // was passed in.
            string fullPath = System.IO.Path.GetFullPath(string.Concat(baseFolder, "\\NA_", this.Session.SessionID, fileExt));
            // The file must be this session's sheet in TempPhotos. If fileExt names another folder
            // or file, the path differs and the import stops with an ArgumentException before the
            // file is opened.
            if (!string.Equals(System.IO.Path.GetDirectoryName(fullPath), baseFolder, System.StringComparison.OrdinalIgnoreCase)
                    || System.IO.Path.GetFileName(fullPath) != string.Concat("NA_", this.Session.SessionID, fileExt)) {
                // The message reads "Invalid file extension." and reaches the client through each
                // caller's catch block, prefixed with the roll number read so far (empty at this
                // point).
                throw new System.ArgumentException("Invalid file extension.");
            }
            // Returns the checked path. Both AJAX imports open this path with the Jet provider,
            // and ImportStudentsDataNew deletes the file afterwards.
            return fullPath;
        }
        
        /// <summary>
        /// Postback import. Course, branch and semester come from CourseBranchSemester1, the batch
        /// comes from ddlBatch, and every outcome is written to lblError instead of being returned.
        /// </summary>
        protected void btnImport_Click(object sender, System.EventArgs e) {
            string filePath = "";
            try {
                filePath = System.IO.Path.GetFileName(filePath);
                // The sheet path is under SampleSheets, named Admn_ followed by the session id, an
                // underscore and the file name part.
                filePath = string.Concat(this.Server.MapPath("..\\SampleSheets"), "\\Admn_", this.Session.SessionID, "_", filePath);
                NsCAPDAL.CAPAdminDAL admnDAL = new NsCAPDAL.CAPAdminDAL();
                // Excel 8.0 opens .xls workbooks. HDR=YES treats the first sheet row as column
                // names, which is what lets the loop index cells by name, such as
                // dr["StudentName"]. IMEX=1 reads mixed-type columns as text. The using block
                // closes the connection even when an exception is thrown.
                using (System.Data.OleDb.OleDbConnection oleconn = new System.Data.OleDb.OleDbConnection(string.Concat("Provider=Microsoft.Jet.OLEDB.4.0;data source=", filePath, ";Extended Properties=\'Excel 8.0;HDR=YES;ImportMixedTypes=text;imex=1\'"))) {
                    oleconn.Open();
                    System.Data.OleDb.OleDbCommand olecmd = new System.Data.OleDb.OleDbCommand();
                    olecmd.Connection = oleconn;
                    olecmd.CommandText = "Select * From []";
                    System.Data.OleDb.OleDbDataAdapter oAdapter = new System.Data.OleDb.OleDbDataAdapter(olecmd);
                    System.Data.DataTable oTable = new System.Data.DataTable();
                    // Fill loads every sheet row into memory before any student is saved.
                    oAdapter.Fill(oTable);
                    // Collects the ids of saved students as "id,id,", with a trailing comma after
                    // each, so they can be handed to DeleteStudents if a later row fails.
                    System.Text.StringBuilder StudentIds = new System.Text.StringBuilder();
                    // Set to false only when ImportStudent returns a message. Exceptions bypass
                    // this flag and go straight to the catch.
                    bool success = true;
                    foreach (System.Data.DataRow dr in oTable.Rows) {
                        #region " Get and Process Excel Data "
                        // Rows whose StudentName cell is DBNull are skipped silently. Cells that
                        // cannot be converted further down, such as a Gender that is not exactly
                        // one character after trimming, throw and end the whole import in the
                        // catch.
                        if ((dr["StudentName"] != System.DBNull.Value)) {
                            // get RollNo
                            string RollNo = ((dr["RollNo"] != System.DBNull.Value) ? dr["RollNo"].ToString() : "");
                            // get StudentName
                            string StudentName = dr["StudentName"].ToString();
                            // Get Gender
                            char Gender = System.Convert.ToChar(dr["Gender"].ToString().Trim());
                            // Get FatherName
                            string FatherName = dr["FatherName"].ToString();
                            // Get Occupation
                            string Occupation = ((dr["Occupation"] != System.DBNull.Value) ? dr["Occupation"].ToString() : "");
                            // Get Income
                            double Income = ((dr["Income"] != System.DBNull.Value) ? System.Convert.ToDouble(dr["Income"]) : 0);
                            // Get DateOfBirth
                            string DOB = dr["DateOfBirth"].ToString();
                            // The birth date is parsed with the current culture and rewritten as
                            // day-month abbreviation-year (dd-MMM-yyyy). Text that
                            // DateTime.TryParse rejects is handed to General.DateConversion
                            // instead.
                            System.DateTime dofBirth = default(System.DateTime);
                            if (System.DateTime.TryParse(DOB, out dofBirth)) {
                                DOB = dofBirth.ToString("dd-MMM-yyyy");
                            }
                            else {
                                DOB = General.DateConversion(DOB);
                            }
                            // Get Religion
                            string Religion = ((dr["Religion"] != System.DBNull.Value) ? dr["Religion"].ToString() : "");
                            // Get Address
                            string PermanantAddress = ((dr["Address"] != System.DBNull.Value) ? dr["Address"].ToString() : "");
                            // Get PhoneNo
                            string PhoneNo = ((dr["PhoneNo"] != System.DBNull.Value) ? dr["PhoneNo"].ToString() : "");
                            // Get MobileNo
                            string MobileNo = ((dr["MobileNo"] != System.DBNull.Value) ? dr["MobileNo"].ToString() : "");
                            // Get Rank
                            int Rank = ((dr["Rank"] != System.DBNull.Value) ? System.Convert.ToInt32(dr["Rank"]) : 0);
                            // Get HTNo
                            string HTNo = ((dr["HTNo"] != System.DBNull.Value) ? dr["HTNo"].ToString() : "");
                            // Get SeatType
                            char SeatType = 'C';
                            // The seat type is cut to its first letter. An empty cell keeps 'C'.
                            if (((dr["SeatType"] != System.DBNull.Value) 
                                        && (dr["SeatType"].ToString().Length > 0))) {
                                SeatType = char.Parse(dr["SeatType"].ToString().Substring(0, 1));
                            }
                            // Get Caste
                            string Caste = ((dr["Caste"] != System.DBNull.Value) ? dr["Caste"].ToString() : "");
                            // Get ParentEmail
                            string ParentEmail = ((dr["ParentEmail"] != System.DBNull.Value) ? dr["ParentEmail"].ToString() : "");
                            // Get IDMarks
                            string IDMarks = ((dr["IDMarks"] != System.DBNull.Value) ? dr["IDMarks"].ToString() : "");
                            // Course Name
                            byte csCourseId = System.Convert.ToByte(this.CourseBranchSemester1.CourseId);
                            // Course and branch come from the same control for every row.
                            // Convert.ToByte on the line above throws for a course id outside
                            // 0–255.
                            int csBranchId = this.CourseBranchSemester1.BranchId;
                            // Date Of Admission
                            string DOA = dr["DateOfAdmission"].ToString();
                            // The admission date is handled the same way as the birth date: it is
                            // parsed first and falls back to General.DateConversion.
                            System.DateTime doah = default(System.DateTime);
                            if (System.DateTime.TryParse(DOA, out doah)) {
                                DOA = doah.ToString("dd-MMM-yyyy");
                            }
                            else {
                                DOA = General.DateConversion(DOA);
                            }
                            // Get Tenthmarks
                            int Tenthmarks = ((dr["Tenthmarks"] != System.DBNull.Value) ? System.Convert.ToInt32(dr["Tenthmarks"]) : 0);
                            // Get InterMarks
                            int InterMarks = ((dr["InterMarks"] != System.DBNull.Value) ? System.Convert.ToInt32(dr["InterMarks"]) : 0);
                            // set Scholarship
                            bool Scholarship = false;
                            // Only the exact text "Y" sets the scholarship flag, so "y" or "Yes"
                            // leave it false. ImportStudentsData upper-cases the value first; this
                            // handler does not.
                            if (((dr["Scholarship"] != System.DBNull.Value) 
                                        && (dr["Scholarship"].ToString() == "Y"))) {
                                Scholarship = true;
                            }
                            // Get Admission type
                            char AdmissionType = 'D';
                            // An empty cell keeps 'D'. A non-empty value must trim to a single
                            // character, otherwise Convert.ToChar throws and the catch shows its
                            // message.
                            if ((dr["AdmissionType"] != System.DBNull.Value)) {
                                AdmissionType = System.Convert.ToChar(dr["AdmissionType"].ToString().Trim());
                            }
                            // Get Semester
                            int csSemesterId = this.CourseBranchSemester1.SemesterId;
                            // Get Email
                            string EmailId = ((dr["EmailId"] != System.DBNull.Value) ? dr["EmailId"].ToString() : "");
                            // Get Entrance Type
                            string EntranceType = ((dr["EntranceType"] != System.DBNull.Value) ? dr["EntranceType"].ToString() : "");
                            // Get Blood Group
                            string BloodGroup = ((dr["BloodGroup"] != System.DBNull.Value) ? dr["BloodGroup"].ToString() : "");
                            // Get Mobile
                            string ParentMobile = ((dr["ParentMobile"] != System.DBNull.Value) ? dr["ParentMobile"].ToString() : "");
                            // Get GurdianName
                            string GurdianName = ((dr["GurdianName"] != System.DBNull.Value) ? dr["GurdianName"].ToString() : "");
                            // Get Relation
                            string GurdianRelation = ((dr["Relation"] != System.DBNull.Value) ? dr["Relation"].ToString() : "");
                            // Get LastStudied
                            string LastStudied = ((dr["LastStudied"] != System.DBNull.Value) ? dr["LastStudied"].ToString() : "LastStudied");
                            // Get SubCaste
                            string subcaste = ((dr["SubCaste"] != System.DBNull.Value) ? dr["SubCaste"].ToString() : "");
                            double degreeMarks = 0;
                            if (((dr["DegreeMarks"] != System.DBNull.Value) 
                                        && (dr["DegreeMarks"].ToString() != ""))) {
                                degreeMarks = System.Convert.ToDouble(dr["DegreeMarks"]);
                            }
                            // get Batch;
                            int offlineBatch = System.Convert.ToInt16(this.ddlBatch.SelectedValue);
                            // ImportStudent fills this through ref with the new student's id. The
                            // value is appended to StudentIds only when the save succeeds.
                            long StudentId = 0;
                            // The first argument is fixed at 0. The address cell is passed for two
                            // parameters, with an empty string after the second one. An empty
                            // return string means the row was saved; any other text is an error
                            // message.
                            string retMsg = admnDAL.ImportStudent(0, StudentName, Gender, FatherName, Occupation, Income, DOB, Religion, PermanantAddress, PhoneNo, MobileNo, PermanantAddress, "", Rank, HTNo, SeatType, Caste, ParentEmail, IDMarks, csCourseId, csBranchId, DOA, ref StudentId, Tenthmarks, InterMarks, 0, Scholarship, AdmissionType, csSemesterId, EmailId, EntranceType, BloodGroup, ParentMobile, GurdianName, GurdianRelation, LastStudied, RollNo, offlineBatch, subcaste, degreeMarks);
                            if ((retMsg == "")) {
                                // For example, ids 101 and 102 leave StudentIds as "101,102,".
                                StudentIds.Append(string.Concat(StudentId.ToString(), ","));
                            }
                            else {
                                // Shows the failing row's roll number and the message. The break
                                // stops the import, so the rows after it are never read.
                                this.lblError.Text = (string.Concat(RollNo, (": " + retMsg)));
                                success = false;
                                break;
                            }
                        }
                        #endregion
                    }
                    if ((success == false)) {
                        // Only rows saved before the failing one are listed, because the failing
                        // row's id was never appended. An empty list is passed as "".
                        string res = admnDAL.DeleteStudents(StudentIds.ToString(), 'N');
                        // If DeleteStudents reports an error, that text replaces the row's error
                        // in lblError.
                        if ((res != "")) {
                            this.lblError.Text = (string.Concat("Error : ", res));
                        }
                    }
                    else {
                        // Also shown when the sheet had no row with a StudentName.
                        this.lblError.Text = "Students data imported successfully !";
                    }
                }
            }
            catch (System.Exception ex) {
                // Any exception, whether from opening the file, a bad cell conversion or a missing
                // column, shows only its message. This catch does not call DeleteStudents.
                this.lblError.Text = ex.Message;
            }
            finally {
                // The sheet is removed whether the import succeeded or failed.
                if (((filePath != "") 
                            && System.IO.File.Exists(filePath))) {
                    System.IO.File.Delete(filePath);
                }
            }
        }

		/// <summary>
		/// Called from script. Session state is read-only here, which is enough because
		/// GetUploadedSheetPath needs only the session id. The method always returns non-empty
		/// text: a success message, the failing row's message, a deletion error, or an exception
		/// message. It does not delete the uploaded sheet.
		/// </summary>
		[Ajax.AjaxMethod(HttpSessionStateRequirement.Read)]
        public string ImportStudentsData(int courseId, int branchId, int semesterId, string fileExt, string sheetName, int _batch) {
            string filePath = "";
            string retMsg = "";
            string RollNo = "";
            NsCAPDAL.CAPAdminDAL admnDAL = new NsCAPDAL.CAPAdminDAL();
            System.Text.StringBuilder StudentIds = new System.Text.StringBuilder();
            try {
                // Runs before any database work. A rejected fileExt throws ArgumentException,
                // which the catch turns into ":Invalid file extension." followed by a
                // DeleteStudents call with an empty list.
                filePath = this.GetUploadedSheetPath(fileExt);

                using (System.Data.OleDb.OleDbConnection oleconn = 
                    new System.Data.OleDb.OleDbConnection(string.Concat(
                            "Provider=Microsoft.Jet.OLEDB.4.0;data source=", filePath, 
                            ";Extended Properties=\'Excel 8.0;HDR=YES;ImportMixedTypes=text;imex=1\'"))) {
                    oleconn.Open();
                    System.Data.OleDb.OleDbCommand olecmd = new System.Data.OleDb.OleDbCommand();
                    olecmd.Connection = oleconn;
                    // The sheet name is trimmed and any "]" is removed so the text cannot close
                    // the bracket early. The "$" suffix is how the Jet provider names worksheets,
                    // so " Stu]dents " becomes Select * From [Students$].
                    olecmd.CommandText = string.Concat("Select * From [", sheetName.Trim().Replace("]", ""), "$]");
                    System.Data.OleDb.OleDbDataAdapter oAdapter = new System.Data.OleDb.OleDbDataAdapter(olecmd);
                    System.Data.DataTable oTable = new System.Data.DataTable();
                    oAdapter.Fill(oTable);
                    bool success = true;
                    // StudentName and Gender are declared outside the loop but are assigned again
                    // for every row before they are used.
                    string StudentName;
                    char Gender;
                    // Rows are read in sheet order and saved one at a time. The first failure
                    // stops the loop.
                    foreach (System.Data.DataRow dr in oTable.Rows) {
                        #region " Get and Process Excel Data "
                        // get RollNo
                        RollNo = ((dr["RollNo"] != System.DBNull.Value) ? dr["RollNo"].ToString() : "");
                        // A row is imported only when both RollNo and StudentName are non-empty.
                        // Other rows are skipped without any message.
                        if (((RollNo != "") 
                                && ((dr["StudentName"] != System.DBNull.Value) 
                                && (dr["StudentName"].ToString() != "")))) {
                            // get StudentName
                            StudentName = dr["StudentName"].ToString();
                            // Get Gender
                            Gender = '-';
                            // A one-letter gender is taken as is. A longer value keeps only its
                            // first letter, so "Male" becomes 'M'. An empty cell keeps '-'.
                            if ((dr["Gender"].ToString().Trim().Length == 1)) {
                                Gender = System.Convert.ToChar(dr["Gender"].ToString().Trim());
                            }
                            else if ((dr["Gender"].ToString().Trim().Length > 1)) {
                                Gender = System.Convert.ToChar(dr["Gender"].ToString().Trim().Substring(0, 1));
                            }
                            // Get FatherName
                            string FatherName = dr["FatherName"].ToString();
                            // Get Occupation
                            string Occupation = ((dr["Occupation"] != System.DBNull.Value) ? dr["Occupation"].ToString() : "");
                            // Get Income
                            double Income = ((dr["Income"] != System.DBNull.Value) ? System.Convert.ToDouble(dr["Income"]) : 0);
                            // Get DateOfBirth
                            string DOB = dr["DateOfBirth"].ToString();
                            // Birth date handling matches btnImport_Click: dd-MMM-yyyy when the
                            // parse succeeds, otherwise General.DateConversion.
                            System.DateTime dofBirth = default(System.DateTime);
                            if (System.DateTime.TryParse(DOB, out dofBirth)) {
                                DOB = dofBirth.ToString("dd-MMM-yyyy");
                            }
                            else {
                                DOB = General.DateConversion(DOB);
                            }
                            // Get Religion
                            string Religion = ((dr["Religion"] != System.DBNull.Value) ? dr["Religion"].ToString() : "");
                            // Get Address
                            string PermanantAddress = ((dr["Address"] != System.DBNull.Value) ? dr["Address"].ToString() : "");
                            // Get PhoneNo
                            string PhoneNo = ((dr["PhoneNo"] != System.DBNull.Value) ? dr["PhoneNo"].ToString() : "");
                            // Get MobileNo
                            string MobileNo = ((dr["MobileNo"] != System.DBNull.Value) ? dr["MobileNo"].ToString() : "");
                            // Get Rank
                            int Rank = ((dr["Rank"] != System.DBNull.Value) ? System.Convert.ToInt32(dr["Rank"]) : 0);
                            // Get HTNo
                            string HTNo = ((dr["HTNo"] != System.DBNull.Value) ? dr["HTNo"].ToString() : "");
                            // Get SeatType
                            char SeatType = 'C';
                            // DBNull keeps 'C', and a value longer than one character keeps its
                            // first letter. A single character is converted directly. An
                            // empty-string cell would reach Convert.ToChar and throw, which ends
                            // the import through the catch.
                            if ((dr["SeatType"] != System.DBNull.Value)) {
                                if ((dr["SeatType"].ToString().Length > 1)) {
                                    SeatType = char.Parse(dr["SeatType"].ToString().Substring(0, 1));
                                }
                                else {
                                    SeatType = System.Convert.ToChar(dr["SeatType"]);
                                }
                            }
                            // Get Caste
                            string Caste = ((dr["Caste"] != System.DBNull.Value) ? dr["Caste"].ToString() : "");
                            // Get ParentEmail
                            string ParentEmail = ((dr["ParentEmail"] != System.DBNull.Value) ? dr["ParentEmail"].ToString() : "");
                            // Get IDMarks
                            string IDMarks = ((dr["IDMarks"] != System.DBNull.Value) ? dr["IDMarks"].ToString() : "");
                            // Course Name
                            int csCourseId = courseId;
                            // Course, branch and semester come from the caller's arguments and are
                            // the same for every row.
                            int csBranchId = branchId;
                            // Date Of Admission
                            string DOA = dr["DateOfAdmission"].ToString();
                            // Same parse and fallback as the birth date. The check below then
                            // handles an empty result.
                            System.DateTime doah = default(System.DateTime);
                            if (System.DateTime.TryParse(DOA, out doah)) {
                                DOA = doah.ToString("dd-MMM-yyyy");
                            }
                            else {
                                DOA = General.DateConversion(DOA);
                            }
                            // When conversion yields no text, the admission date falls back to the
                            // 20th of September of the batch year, so batch B gives "20-Sep-B".
                            if ((DOA == "")) {
                                DOA = "20-Sep-" + _batch;
                            }
                            // Get Tenthmarks
                            int Tenthmarks = ((dr["Tenthmarks"] != System.DBNull.Value) ? System.Convert.ToInt32(dr["Tenthmarks"]) : 0);
                            // Get InterMarks
                            int InterMarks = ((dr["InterMarks"] != System.DBNull.Value) ? System.Convert.ToInt32(dr["InterMarks"]) : 0);
                            // set Scholarship
                            bool Scholarship = false;
                            // Upper-casing makes "y" count as well as "Y". "Yes" still does not
                            // match.
                            if (((dr["Scholarship"] != System.DBNull.Value) 
                                        && (dr["Scholarship"].ToString().ToUpper() == "Y"))) {
                                Scholarship = true;
                            }
                            // Get Admission type
                            char AdmissionType = 'D';
                            // An empty cell keeps 'D'. A value longer than one character after
                            // trimming makes Convert.ToChar throw.
                            if ((dr["AdmissionType"] != System.DBNull.Value)) {
                                AdmissionType = System.Convert.ToChar(dr["AdmissionType"].ToString().Trim());
                            }
                            // Get Semester
                            int csSemesterId = semesterId;
                            // Get Email
                            string EmailId = ((dr["EmailId"] != System.DBNull.Value) ? dr["EmailId"].ToString() : "");
                            // Get Entrance Type
                            string EntranceType = ((dr["EntranceType"] != System.DBNull.Value) ? dr["EntranceType"].ToString() : "");
                            // Get Blood Group
                            string BloodGroup = ((dr["BloodGroup"] != System.DBNull.Value) ? dr["BloodGroup"].ToString() : "");
                            // Get Mobile
                            string ParentMobile = ((dr["ParentMobile"] != System.DBNull.Value) ? dr["ParentMobile"].ToString() : "");
                            // Get GurdianName
                            string GurdianName = ((dr["GurdianName"] != System.DBNull.Value) ? dr["GurdianName"].ToString() : "");
                            // Get Relation
                            string GurdianRelation = ((dr["Relation"] != System.DBNull.Value) ? dr["Relation"].ToString() : "");
                            // Get LastStudied
                            string LastStudied = ((dr["LastStudied"] != System.DBNull.Value) ? dr["LastStudied"].ToString() : "LastStudied");
                            // Get SubCaste
                            string subcaste = ((dr["SubCaste"] != System.DBNull.Value) ? dr["SubCaste"].ToString() : "");
                            // DBNull and empty text both leave the degree marks at 0.
                            double degreeMarks = 0;
                            if (((dr["DegreeMarks"] != System.DBNull.Value) 
                                        && (dr["DegreeMarks"].ToString() != ""))) {
                                degreeMarks = System.Convert.ToDouble(dr["DegreeMarks"]);
                            }
                            // Filled by ImportStudent through ref with the new student's id.
                            long StudentId = 0;
                            // Takes the batch from the _batch argument rather than from the
                            // dropdown. Otherwise the argument layout matches btnImport_Click.
                            retMsg = admnDAL.ImportStudent(0, StudentName, Gender, FatherName, Occupation, Income, DOB, Religion, PermanantAddress, PhoneNo, MobileNo, PermanantAddress, "", Rank, HTNo, SeatType, Caste, ParentEmail, IDMarks, csCourseId, csBranchId, DOA, ref StudentId, Tenthmarks, InterMarks, 0, Scholarship, AdmissionType, csSemesterId, EmailId, EntranceType, BloodGroup, ParentMobile, GurdianName, GurdianRelation, LastStudied, RollNo, _batch, subcaste, degreeMarks);
                            if ((retMsg == "")) {
                                // Ids accumulate as "id,id," for a possible DeleteStudents call.
                                StudentIds.Append(string.Concat(StudentId.ToString(), ","));
                            }
                            else {
                                // Prefixes the roll number, for example "R1: <message>", and the
                                // break ends the loop.
                                retMsg = (RollNo + (": " + retMsg));
                                success = false;
                                break;
                            }
                        }
                        #endregion
                    }
                    // Runs only when ImportStudent itself returned a message. The failing row's
                    // text is kept in res while the earlier saves are deleted.
                    if ((success == false)) {
                        string res = retMsg;
                        // If DeleteStudents returns text, that text is returned instead of the
                        // row's message.
                        retMsg = admnDAL.DeleteStudents(StudentIds.ToString(), 'N');
                        if ((retMsg == "")) {
                            // The deletion succeeded, so the message is the failing row's own,
                            // which already names its roll number.
                            retMsg = res;
                        }
                    }
                    else {
                        // Also returned when no row qualified, for example when the sheet is
                        // empty.
                        retMsg = "Students data imported successfully !";
                    }
                }
            }
            catch (System.Exception ex) {
                // Messages are prefixed with the last roll number read, so staff can find the row
                // in the sheet. A row that cannot be read undoes the rows saved before it too.
                retMsg = (RollNo + (":" + ex.Message));
                // The return value of this deletion is not checked. retMsg keeps the exception
                // text.
                admnDAL.DeleteStudents(StudentIds.ToString(), 'N');
            }
            // The returned text is never empty, because each path above sets a message.
            return retMsg;
        }

		/// <summary>
		/// Called from script. Each row is saved in four stages: personal data, parent details,
		/// address and academic record. The personal save supplies StudentId, and the later stages
		/// use it. Nothing is deleted on failure, so rows saved earlier stay saved, and so do the
		/// stages of the failing row that ran before the failing stage. An empty return string
		/// means every row was saved. Otherwise the string is the first error, prefixed with its
		/// roll number.
		/// </summary>
		[Ajax.AjaxMethod(HttpSessionStateRequirement.Read)]
        public string ImportStudentsDataNew(int courseId, int branchId, int semesterId, string fileExt, string sheetName, int _batch, int sectionId, string studenttype) {
            string filePath = "";
            string retMsg = "";
            string RollNo = "";
            NsCAPDAL.CAPAdminDAL admnDAL = new NsCAPDAL.CAPAdminDAL();
            try {
                // Same session-bound path as ImportStudentsData. A rejected fileExt goes to the
                // catch, and the finally skips deletion because filePath is still "".
                filePath = this.GetUploadedSheetPath(fileExt);
                // Create a datatable
                System.Data.DataTable oTable = new System.Data.DataTable();
                using (System.Data.OleDb.OleDbConnection oleconn = 
                    new System.Data.OleDb.OleDbConnection(string.Concat(
                            "Provider=Microsoft.Jet.OLEDB.4.0;data source=", filePath, 
                            ";Extended Properties=\'Excel 8.0;HDR=YES;ImportMixedTypes=text;imex=1\'"))) {
                    oleconn.Open();
                    System.Data.OleDb.OleDbCommand olecmd = new System.Data.OleDb.OleDbCommand();
                    olecmd.Connection = oleconn;
                    // Same sheet-name cleanup and "$" suffix as ImportStudentsData.
                    olecmd.CommandText = string.Concat("Select * From [", sheetName.Trim().Replace("]", ""), "$]");
                    System.Data.OleDb.OleDbDataAdapter oAdapter = new System.Data.OleDb.OleDbDataAdapter(olecmd);
                    oAdapter.Fill(oTable);
                }
                // These variables are declared once and assigned again for each row before use.
                string SurName;
                string StudentName;
                string StudentFullName;
                string AdmissionNo;
                string Gender;
                char chrGender;
                string BloodGroup;
                string DOB;
                DateTime dtDOB;
                string fDOB;
                string Category;
                string Nationality = "Indian";
                string Religion;
                string MotherTongue;
                string Mole1;
                string HTNo;
                string Rank;
                string Caste;
                string AdmissionStatus;
                string DOA;
                DateTime dDOA;
                int SeatTypeID;
                System.Data.DataRow[] drs;
                string PhoneNo;
                string MobileNo;
                int SubCaste;
                // The lookup tables are loaded once before the loop and searched in memory with
                // DataTable.Select for every row.
                System.Data.DataTable dtSeatTypes = admnDAL.GetSeatTypes();
                System.Data.DataTable dtAgents = admnDAL.GetAgents();
                System.Data.DataTable dtCastes = admnDAL.GetCastes(0);
                bool Scholarship;
                string EmailId;
                string EntranceType;
                string DRealeationNo;
                int Maddsic_Code;
                string BankAcctNo;
                string RationCardNo;
                string AaddharNo;
                string uin;
                char HaveTc;
                char IsLateralEntry;
                char OtherStatus;
                int StudentId;
                char chrStudentType;
                foreach (System.Data.DataRow dr in oTable.Rows) {
                    // get RollNo
                    RollNo = dr["RollNo"].ToString().Trim();
                    if ((RollNo == "")) {
                        continue;
                    }
                    //************* Personal Data *************;
                    #region " Personal data Excel Data ";
                    // StudentName: SurName
                    SurName = dr["SurName"].ToString().Trim();
                    // StudentName: Name
                    StudentName = dr["StudentName"].ToString().Trim();
                    // A FullName cell takes priority. Otherwise the surname and name are joined
                    // with one space, so "A" and "B" give "A B". If both are blank, the result is
                    // a single space.
                    StudentFullName = dr["FullName"].ToString().Trim();
                    // Full name from surname and name
                    if ((StudentFullName == "")) {
                        StudentFullName = SurName + " " + StudentName;
                    }
                    // Get RegdNo/Admission No
                    AdmissionNo = dr["AdmissionNo"].ToString().Trim();
                    // Get Gender
                    Gender = dr["Gender"].ToString().Trim();
                    // An empty gender defaults to 'M'. Otherwise the first letter is used as it
                    // stands, so "Female" gives 'F' and "f" stays lower case.
                    chrGender = 'M';
                    if ((Gender.Length >= 1)) {
                        chrGender = System.Convert.ToChar(Gender.Substring(0, 1));
                    }
                    // Get BloodGroup
                    BloodGroup = dr["BloodGroup"].ToString().Trim();
                    // Get DOB
                    DOB = dr["DateOfBirth"].ToString().Trim();
                    // fDOB stays "" when the birth date cell is empty.
                    dtDOB = default(System.DateTime);
                    fDOB = "";
                    if ((DOB != string.Empty)) {
                        if (System.DateTime.TryParse(DOB, out dtDOB)) {
                            DOB = dtDOB.ToString("dd-MMM-yyyy");
                        }
                        else {
                            DOB = General.DateConversion(DOB);
                        }
                        // The converted text is parsed again with Convert.ToDateTime, formatted by
                        // General.IndianDateFormat, and stripped of every "/". Text that
                        // Convert.ToDateTime cannot parse throws and ends the import in the catch.
                        fDOB = General.IndianDateFormat(Convert.ToDateTime(DOB)).Replace("/", "");
                    }
                    // Get Category
                    Category = dr["Category"].ToString().Trim();
                    // Nationality
                    Nationality = "Indian";
                    // Get Religion
                    Religion = dr["Religion"].ToString().Trim();
                    // Get MotherTongue
                    MotherTongue = dr["MotherTongue"].ToString().Trim();
                    // A blank mother tongue is saved as "Telugu".
                    if ((MotherTongue == "")) {

                        MotherTongue = "Telugu";
                    }
                    // Get Mole/Scar
                    Mole1 = dr["Mole1"].ToString().Trim();
                    // A second mark goes on a new line after the first. If Mole1 is blank, the
                    // result starts with the line break.
                    if ((dr["Mole2"].ToString() != "")) {
                        Mole1 = (Mole1 + ("\r\n" + dr["Mole2"].ToString().Trim()));
                    }
                    // Get HTNo
                    HTNo = dr["HTNo"].ToString().Trim();
                    // Get Rank
                    Rank = dr["Rank"].ToString().Trim();
                    // Get Caste
                    Caste = dr["Caste"].ToString().Trim();
                    // Category and Caste fill each other when exactly one of them is blank. When
                    // both are blank, both stay blank.
                    if (((Category == string.Empty) 
                                && (Caste != string.Empty))) {
                        Category = Caste;
                    }
                    else if (((Caste == string.Empty) 
                                && (Category != string.Empty))) {
                        Caste = Category;
                    }
                    // Get Admission Status
                    char AdmissionStatusType = 'D';
                    // Only the first letter is kept, so "Lateral" gives 'L'. 'L' is the value that
                    // makes the diploma columns below be read. An empty cell keeps 'D'.
                    AdmissionStatus = dr["AdmissionStatus"].ToString().Trim();
                    if ((AdmissionStatus.Length > 1)) {
                        AdmissionStatusType = char.Parse(AdmissionStatus.Substring(0, 1));
                    }
                    else if ((AdmissionStatus.Length == 1)) {
                        AdmissionStatusType = char.Parse(AdmissionStatus);
                    }
                    // Get DateOfAdmission
                    DOA = dr["DateOfAdmission"].ToString().Trim();
                    // A blank admission date becomes "01/08/" plus the batch before going through
                    // General.DateConversion. Non-empty text that TryParse rejects goes to
                    // General.DateConversion as it stands.
                    dDOA = default(System.DateTime);
                    if (((DOA != string.Empty) 
                                && System.DateTime.TryParse(DOA, out dDOA))) {
                        DOA = dDOA.ToString("dd-MMM-yyyy");
                    }
                    else {
                        if ((DOA == string.Empty)) {
                            DOA = ("01/08/" + _batch);
                        }
                        DOA = General.DateConversion(DOA);
                    }
                    // Get Seat Type
                    SeatTypeID = 0;
                    // The seat type is matched by its full name first and by its short name
                    // second. Single quotes are doubled for the Select filter syntax, so O'C is
                    // searched as 'O''C'.
                    drs = dtSeatTypes.Select(string.Concat("seattype='", dr["seattype"].ToString().Trim().Replace("'", "''"), "'"));
                    if ((drs.Length == 0)) {
                        drs = dtSeatTypes.Select(string.Concat("shortname='", dr["seattype"].ToString().Trim().Replace("'", "''"), "'"));
                    }
                    if ((drs.Length > 0)) {
                        // The first match supplies the id. With no match the id stays 0, and the
                        // personal save below is replaced by an "Invalid seat type" error.
                        SeatTypeID = System.Convert.ToInt16(drs[0]["seattypeid"]);
                    }
                    // PhoneNo
                    PhoneNo = dr["PhoneNo"].ToString().Trim();
                    // Landline numbers longer than 15 characters are cut to their first 15
                    // characters.
                    if ((PhoneNo.Length > 15)) {
                        PhoneNo = PhoneNo.Substring(0, 15);
                    }
                    MobileNo = dr["MobileNo"].ToString().Trim();
                    // SubCaste
                    SubCaste = 0;
                    // Looks up the caste row whose name equals either Category or Caste, then
                    // looks for the sub-caste among that row's children (parentid). If either
                    // lookup finds nothing, SubCaste stays 0. The raw sub-caste text is also
                    // passed to the save separately.
                    drs = dtCastes.Select(string.Concat(
                            "castename='", Category.Replace("'", "''"), "' or castename='", Caste.Replace("'", "''"), "'"));
                    if ((drs.Length > 0)) {
                        drs = dtCastes.Select(string.Concat(
                                "parentid=", drs[0]["casteid"].ToString(), " and castename='", dr["subcaste"].ToString().Trim().Replace("'", "''"), "'"));
                        if ((drs.Length > 0)) {
                            SubCaste = System.Convert.ToInt16(drs[0]["casteid"]);
                        }
                    }
                    // scholarship
                    Scholarship = false;
                    // Any value starting with Y or y, such as "Yes", sets the flag.
                    if (((dr["Scholarship"].ToString().Trim().Length > 0) 
                                && (dr["Scholarship"].ToString().Trim().Substring(0, 1).ToUpper() == "Y"))) {
                        Scholarship = true;
                    }
                    EmailId = dr["EmailId"].ToString().Trim();
                    EntranceType = dr["EntranceType"].ToString().Trim();
                    // These two values are fixed for every row and are not read from the sheet.
                    DRealeationNo = "";
                    Maddsic_Code = 0;
                    BankAcctNo = dr["BankACNo"].ToString().Trim();
                    RationCardNo = dr["RationCardNo"].ToString().Trim();
                    AaddharNo = dr["AadharCardNo"].ToString().Trim();
                    uin = dr["passportno"].ToString().Trim();
                    // These status flags are fixed for every row.
                    HaveTc = 'N';
                    IsLateralEntry = '-';
                    OtherStatus = '-';
                    // StudentId is reset to 0 before the personal save, which fills it through
                    // ref.
                    StudentId = 0;
                    // The personal save can change this value through ref before the later stages
                    // use it.
                    chrStudentType = 'N';
                    // A student mobile number must have exactly 10 characters when present. The
                    // check runs before this row saves anything, but the break ends the import
                    // with earlier rows still saved.
                    if (((MobileNo.Trim() != string.Empty) 
                                && (MobileNo.Length != 10))) {
                        retMsg = string.Concat(RollNo, ":Student mobile number length should be 10");
                        break;
                    }
                    // The parent numbers are read here so they can be checked before the personal
                    // save. They are later passed to UpdateParentDetails.
                    string FatherPhoneNo = dr["ParentMobileNo"].ToString().Trim();
                    string MPhoneNo = dr["MotherMobileNo"].ToString().Trim();
                    // Parent mobile numbers follow the same rule, also before any save.
                    if (((FatherPhoneNo.Trim() != string.Empty) 
                                && (FatherPhoneNo.Length != 10))) {
                        retMsg = (RollNo + ":Father mobile number length should be 10");
                        break;
                    }
                    if (((MPhoneNo.Trim() != string.Empty) 
                                && (MPhoneNo.Length != 10))) {
                        retMsg = (RollNo + ":Mother mobile number length should be 10");
                        break;
                    }
                    // Agent
                    int agentId = 0;
                    // The agent code is checked against the agent list, and the agent's id is saved
                    // with the student.
                    if ((dr["agentcode"].ToString().Trim() != string.Empty)) {
                        // The agent code must exist in the agent list. An unknown code stops the
                        // import, and the error shows the cell text untrimmed.
                        drs = dtAgents.Select(string.Concat(
                                "agentcode='", dr["agentcode"].ToString().Trim().Replace("'", "''"), "'"));
                        if ((drs.Length == 0)) {
                            retMsg = string.Concat(RollNo, ":Invalid agent code(", dr["agentcode"].ToString(), ")");
                            break;
                        }
                        // The first matching row supplies the agent id that is saved with the
                        // student.
                        agentId = System.Convert.ToInt32(drs[0]["agentid"]);
                    }
                    #endregion

                    #region " Save Personal Data "
                    // The personal save runs only when a seat type was matched.
                    // char.Parse(studenttype) throws unless studenttype is exactly one character.
                    if ((SeatTypeID > 0)) {

                        retMsg = admnDAL.InsertUpdateStudentPersonalData(StudentId, RollNo, StudentFullName, courseId, branchId, semesterId, AdmissionNo, chrGender, BloodGroup, DOB, Category, Nationality, Religion, MotherTongue, Mole1, HTNo, Rank, Caste, DOA, SeatTypeID, AdmissionStatusType, PhoneNo, MobileNo, SubCaste, Scholarship, EmailId, EntranceType, DRealeationNo, Maddsic_Code, BankAcctNo, RationCardNo, AaddharNo, HaveTc, IsLateralEntry, OtherStatus, 1, ref StudentId, ref chrStudentType, SurName, StudentName, sectionId, agentId, 'F', char.Parse(studenttype), dr["subcaste"].ToString().Trim(), _batch, fDOB, uin);
                    }
                    else {
                        retMsg = "Invalid seat type(" + RollNo + ")";
                    }
                    // Any message stops the import. For example, an unmatched seat type on roll R1
                    // returns "R1-Personal Data:Invalid seat type(R1)".
                    if (retMsg != string.Empty) {
                        retMsg = (RollNo + ("-Personal Data:" + retMsg));
                        break;
                    }
                    #endregion

                    // When the caller asks for type 'A', the later stages use 'A' no matter what
                    // the personal save returned.
                    if (studenttype == "A") {
                        chrStudentType = 'A';
                    }

                    #region " Parent Data Excel Data "
                    string FatherName = dr["FatherName"].ToString().Trim();
                    string Occupation = dr["Occupation"].ToString().Trim();
                    string FatherEmailId = dr["FatherEmail"].ToString().Trim();
                    string MotherName = dr["MotherName"].ToString().Trim();
                    string MOccupation = dr["Moccupation"].ToString().Trim();
                    string GuardianName = dr["GurdianName"].ToString().Trim();
                    string GPhoneNo = dr["GurdianPhoneNo"].ToString().Trim();
                    string GAddress = dr["GurdianAddress"].ToString().Trim();
                    // Stays 0 when the Income cell is not numeric.
                    double Income = 0;
                    // The guardian phone number is cut to 15 characters, like the landline above.
                    if ((GPhoneNo.Length > 15)) {
                        GPhoneNo = GPhoneNo.Substring(0, 15);
                    }
                    // TryParse already sets Income. The Parse call that follows produces the same
                    // value.
                    if (double.TryParse(dr["Income"].ToString().Trim(), out Income)) {
                        Income = double.Parse(dr["Income"].ToString().Trim());
                    }
                    string FatherAadharNo = dr["fatheraadharno"].ToString().Trim();
                    string MotherAadharNo = dr["motheraadharno"].ToString().Trim();
                    // Save All student Parent data;
                    retMsg = admnDAL.UpdateParentDetails(StudentId, FatherName, Occupation, FatherPhoneNo, FatherEmailId, MotherName, MOccupation, MPhoneNo, GuardianName, GPhoneNo, GAddress, Income, chrStudentType, FatherAadharNo, MotherAadharNo);
                    // At this point the row's personal data is already saved. A parent-data
                    // failure stops the import without removing it.
                    if ((retMsg != "")) {
                        retMsg = (RollNo + ("-Parent Data:" + retMsg));
                        break;
                    }
                    #endregion

                    #region " Address Data Excel Data "
                    // The plain names read the P (permanent) columns, and the C names read the
                    // C (correspondence) columns.
                    string DoorNo = dr["PDoorNo"].ToString().Trim();
                    // The P columns hold the permanent address and are also sent as separate
                    // fields below.
                    string Street = dr["PStreet"].ToString().Trim();
                    string Village = dr["PVillage"].ToString().Trim();
                    string Mandal = dr["Pmandal"].ToString().Trim();
                    string District = dr["Pdistrict"].ToString().Trim();
                    string State = dr["PState"].ToString().Trim();
                    string Pin = dr["PPin"].ToString().Trim();
                    string CDoorNo = dr["CDoorNo"].ToString().Trim();
                    string CStreet = dr["CStreet"].ToString().Trim();
                    string CVillage = dr["CVillage"].ToString().Trim();
                    string CMandal = dr["CMandal"].ToString().Trim();
                    string CDistrict = dr["CDistrict"].ToString().Trim();
                    string CState = dr["CState"].ToString().Trim();
                    string CPin = dr["CPin"].ToString().Trim();
                    // Save All Student Address data;
                    System.Text.StringBuilder PAddress = new System.Text.StringBuilder();
                    // Each address is built as one block of text, in the order door, street,
                    // village, mandal, district, state, pin.
                    System.Text.StringBuilder CAddress = new System.Text.StringBuilder();
                    // Non-blank parts are joined with line breaks. Door "1", village "V" and pin
                    // "5" give "1\r\nV\r\n5". When the pin is blank, the block ends with a line
                    // break.
                    if ((DoorNo != "")) {
                        PAddress.Append(DoorNo + "\r\n");
                    }
                    if ((Street != "")) {
                        PAddress.Append(Street + "\r\n");
                    }
                    if ((Village != "")) {
                        PAddress.Append(Village + "\r\n");
                    }
                    if ((Mandal != "")) {
                        PAddress.Append(Mandal + "\r\n");
                    }
                    if ((District != "")) {
                        PAddress.Append(District + "\r\n");
                    }
                    if ((State != "")) {
                        PAddress.Append(State + "\r\n");
                    }
                    if ((Pin != "")) {
                        PAddress.Append(Pin);
                    }
                    if ((CDoorNo != "")) {
                        CAddress.Append(CDoorNo + "\r\n");
                    }
                    if ((CStreet != "")) {
                        CAddress.Append(CStreet + "\r\n");
                    }
                    if ((CVillage != "")) {
                        CAddress.Append(CVillage + "\r\n");
                    }
                    if ((CMandal != "")) {
                        CAddress.Append(CMandal + "\r\n");
                    }
                    if ((CDistrict != "")) {
                        CAddress.Append(CDistrict + "\r\n");
                    }
                    if ((CState != "")) {
                        CAddress.Append(CState + "\r\n");
                    }
                    if ((CPin != "")) {
                        CAddress.Append(CPin);
                    }
                    // When every P part is blank, the single PAddress cell is used instead. The C
                    // side below falls back to CAddress in the same way.
                    if ((PAddress.Length == 0)) {
                        PAddress.Append(dr["PAddress"].ToString());
                    }
                    if ((CAddress.Length == 0)) {
                        CAddress.Append(dr["CAddress"].ToString());
                    }
                    // The four numeric arguments on each side are fixed at 0. The separate parts
                    // and the joined blocks are both sent.
                    retMsg = admnDAL.UpdateStudentAddress(StudentId, DoorNo, Street, 0, 0, 0, 0, Pin, CDoorNo, CStreet, 0, 0, 0, 0, CPin, State, District, Mandal, Village, CState, CDistrict, CMandal, CVillage, PAddress.ToString(), CAddress.ToString(), chrStudentType);
                    // A failure here leaves this row's personal and parent data saved.
                    if ((retMsg != "")) {
                        retMsg = (RollNo + ("-Address Data:" + retMsg));
                        break;
                    }
                    #endregion

                    #region " Student Acadamic Record Data "
                    // SSC fields. Each numeric cell that does not parse leaves its value at 0.
                    string TSC_HTNo = dr["SSCHTNo"].ToString().Trim();
                    string TSC_Board = dr["SSCBoard"].ToString().Trim();
                    int TSC_YOP = 0;
                    // TryParse has already set the value. Convert.ToInt16 then repeats the
                    // conversion and throws for numbers above 32767.
                    if (int.TryParse(dr["SSCYOP"].ToString().Trim(), out TSC_YOP)) {
                        TSC_YOP = System.Convert.ToInt16(dr["SSCYOP"].ToString().Trim());
                    }
                    string TSC_InstituteName = dr["SSCSchool"].ToString().Trim();
                    int TSC_MaxMarks = 0;
                    double TSC_Marks = 0;
                    if (int.TryParse(dr["SSCMaxMarks"].ToString().Trim(), out TSC_MaxMarks)) {
                        TSC_MaxMarks = System.Convert.ToInt16(dr["SSCMaxMarks"].ToString().Trim());
                    }
                    if (double.TryParse(dr["SSCObtainedMarks"].ToString().Trim(), out TSC_Marks)) {
                        TSC_Marks = System.Convert.ToDouble(dr["SSCObtainedMarks"].ToString().Trim());
                    }
                    double TSC_Per = 0;
                    // The percentage is computed only when the maximum is above 0. For example,
                    // 450 of 600 gives 75.
                    if ((TSC_MaxMarks > 0)) {
                        TSC_Per = ((TSC_Marks / TSC_MaxMarks) * 100);
                    }
                    string Int_HTNo = dr["InterHTNo"].ToString().Trim();
                    string Int_Board = dr["InterBoard"].ToString().Trim();
                    int Int_YOP = 0;
                    if (int.TryParse(dr["InterYOP"].ToString().Trim(), out Int_YOP)) {
                        Int_YOP = System.Convert.ToInt16(dr["InterYOP"].ToString().Trim());
                    }
                    string Int_InstituteName = dr["InterCollege"].ToString().Trim();
                    int Int_MaxMarks = 0;
                    double Int_Marks = 0;
                    double Int_Per = 0;
                    if (int.TryParse(dr["InterMaxMarks"].ToString().Trim(), out Int_MaxMarks)) {
                        Int_MaxMarks = System.Convert.ToInt16(dr["InterMaxMarks"].ToString().Trim());
                    }
                    if (double.TryParse(dr["InterObtainedMarks"].ToString().Trim(), out Int_Marks)) {
                        Int_Marks = System.Convert.ToDouble(dr["InterObtainedMarks"].ToString().Trim());
                    }
                    // Intermediate percentage uses the same rule, so 900 of 1000 gives 90.
                    if ((Int_MaxMarks > 0)) {
                        Int_Per = ((Int_Marks / Int_MaxMarks) * 100);
                    }
                    // For the degree, marks and maximum are saved but no percentage is computed.
                    string Drg_RegdNo = dr["DegreeRegNo"].ToString().Trim();
                    string Drg_Board = dr["DegreeUniv"].ToString().Trim();
                    int Drg_YOP = 0;
                    if (int.TryParse(dr["DegreeYOP"].ToString().Trim(), out Drg_YOP)) {
                        Drg_YOP = System.Convert.ToInt16(dr["DegreeYOP"].ToString().Trim());
                    }
                    string Drg_InstituteName = dr["DegreeCollege"].ToString().Trim();
                    int Drg_MaxMarks = 0;
                    double Drg_Marks = 0;
                    if (int.TryParse(dr["DegreeMaxMarks"].ToString().Trim(), out Drg_MaxMarks)) {
                        Drg_MaxMarks = System.Convert.ToInt16(dr["DegreeMaxMarks"].ToString());
                    }
                    if (double.TryParse(dr["DegreeObtainedMarks"].ToString().Trim(), out Drg_Marks)) {
                        Drg_Marks = System.Convert.ToDouble(dr["DegreeObtainedMarks"].ToString().Trim());
                    }
                    // Diploma fields stay empty or 0 unless the admission status starts with 'L'.
                    string Dip_RegdNo = "";
                    string Dip_Board = "";
                    int Dip_YOP = 0;
                    string Dip_InstituteName = "";
                    int Dip_MaxMarks = 0;
                    double Dip_Marks = 0;
                    if ((AdmissionStatusType == 'L')) {
                        Dip_RegdNo = dr["DiplomaHTNo"].ToString().Trim();
                        Dip_Board = dr["DiplomaBoard"].ToString().Trim();
                        // Here TryParse gets the untrimmed text, and Convert.ToInt16 reads the
                        // cell object directly.
                        if (int.TryParse(dr["DiplomaYOP"].ToString(), out Dip_YOP)) {
                            Dip_YOP = System.Convert.ToInt16(dr["DiplomaYOP"]);
                        }
                        Dip_InstituteName = dr["DiplomaCollege"].ToString().Trim();
                        if (int.TryParse(dr["DiplomaMaxMarks"].ToString().Trim(), out Dip_MaxMarks)) {
                            Dip_MaxMarks = System.Convert.ToInt16(dr["DiplomaMaxMarks"].ToString().Trim());
                        }
                        if (double.TryParse(dr["DiplomaObtainedMarks"].ToString().Trim(), out Dip_Marks)) {
                            Dip_Marks = System.Convert.ToDouble(dr["DiplomaObtainedMarks"].ToString().Trim());
                        }
                    }
                    double TSC_Grade = 0;
                    double Int_Grade = 0;
                    // The two spellings of the column name reach the same column, because DataRow
                    // lookup by name ignores case when there is no exact match.
                    if ((dr["tenthgrade"].ToString().Trim() != string.Empty)) {
                        TSC_Grade = System.Convert.ToDouble(dr["TenthGrade"].ToString().Trim());
                    }
                    if ((dr["intergrade"].ToString().Trim() != string.Empty)) {
                        Int_Grade = System.Convert.ToDouble(dr["intergrade"].ToString().Trim());
                    }
                    string TSC_GradeLetter = dr["tenthgradeletter"].ToString().Trim();
                    string Int_GradeLetter = dr["intergradeletter"].ToString().Trim();
                    // Save Student Acadamical Record Data;
                    retMsg = admnDAL.UpdateStudentAcadamicRecord(StudentId, TSC_HTNo, TSC_Board, TSC_YOP, TSC_InstituteName, TSC_MaxMarks, TSC_Marks, TSC_Per, Int_HTNo, Int_Board, Int_YOP, Int_InstituteName, Int_MaxMarks, Int_Marks, Int_Per, Dip_RegdNo, Dip_Board, Dip_YOP, Dip_InstituteName, Dip_MaxMarks, Dip_Marks, Drg_RegdNo, Drg_Board, Drg_YOP, Drg_InstituteName, Drg_MaxMarks, Drg_Marks, chrStudentType, TSC_Grade, Int_Grade, TSC_GradeLetter, Int_GradeLetter);
                    // A failure here leaves the first three stages of this row saved.
                    if ((retMsg != "")) {
                        retMsg = (RollNo + ("-Acadamic Record Data:" + retMsg));
                        break;
                    }
                    #endregion
                }
            }
            catch (System.Exception ex) {
                // The message carries the roll number of the last row reached. Nothing saved
                // earlier is deleted.
                retMsg = (RollNo + (":" + ex.Message));
            }
            finally {
                // The uploaded sheet is removed after every run that got a checked path, whether
                // or not the import succeeded.
                if (((filePath != "") 
                            && System.IO.File.Exists(filePath))) {
                    System.IO.File.Delete(filePath);
                }
            }
            // "" means every row with a roll number passed all four stages.
            return retMsg;
        }
    }
}
