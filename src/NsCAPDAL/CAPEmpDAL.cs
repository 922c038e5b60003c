/*
 * Lists employees by appending a WHERE and ORDER BY clause to the one shared select, Employees.
 */
using System.Data;

namespace NsCAPDAL
{
    /// <summary>
    /// The employees data layer.
    /// </summary>
    public partial class CAPEmpDAL : DALBase
    {
        /// <summary>
        /// The left join keeps employees with no branch, showing their branch as ''. The trailing
        /// space lets a clause be appended directly.
        /// </summary>
        const string Employees =
            "select e.employeeid as \"employeeid\", e.employeecode as \"employeecode\", e.employeename as \"employeename\", " +
            "e.designation as \"designation\", coalesce(b.shortname, '') as \"branch\", to_char(e.dob, 'DD/MM/YYYY') as \"dob\", " +
            "e.cellphone as \"cellphone\", e.bloodgroup as \"bloodgroup\", e.joinedyear as \"joinedyear\" " +
            "from employees e left join branches b on b.branchid = e.branchid ";

        /// <summary>The employees of a branch (0 all).</summary>
        public DataTable GetEmployeesByBranch(int branchId)
        {
            // A branchId of 0 makes the first test true, so every employee is listed.
            return GetDataTable(Employees + "where @p0 = 0 or e.branchid = @p0 order by e.employeecode", branchId);
        }

        /// <summary>The employees of the codes typed in.</summary>
        public DataTable GetEmployeesByEmployeeCodes(string codes)
        {
            // The cast to object passes the split codes as one array parameter for any(@p0)
            // instead of spreading them over the params array. Only the column is upper-cased, so
            // a lower-case entry in the array would not match.
            return GetDataTable(Employees + "where upper(e.employeecode) = any(@p0) order by e.employeecode", (object)CAPAdminDAL.SplitNumbers(codes));
        }
    }
}
