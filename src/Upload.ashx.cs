using System;
using System.IO;
using System.Web;
using System.Web.SessionState;

/// <summary>
/// Saves an uploaded file under TempPhotos and answers its file name: a student photo (kind=photo, also
/// Session["imgFileName"], which the admission page reads), an import sheet (kind=sheet, NA_SessionID.ext) or
/// a rejoin sheet (kind=rejoin).
/// </summary>
public class Upload : IHttpHandler, IRequiresSessionState
{
    public bool IsReusable { get { return false; } }

    public void ProcessRequest(HttpContext context)
    {
        string kind = context.Request.Form["kind"] ?? "";
        HttpPostedFile file = context.Request.Files.Count > 0 ? context.Request.Files[0] : null;
        string ext = file == null ? "" : Path.GetExtension(file.FileName).ToLower();
        string allowed = kind == "photo" ? ".jpg.jpeg.png.gif.bmp." : ".xls.xlsx.";
        string prefix = kind == "photo" ? "PH_" : kind == "sheet" ? "NA_" : kind == "rejoin" ? "RJ_" : null;
        context.Response.ContentType = "text/plain";
        if (prefix == null || ext == "" || !allowed.Contains(ext + "."))
        {
            context.Response.StatusCode = 400;
            context.Response.Write("Please choose a " + (kind == "photo" ? "picture" : "sheet (.xls or .xlsx)"));
            return;
        }
        string name = prefix + context.Session.SessionID + ext;
        file.SaveAs(Path.Combine(context.Server.MapPath("~/TempPhotos"), name));
        if (kind == "photo")
            context.Session["imgFileName"] = "/" + name;
        context.Response.Write(name);
    }
}
