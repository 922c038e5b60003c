using System;
using System.Data;

namespace NsCAPDAL
{
    public partial class CAPAdminDAL
    {
        #region Locations

        /// <summary>The locations of a type (S, D, M, V) under a parent (0 for the states).</summary>
        public DataTable GetLocations(char locationType, int parentId)
        {
            return GetDataTable("select locationid as \"LocationId\", locationname as \"LocationName\" from locations " +
                "where locationtype = @p0 and parentid = @p1 order by locationname", locationType.ToString(), parentId);
        }

        /// <summary>
        /// Table 0: every location; table 1: the students of the course and batch (0 for all) whose
        /// permanent (P) or correspondence (other) address lies in the chosen places (0 for all at a level).
        /// </summary>
        public DataSet getStudentLocations(int stateId, int districtId, int mandalId, int villageId, string addressType, int courseId, int batch)
        {
            return GetDataSet(
                "select locationid as \"LocationId\", locationname as \"LocationName\", locationtype as \"LocationType\", parentid as \"ParentId\" from locations order by locationname;" +
                "select l[1] as \"PAState\", l[2] as \"PADistrict\", l[3] as \"PAMandal\", l[4] as \"PAVillage\", r.rollno as \"rollnumber\", " +
                "s.studentname as \"StudentName\", s.gender as \"Gender\", s.eamcetrank as \"EamcetRank\", s.mobileno as \"mobilenumber\", " +
                "p.fathername as \"FatherName\", p.fathermobileno as \"FathermobileNumber\", a.presentaddress as \"CorrespondenceAddress\", a.permanentaddress as \"PermanentAddress\" " +
                "from students s join tblrollnumbers r on r.studentid = s.studentid join studentaddresses a on a.studentid = s.studentid " +
                "left join studentparents p on p.studentid = s.studentid " +
                "cross join lateral (select case when @p4 = 'P' then array[a.pastateid, a.padistrictid, a.pamandalid, a.pavillageid] " +
                "else array[a.acstateid, a.acdistrictid, a.acmandalid, a.acvillageid] end as l) x " +
                "where @p0 in (0, l[1]) and @p1 in (0, l[2]) and @p2 in (0, l[3]) and @p3 in (0, l[4]) and @p5 in (0, r.courseid) and @p6 in (0, r.batch) " +
                "order by r.rollno, s.studentname",
                stateId, districtId, mandalId, villageId, addressType, courseId, batch);
        }

        #endregion
    }
}
