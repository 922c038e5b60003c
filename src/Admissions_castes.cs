/*
 * Backs an AJAX page for maintaining categories and the castes listed under them. Page_Load
 * registers the class for AJAX calls and, on the first load only, hooks _onBodyLoad into the
 * master body. FillCategories builds a select whose change event calls _fillCastes. FillCatses
 * builds a table of the entries under a given parent, and each row wires its CasteId to edit and
 * delete handlers. The save and delete methods return "SE" when no UserId is in session; otherwise
 * they return the data layer's result string.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Ajax;
using System.Web.SessionState;
using NsCAPDAL;
using System.Text;


public class Admissions_castes : System.Web.UI.Page, IRequiresSessionState
{
    #region Declaration

    CAPAdminDAL objAdmin;

    #endregion

    #region Events

    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Admissions_castes));
        if (!IsPostBack)
        {
            HtmlGenericControl bd = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (bd != null)
            {
                bd.Attributes.Add("onload", "_onBodyLoad()");
            }
        }
    }

    #endregion

    #region Methods

    #endregion

    #region AjaxMethods

    [AjaxMethod]
    public string FillCategories()
    {
        StringBuilder sb = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataTable dt = objAdmin.GetCastes();
        sb.Append("<select id='ddlCategory' onchange='_fillCastes()'>");
        sb.Append("<option value='0'>-Select Category-</option>");
        foreach (DataRow dr in dt.Rows)
        {
            // The id and the name are both HTML-encoded because one lands in an attribute and the
            // other in option text.
            sb.Append("<option value='" + HttpUtility.HtmlEncode(dr["CasteId"].ToString()) + "'>" + HttpUtility.HtmlEncode(dr["CasteName"].ToString()) + "</option>");
        }
        sb.Append("</select>");
        return sb.ToString();
    }

    [AjaxMethod]
    public string FillCatses(int ParentId)
    {
        StringBuilder sb = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataTable dt = objAdmin.GetCastes(ParentId);
        // A null or empty result returns an empty string, so the caller gets no table at all
        // rather than a table with only a header row.
        if (dt != null && dt.Rows.Count > 0)
        {
            sb.Append("<table width='80%' class='popupTable' cellspacing='0' cellpadding='2' id='tblCaste'>");

            sb.Append("<tr class='gvHeaderStyle'>");
            sb.Append("<td>Sl.No</td>");
            sb.Append("<td align='left'>Caste</td>");
            sb.Append("<td></td><td></td></tr>");

            // This is a 1-based display serial, not the id; for example, three rows show 1, 2 and
            // 3 whatever their CasteId values are.
            int count = 1;
            foreach (DataRow dr in dt.Rows)
            {
                sb.Append("<tr>");
                sb.Append("<td>" + count + "</td>");
                sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["CasteName"].ToString()) + "</td>");
                // The name is first JavaScript-encoded so it is valid inside single quotes, then
                // HTML-encoded because the call sits in a double-quoted onclick attribute. The
                // browser undoes the HTML layer before the script runs.
                sb.Append("<td><div class='editimage' title='edit' onclick=\"_onEditClick(" + dr["CasteId"].ToString() + ",'" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(dr["CasteName"].ToString())) + "')\"></div></td>");
                sb.Append("<td><div class='deleteimage' title='delete' onclick=\"_onDeleteClick(" + dr["CasteId"].ToString() + ")\"></div></td>");
                sb.Append("</tr>");
                count = count + 1;
            }
            sb.Append("</table>");
        }
        return sb.ToString();
    }

    [AjaxMethod(HttpSessionStateRequirement.Read)]
    public string SaveCategory(int CasteId, string CasteName)
    {
        if (Session["UserId"] == null)
            return "SE";
        objAdmin = new CAPAdminDAL();
        return objAdmin.InsertUpdateCaste(CasteId, CasteName);
    }

    /// <summary>
    /// Differs from SaveCategory only in passing ParentId to the three-argument InsertUpdateCaste
    /// overload.
    /// </summary>
    [AjaxMethod(HttpSessionStateRequirement.Read)]
    public string SaveCaste(int CasteId, string CasteName, int ParentId)
    {
        if (Session["UserId"] == null)
            return "SE";
        objAdmin = new CAPAdminDAL();
        return objAdmin.InsertUpdateCaste(CasteId, CasteName, ParentId);
    }

    [AjaxMethod(HttpSessionStateRequirement.Read)]
    public string DeleteCaste(int CasteId)
    {
        if (Session["UserId"] == null)
            return "SE";
        objAdmin = new CAPAdminDAL();
        return objAdmin.DeleteCaste(CasteId);
    }

    #endregion
}
