using System;
using System.Data;
using System.Linq;

namespace NsCAPDAL
{
    public partial class CAPAdminDAL
    {
        #region Certificates

        /// <summary>The certificates of a type (S: a student's); activeOnly leaves out those no longer asked for.</summary>
        public DataTable GetCertificates(char certificateType, bool activeOnly)
        {
            return GetDataTable("select cid as \"CId\", cname as \"CName\" from certificates where certificatetype = @p0 and (active or not @p1) order by cid",
                certificateType.ToString(), activeOnly);
        }

        /// <summary>
        /// Table 0: the student with this roll number (none when it does not exist); table 1: every
        /// certificate with what the student handed in ('-' for nothing) and its present status (R, T or '-').
        /// </summary>
        public DataSet ShowStudentCheckList(string rollNo, ref string innerError)
        {
            try
            {
                return GetDataSet("select r.studentid as \"studentid\", s.studentname as \"StudentName\", b.branchname as \"BranchName\", m.semestername as \"SemesterName\", r.sectionid as \"SectionId\" " +
                    "from tblrollnumbers r join students s using (studentid) join branches b using (branchid) join semesters m using (semesterid) where r.rollno = @p0;" +
                    "select c.cid as \"cid\", c.cname as \"cname\", coalesce(t.transtype, '-') as \"presentstatus\", coalesce(sc.originalzerox, '-') as \"originalzerox\", " +
                    "coalesce(to_char(sc.dos, 'DD/MM/YYYY'), '') as \"dos\", coalesce(sc.hallticketno, '-') as \"hallticketno\", coalesce(sc.filefullname, '') as \"filefullname\" " +
                    "from certificates c left join studentcertificates sc on sc.cid = c.cid and sc.studentid = (select studentid from tblrollnumbers where rollno = @p0) " +
                    "left join certificatestatus t on t.studentid = sc.studentid and t.cid = c.cid where c.certificatetype = 'S' and c.active order by c.cid", rollNo.Trim());
            }
            catch (Exception ex)
            {
                innerError = ErrorMessage(ex);
                return null;
            }
        }

        /// <summary>
        /// Replaces the given certificates (ids in "1,2," lists) of the given students and adds the
        /// receipt and return transactions, in one transaction.
        /// </summary>
        public string SaveStudentCheckList(string studentIds, string cIds, DataTable dtCertificates, DataTable dtTransactions)
        {
            return Execute("delete from studentcertificates where studentid = any(@p0) and cid = any(@p1);" +
                "insert into studentcertificates (studentid, cid, originalzerox, dos, hallticketno, filefullname) select * from unnest(@p2, @p3, @p4, cast(@p5 as timestamp[]), @p6, @p7);" +
                "insert into certificatetransactions (studentid, cid, transtype, dot) select * from unnest(@p8, @p9, @p10, @p11)",
                Ids(studentIds), Ids(cIds), Column<int>(dtCertificates, "StudentId"), Column<int>(dtCertificates, "CId"), Column<string>(dtCertificates, "OriginalZerox"),
                Column<string>(dtCertificates, "DOS"), Column<string>(dtCertificates, "hallticketno"), Column<string>(dtCertificates, "filefullname"),
                Column<int>(dtTransactions, "studentid"), Column<int>(dtTransactions, "cid"), Column<string>(dtTransactions, "transtype"), Column<DateTime>(dtTransactions, "dot"));
        }

        static int[] Ids(string list)
        {
            return list.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
        }

        static T[] Column<T>(DataTable dt, string name)
        {
            return dt.Rows.Cast<DataRow>().Select(r => r[name] == DBNull.Value ? default(T) : (T)Convert.ChangeType(r[name], typeof(T))).ToArray();
        }

        /// <summary>
        /// Table 0: the students of a batch in a semester (of one branch, or of all for 0); table 1:
        /// their certificates with the last transaction (R received, T returned).
        /// </summary>
        public DataSet ShowStudentsCheckList(int branchId, int semesterId, int batch)
        {
            const string students = "from tblrollnumbers r join students s using (studentid) where (@p0 = 0 or r.branchid = @p0) and r.semesterid = @p1 and r.batch = @p2";
            return GetDataSet("select r.branchid as \"BranchId\", r.studentid as \"StudentId\", r.rollno as \"RollNo\", s.studentname as \"StudentName\" " + students + " order by r.rollno;" +
                "select sc.studentid as \"StudentId\", c.cname as \"CName\", sc.hallticketno as \"hallticketno\", sc.originalzerox as \"OriginalZerox\", " +
                "to_char(sc.dos, 'DD/MM/YYYY') as \"DOS\", coalesce(t.transtype, '') as \"transtype\" from studentcertificates sc join certificates c using (cid) " +
                "left join certificatestatus t using (studentid, cid) where sc.studentid in (select r.studentid " + students + ") order by c.cid",
                branchId, semesterId, batch);
        }

        /// <summary>
        /// The receipts and returns of originals of one student, one row each (a row with an empty
        /// cname when there are none); no rows for a roll number that does not exist.
        /// </summary>
        public DataTable ShowStudentCheckList_Originals(string rollNo)
        {
            return GetDataTable("select r.rollno as \"rollno\", s.studentname as \"studentname\", coalesce(c.cname, '') as \"cname\", " +
                "case x.transtype when 'R' then 'Received' when 'T' then 'Returned' else '' end as \"transactiontype\", coalesce(to_char(x.dot, 'DD/MM/YYYY'), '') as \"tdate\" " +
                "from tblrollnumbers r join students s using (studentid) left join certificatetransactions x using (studentid) left join certificates c using (cid) " +
                "where r.rollno = @p0 order by x.serialno", rollNo.Trim());
        }

        #endregion
    }
}
