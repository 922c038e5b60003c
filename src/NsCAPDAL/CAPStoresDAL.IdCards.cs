using System.Data;

namespace NsCAPDAL
{
    public partial class CAPStoresDAL
    {
        /// <summary>The hostel students of a class, of a hostel (0 all) and a room ("0" or empty all).</summary>
        public DataTable GetHostelStudents_GenerateCards(int courseId, int branchId, int semesterId, int hostelId, string roomNo)
        {
            return GetDataTable(CAPAdminDAL.IdCardStudents + CAPAdminDAL.IdCardClass +
                "and s.hostelid is not null and (@p3 = 0 or s.hostelid = @p3) and (@p4 in ('', '0') or s.roomno = @p4) order by r.rollno",
                courseId, branchId, semesterId, hostelId, roomNo ?? "");
        }
    }
}
