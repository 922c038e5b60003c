using System.Data;

namespace NsCAPDAL
{
    public partial class CAPStoresDAL
    {
        #region Hostels

        public DataTable GetHostelsList()
        {
            return GetDataTable("select hostelid as \"HostelId\", hostelname as \"HostelName\", hosteltype as \"HostelType\" from hostels order by hostelname");
        }

        public DataTable GetHostelRooms(int hostelId)
        {
            return GetDataTable("select roomno as \"RoomNo\" from hostelrooms where hostelid = @p0 order by roomno", hostelId);
        }

        #endregion
    }
}
