/*
 * Reads the hostels, and the rooms of one hostel, from the college database as DataTables.
 */
using System.Data;

namespace NsCAPDAL
{
    public partial class CAPStoresDAL
    {
        /// <summary>The hostels.</summary>
        public DataTable GetHostelsList()
        {
            return GetDataTable("select hostelid as \"HostelId\", hostelname as \"HostelName\", hosteltype as \"HostelType\" from hostels order by hostelid");
        }

        /// <summary>The rooms of a hostel.</summary>
        public DataTable GetHostelRooms(int hostelId)
        {
            // The inner join returns rows only for an existing hostel; an unknown hostelId gives
            // an empty table.
            return GetDataTable("select h.hostelid as \"HostelId\", h.hostelname as \"HostelName\", r.roomno as \"RoomNo\" from hostelrooms r " +
                "join hostels h on h.hostelid = r.hostelid where r.hostelid = @p0 order by r.roomno", hostelId);
        }
    }
}
