public partial class Admissions_checklist
{
    protected NsCommonWeb.CourseBranchSemester CourseBranchSemester1;
}
