using System;
using System.Data;
using System.Security.Cryptography;
using System.Text;

namespace NsCAPDAL
{
    public partial class CAPAdminDAL
    {
        #region ID cards

        /// <summary>
        /// What an ID card shows of a student: the class now, parents' phones, hostel and room, and the
        /// route and halt the student takes. Filters follow in the callers' SQL.
        /// </summary>
        internal const string IdCardStudents =
            "select s.studentid as \"studentid\", r.rollno as \"rollno\", s.studentname as \"studentname\", s.gender as \"gender\", " +
            "s.bloodgroup as \"bloodgroup\", to_char(s.dob, 'DD/MM/YYYY') as \"dob\", coalesce(s.joinedbatch, r.batch) as \"joinedbatch\", " +
            "r.batch as \"acadamicbatch\", c.duration as \"noofyears\", c.coursename as \"course\", b.shortname as \"branch\", " +
            "coalesce(p.fathermobileno, '') as \"fathermobilenumber\", coalesce(p.mothermobileno, '') as \"mothermobilenumber\", " +
            "coalesce(ho.hostelname, '') as \"hostelname\", s.roomno as \"roomno\", coalesce(ha.halt, '') as \"halt\", coalesce(ro.routeno, '') as \"routeno\" " +
            "from students s join tblrollnumbers r on r.studentid = s.studentid join courses c on c.courseid = r.courseid " +
            "join branches b on b.branchid = r.branchid left join studentparents p on p.studentid = s.studentid " +
            "left join hostels ho on ho.hostelid = s.hostelid left join studenttransport t on t.studentid = s.studentid " +
            "left join halts ha on ha.haltid = t.haltid left join routes ro on ro.routeid = ha.routeid where r.rollno is not null ";

        /// <summary>The class filter of the ID card queries: a course, a branch (0 all) and a semester (0 or -1 all).</summary>
        internal const string IdCardClass = "and r.courseid = @p0 and (@p1 = 0 or r.branchid = @p1) and (@p2 <= 0 or r.semesterid = @p2) ";

        /// <summary>Roll numbers or employee codes typed in, separated by commas, semicolons or white space, in capitals.</summary>
        internal static string[] SplitNumbers(string numbers)
        {
            return numbers.ToUpper().Split(new char[] { ',', ';', ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>The college's name and address.</summary>
        public DataTable GetCollegeDetails()
        {
            return GetDataTable("select collegename as \"CollegeName\", address as \"Address\" from colleges order by collegeid limit 1");
        }

        /// <summary>The students of a class with roll numbers, of a section (0 all) and a student type (R, L or D).</summary>
        public DataTable GetStudentsByCourseBranch(int courseId, int branchId, int semesterId, int sectionId, char studentType)
        {
            return GetDataTable(IdCardStudents + IdCardClass + "and (@p3 = 0 or r.sectionid = @p3) and r.studenttype = @p4 order by r.rollno",
                courseId, branchId, semesterId, sectionId, studentType.ToString());
        }

        /// <summary>The students of the roll numbers typed in.</summary>
        public DataTable GetStudentsByRolenos(string rollNos)
        {
            return GetDataTable(IdCardStudents + "and upper(r.rollno) = any(@p0) order by r.rollno", (object)SplitNumbers(rollNos));
        }

        #endregion

        #region Barcode

        /// <summary>The time now in India.</summary>
        public static DateTime dateNow
        {
            get { return General.ConvertUTCTimeToIndianTime(); }
        }

        /// <summary>The text encrypted with AES under the program's key, in base 64.</summary>
        public string EncryptString(string text)
        {
            using (Aes aes = Aes.Create())
            using (SHA256 sha = SHA256.Create())
            {
                byte[] key = sha.ComputeHash(Encoding.UTF8.GetBytes("CAP admissions barcode"));
                aes.Key = key;
                aes.IV = new byte[16];
                byte[] plain = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        #endregion
    }
}
