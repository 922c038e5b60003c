using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Web;

/// <summary>
/// Shared helpers of the admissions pages: dates, report headings and utility buttons.
/// </summary>
public class General
{
    static readonly string[] DateFormats = { "d/M/yyyy", "d-M-yyyy", "d.M.yyyy", "d-MMM-yyyy", "d/M/yyyy h:mm:ss tt", "d/M/yyyy H:mm:ss", "yyyy-M-d", "yyyy-M-d H:mm:ss" };

    static readonly string[] Units = { "", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten",
        "Eleven", "Twelve", "Thirteen", "Fourteen", "Fifteen", "Sixteen", "Seventeen", "Eighteen", "Nineteen" };
    static readonly string[] Tens = { "", "", "Twenty", "Thirty", "Forty", "Fifty", "Sixty", "Seventy", "Eighty", "Ninety" };
    static readonly string[] Ordinals = { "", "First", "Second", "Third", "Fourth", "Fifth", "Sixth", "Seventh", "Eighth", "Ninth", "Tenth",
        "Eleventh", "Twelfth", "Thirteenth", "Fourteenth", "Fifteenth", "Sixteenth", "Seventeenth", "Eighteenth", "Nineteenth", "Twentieth" };

    /// <summary>Parses a date typed as dd/mm/yyyy (also with '-' or '.', or yyyy-mm-dd).</summary>
    static bool TryParseDate(string date, out DateTime value)
    {
        return DateTime.TryParseExact((date ?? "").Trim(), DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out value);
    }

    /// <summary>Turns a date entered as dd/mm/yyyy into yyyy-MM-dd for the database; anything else comes back as it is.</summary>
    public static string DateConversion(string date)
    {
        DateTime value;
        return TryParseDate(date, out value) ? value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : date;
    }

    /// <summary>dd/MM/yyyy</summary>
    public static string IndianDateFormat(DateTime date)
    {
        return date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
    }

    /// <summary>The time now in India (UTC+05:30).</summary>
    public static DateTime ConvertUTCTimeToIndianTime()
    {
        return DateTime.UtcNow.AddMinutes(330);
    }

    /// <summary>The academic year now, starting in June: 2026-27.</summary>
    public static string AcadamicYear
    {
        get
        {
            DateTime now = ConvertUTCTimeToIndianTime();
            int start = now.Month >= 6 ? now.Year : now.Year - 1;
            return start + "-" + ((start + 1) % 100).ToString("00");
        }
    }

    static string NumberInWords(int n)
    {
        if (n < 20) return Units[n];
        if (n < 100) return (Tens[n / 10] + " " + Units[n % 10]).Trim();
        if (n < 1000) return (Units[n / 100] + " Hundred " + NumberInWords(n % 100)).Trim();
        return (NumberInWords(n / 1000) + " Thousand " + NumberInWords(n % 1000)).Trim();
    }

    /// <summary>A date in words: "Fifteenth August Two Thousand Five".</summary>
    public static string DateInWords(string date)
    {
        return DateInWords(date, false);
    }

    /// <summary>A date in words, in capitals when upperCase; an empty or unreadable date gives an empty string.</summary>
    public static string DateInWords(string date, bool upperCase)
    {
        DateTime value;
        if (!TryParseDate(date, out value) && !DateTime.TryParse(date, CultureInfo.InvariantCulture, DateTimeStyles.None, out value))
            return "";
        string day = value.Day <= 20 ? Ordinals[value.Day] : Tens[value.Day / 10] + (value.Day % 10 == 0 ? "" : " " + Ordinals[value.Day % 10]);
        if (value.Day == 30) day = "Thirtieth";
        string words = day + " " + CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName(value.Month) + " " + NumberInWords(value.Year);
        return upperCase ? words.ToUpper() : words;
    }

    /// <summary>The heading of a report: the college's banner and the title.</summary>
    public static string ReportHead(string title)
    {
        return "<div class='reportHead'><img src='../images/reporthead.png' alt=''/><div class='mainhead'>" + title + "</div></div>";
    }

    /// <summary>Print and cancel buttons under a report; they call the shared script (an empty cancel script: CancelReport).</summary>
    public static string AppendUtilityButtons(bool allowPrint, string cancelScript)
    {
        StringBuilder sb = new StringBuilder("<div class='utilityButtons'>");
        if (allowPrint)
            sb.Append("<input type='button' class='buttonStyle' value='Print' onclick='PrintReport(this)'/> ");
        sb.Append("<input type='button' class='buttonStyle' value='Cancel' onclick=\"" + HttpUtility.HtmlAttributeEncode(string.IsNullOrEmpty(cancelScript) ? "CancelReport(this)" : cancelScript) + "\"/>");
        return sb.Append("</div>").ToString();
    }

    /// <summary>The physical path of an image of the site.</summary>
    public static string GetImagePath(string folder, string fileName)
    {
        return HttpContext.Current.Server.MapPath("~/" + folder + "/" + fileName);
    }

    /// <summary>The file name (without .jpg) of a student's photo under StudentPhotos: a hash of the roll number.</summary>
    public string EncryptPhoto(string rollNo)
    {
        using (MD5 md5 = MD5.Create())
            return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes((rollNo ?? "").Trim().ToUpper()))).Replace("-", "").ToLower();
    }

    /// <summary>The address of a student's photo: by roll number, else by student id, else the blank picture.</summary>
    public string RetunStudentPhotoPath(string rollNo, string studentId)
    {
        return VirtualPathUtility.ToAbsolute(PhotoFile("StudentPhotos", EncryptPhoto(rollNo), studentId));
    }

    /// <summary>Whether a file of that name is in a folder of the site (scanned certificates: scannedfiles).</summary>
    public bool CheckFileExisting(string folder, string fileName)
    {
        return fileName != "" && File.Exists(HttpContext.Current.Server.MapPath("~/" + folder + "/" + fileName));
    }

    /// <summary>The file of a student's photo for a PDF: by roll number, else by student id, else the blank picture.</summary>
    public string RetunStudentPhotoPathPDF(string rollNo, string studentId)
    {
        return HttpContext.Current.Server.MapPath(PhotoFile("StudentPhotos", EncryptPhoto(rollNo), studentId));
    }

    /// <summary>The file of an employee's photo for a PDF (EmployeePhotos/code.jpg or id.jpg), else the blank picture.</summary>
    public string RetunEmployeePhotoPathPDF(string employeeCode, string employeeId)
    {
        return HttpContext.Current.Server.MapPath(PhotoFile("EmployeePhotos", employeeCode, employeeId));
    }

    /// <summary>The site path (~/...) of the first photo of those names in the folder, else of the blank picture.</summary>
    static string PhotoFile(string folder, params string[] names)
    {
        foreach (string name in names)
            if (File.Exists(HttpContext.Current.Server.MapPath("~/" + folder + "/" + name + ".jpg")))
                return "~/" + folder + "/" + name + ".jpg";
        return "~/Images/imgna.gif";
    }

    /// <summary>The nationality list of the admission form.</summary>
    public string ShowNationality()
    {
        return "<select id='nationality'><option>Indian</option><option>NRI</option><option>Foreign National</option></select>";
    }

    /// <summary>The admission form of a student as HTML: photo and the saved details, or the message when there is no such student.</summary>
    public string ShowStudentDetails(string rollNo)
    {
        string message = "";
        System.Data.DataTable dt = new NsCAPDAL.CAPAdminDAL().GetStudentDetails(rollNo, ref message);
        if (dt.Rows.Count == 0)
            return message;
        System.Data.DataRow dr = dt.Rows[0];
        StringBuilder sb = new StringBuilder(ReportHead("ADMISSION FORM " + AcadamicYear));
        sb.Append("<table class='reportTable' cellpadding='3' width='90%' align='center'><tr><td colspan='3' align='right'><img src='" +
            RetunStudentPhotoPath(rollNo, dr["studentid"].ToString()) + "' alt='' width='100'/></td></tr>");
        string[] rows = { "Roll No", "rollno", "Admission No", "admissionno", "Name", "studentname", "Course", "coursename", "Branch", "branchname",
            "Semester", "semestername", "Batch", "batch", "Gender", "gender", "Date of Birth", "dob", "Date of Admission", "doa", "Category", "category",
            "Caste", "caste", "Seat Type", "seattype", "Entrance", "entrancetype", "Hall Ticket No", "eamcethallticketno", "Rank", "eamcetrank",
            "Nationality", "nationality", "Religion", "religion", "Mother Tongue", "mothertongue", "Blood Group", "bloodgroup",
            "Identification Marks", "identificationmarks", "Mobile No", "mobileno", "Email", "emailid", "Aadhar No", "aadharno",
            "Father", "fathername", "Father's Occupation", "fatheroccupation", "Father's Mobile", "fathermobileno", "Mother", "mothername",
            "Annual Income", "annualincome", "Permanent Address", "permanentaddress", "Present Address", "presentaddress",
            "SSC", "sscpercent", "Intermediate", "interpercent" };
        for (int i = 0; i < rows.Length; i += 2)
        {
            object v = dr[rows[i + 1]];
            string text = v is DateTime ? IndianDateFormat((DateTime)v) : v.ToString();
            sb.Append("<tr><td class='reportHeading1'>" + rows[i] + "</td><td colspan='2'>" + HttpUtility.HtmlEncode(text).Replace("\r\n", "<br/>") + "</td></tr>");
        }
        return sb.Append("</table>").Append(AppendUtilityButtons(true, "$('#divReport').html('')")).ToString();
    }
}
