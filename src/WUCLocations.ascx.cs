using System;
using System.Data;
using System.Web.UI.WebControls;
using NsCAPDAL;

/// <summary>
/// State, district, mandal and village lists, each filled on the client from the one above.
/// </summary>
public partial class WUCLocations : System.Web.UI.UserControl
{
    protected DropDownList ddlState;

    protected void Page_Load(object sender, EventArgs e)
    {
        Ajax.Utility.RegisterTypeForAjax(typeof(WUCLocations));
        if (!IsPostBack)
        {
            ddlState.DataSource = GetLocations("S", 0);
            ddlState.DataBind();
            ddlState.Items.Insert(0, new ListItem("-All-", "0"));
        }
        ddlState.Attributes["onchange"] = ClientID + "_onChange(this, 'D', ['ddlDistrict', 'ddlMandal', 'ddlVillage'])";
    }

    /// <summary>The places of a type (S, D, M, V) under a place (0 for the states).</summary>
    [Ajax.AjaxMethod]
    public DataTable GetLocations(string locationType, int parentId)
    {
        return new CAPAdminDAL().GetLocations(char.Parse(locationType), parentId);
    }
}
