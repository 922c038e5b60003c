using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Security.Cryptography;
using NsCAPDAL;
using NsCommonWeb;
using Ajax;


// Type : ASP.NET C# Web Page
// Purpose : Code behind of Students Master Page

public partial class Admissions_schstudents : System.Web.UI.Page
{
    protected CourseBranchSemester CourseBranchSemester1;
    protected DropDownList ddlCategory;

    protected void Page_Load(object sender, EventArgs e)
    {
        CourseBranchSemester1.BindCourses();
        if (!IsPostBack)
        {
            _FillData();
            DataTable dtblCaste = (DataTable)Session["Caste"];

            DataRow drr= dtblCaste.NewRow();
            drr["CasteId"] = 0;
            drr["CasteName"] = "-All-";
            dtblCaste.Rows.InsertAt(drr, 0);
            
            ddlCategory.DataTextField = "CasteName";
            ddlCategory.DataValueField = "CasteId";
            ddlCategory.DataSource = dtblCaste;
            ddlCategory.DataBind();
       }
        ddlYear.Attributes.Add("onchange", "_onCatCourseChange()");
        ddlCategory.Attributes.Add("onchange", "_fillCategory()");
    }
}
