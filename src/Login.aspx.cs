using System;
using System.Web.UI.WebControls;

/// <summary>
/// Sign-in stand-in for the college system's sign-in, which is not here: a staff user id fills
/// Session["UserId"] and Session["LevelId"], a student's roll number fills Session["UserCode"].
/// </summary>
public partial class Login : System.Web.UI.Page
{
    protected TextBox txtUser;

    protected void btnSignIn_Click(object sender, EventArgs e)
    {
        string user = txtUser.Text.Trim();
        if (user == "")
            return;
        Session.Clear();
        int userId;
        if (int.TryParse(user, out userId))
        {
            Session["UserId"] = userId;
            Session["LevelId"] = 1;
        }
        else
            Session["UserCode"] = user;
        string returnUrl = Request.QueryString["ReturnUrl"];
        Response.Redirect(string.IsNullOrEmpty(returnUrl) || !returnUrl.StartsWith("/") ? "~/Admissions/castes.aspx" : returnUrl);
    }
}
