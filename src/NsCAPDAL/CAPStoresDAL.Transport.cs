using System.Data;

namespace NsCAPDAL
{
    public partial class CAPStoresDAL
    {
        /// <summary>The bus routes.</summary>
        public DataTable GetRoutesList()
        {
            return GetDataTable("select routeid as \"RouteId\", routeno as \"RouteNo\" from routes order by routeno");
        }

        /// <summary>The halts of a route.</summary>
        public DataTable GetHaltsByRoute(int routeId)
        {
            return GetDataTable("select haltid as \"HaltId\", halt as \"Halt\" from halts where routeid = @p0 order by haltid", routeId);
        }

        /// <summary>The students of a class who take a bus, of a route (0 all) and a halt (0 all).</summary>
        public DataTable GetTransportSubscribedStudents(int courseId, int branchId, int semesterId, int routeId, int haltId)
        {
            return GetDataTable(CAPAdminDAL.IdCardStudents + CAPAdminDAL.IdCardClass +
                "and t.haltid is not null and (@p3 = 0 or ha.routeid = @p3) and (@p4 = 0 or t.haltid = @p4) order by r.rollno",
                courseId, branchId, semesterId, routeId, haltId);
        }
    }
}
