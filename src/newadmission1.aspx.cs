/*
 * Serves the admission form: on the first load it fills the branch, semester and batch dropdowns,
 * and it exposes SaveStudent as an Ajax method so the browser can save a student without a
 * postback. The type is registered for Ajax on every request, and the dropdown setup runs only
 * once.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using NsCAPDAL;

public partial class Admissions_newadmission1 : System.Web.UI.Page
{
    CAPAdminDAL objDal;

    protected void Page_Load(object sender, EventArgs e)
    {
        Ajax.Utility.RegisterTypeForAjax(typeof(Admissions_newadmission1));
        // List items keep their values through view state, so binding only on the first request
        // stops later postbacks from adding the batch years a second time.
        if (!IsPostBack)
        {
            objDal = new CAPAdminDAL();
            DataSet ds = objDal.GetBranches(1);
            if (ds != null)
            {
                // The dropdowns are bound only when exactly three tables come back; with any other
                // count both stay empty, though the batch list is still filled.
                if (ds.Tables.Count == 3)
                {
                    ddlBranch.DataTextField="BranchName";
                    ddlBranch.DataValueField="BranchId";
                    ddlBranch.DataSource = ds.Tables[0];
                    ddlBranch.DataBind();

                    ddlSemester.DataTextField = "SemesterName";
                    ddlSemester.DataValueField = "SemesterId";
                    ddlSemester.DataSource = ds.Tables[1];
                    ddlSemester.DataBind();
                }
            }

            HtmlGenericControl body = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (body != null)
            {

                body.Attributes.Add("onload", "_onBodyLoad()");

            }
            int i = General.ConvertUTCTimeToIndianTime().Year;
              // Lists five batches, newest first, starting at the current year in Indian time;
              // each item shows the four-digit year and has its last two characters as the value.
              for (int j = 0; j < 5; j++)
              {
                  ddlBatch.Items.Add(new ListItem(i.ToString(),i.ToString().Substring(2)));
                  i = i - 1;
              }
        }
    }

    [Ajax.AjaxMethodAttribute]
    public string SaveStudent(int StudentId, string StudentName,string Gender, int BranchId, int SemesterId, string Batch,string FatherName)
    {
        objDal = new CAPAdminDAL();
        // Convert.ToChar throws unless Gender is exactly one character long, so the client must
        // send a single-letter code.
        return objDal.SaveStudent( StudentId,  StudentName,Convert.ToChar(Gender),  BranchId,  SemesterId,  Batch, FatherName);
    }

}
