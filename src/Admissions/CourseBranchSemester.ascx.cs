using System;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using NsCAPDAL;

namespace NsCommonWeb
{
    /// <summary>
    /// Course, branch and semester lists shared by several pages. The branch and semester lists are
    /// filled on the client, so their values are read from the posted form.
    /// </summary>
    public partial class CourseBranchSemester : System.Web.UI.UserControl
    {
        protected DropDownList ddlCourse;
        protected HtmlSelect ddlBranch;
        protected HtmlSelect ddlSemester;

        /// <summary>Client calls run after the course, the branch or the semester changes.</summary>
        public string CourseMethods { get { return Script("CourseMethods"); } set { ViewState["CourseMethods"] = value; } }
        public string BranchMethods { get { return Script("BranchMethods"); } set { ViewState["BranchMethods"] = value; } }
        public string SemesterMethods { get { return Script("SemesterMethods"); } set { ViewState["SemesterMethods"] = value; } }

        string Script(string name)
        {
            return (string)ViewState[name] ?? "";
        }

        public int CourseId { get { return Selected(ddlCourse.UniqueID, ddlCourse.SelectedValue); } }
        public int BranchId { get { return Selected(ddlBranch.UniqueID, ddlBranch.Value); } }
        public int SemesterId { get { return Selected(ddlSemester.UniqueID, ddlSemester.Value); } }

        int Selected(string name, string value)
        {
            int id;
            return int.TryParse(Request.Form[name] ?? value, out id) ? id : 0;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            Ajax.Utility.RegisterTypeForAjax(typeof(CourseBranchSemester));
            if (!IsPostBack && ddlCourse.Items.Count == 0)
                BindCourses();
            ddlCourse.Attributes["onchange"] = ClientID + "_onCourseChange()";
            if (BranchMethods != "")
                ddlBranch.Attributes["onchange"] = BranchMethods;
            if (SemesterMethods != "")
                ddlSemester.Attributes["onchange"] = SemesterMethods;
        }

        /// <summary>Fills the course list.</summary>
        public void BindCourses()
        {
            ddlCourse.DataSource = new CAPAdminDAL().GetCourses(false)[0];
            ddlCourse.DataBind();
            ddlCourse.Items.Insert(0, new ListItem("-Select-", "0"));
        }

        /// <summary>The branches and the semesters of a course.</summary>
        [Ajax.AjaxMethod]
        public DataSet GetBranches(int courseId)
        {
            return new CAPAdminDAL().GetBranches(courseId);
        }
    }
}
