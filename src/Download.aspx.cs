/*
 * Streams the file whose path the session holds to the browser as an inline PDF, or answers 404
 * with a short message when no path is stored or the file is missing.
 */
using System;
using System.IO;

/// <summary>
/// Sends the PDF that a page's Ajax method made, named by Session["filename"].
/// </summary>
public partial class Download : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string fileName = Session["filename"] as string;
        if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
        {
            Response.StatusCode = 404;
            Response.Write("No file to download");
            Response.End();
            return;
        }
        // Clearing drops any output buffered so far, so only the PDF bytes follow the headers.
        Response.Clear();
        Response.ContentType = "application/pdf";
        Response.AddHeader("Content-Disposition", "inline; filename=" + Path.GetFileName(fileName));
        Response.TransmitFile(fileName);
        Response.End();
    }
}
