/*
 * Renders a barcode image for the request. With a "code" value, it draws that text between
 * asterisks in a barcode font on a white bitmap and streams it back as JPEG. Otherwise it encodes
 * an encrypted constant plus the current time as Code 128B and saves it to a file rather than to
 * the response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Drawing;
using System.Drawing.Imaging;
using NsCAPDAL;
using NsCapComponent.Barcode;

public partial class Admissions_barcode : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request["code"] != null)
        {
        string code = Request["code"].ToString();
        // Fifteen pixels per character with a 150 floor: a 6-character code gives 90, raised to
        // 150, while 12 characters give 180.
        int width= code.Length*15;
        if (width < 150)
        {
            width = 150;
        }
        Bitmap objBitmap = new Bitmap(width, 20);
        Graphics objGraphics = Graphics.FromImage(objBitmap);
        Font objFont= new Font("IDAutomationHC39M", 18);
        PointF objPoint = new PointF(2f, 2f);
        SolidBrush objBrush = new SolidBrush(Color.Black);
        SolidBrush objBrushWrite = new SolidBrush(Color.White);
        
        // Painting white first replaces the new bitmap's initially transparent pixels.
        objGraphics.FillRectangle(objBrushWrite, 0, 0, width, 20);
        objGraphics.DrawString("*" + code + "*", objFont, objBrush, objPoint);

        Response.ContentType = "image/jpeg";
        objBitmap.Save(Response.OutputStream, ImageFormat.Jpeg);
        objGraphics.Dispose();
        objBitmap.Dispose();
        objFont.Dispose();
        objBrush.Dispose();
        objBrushWrite.Dispose();
        }
        else
        {
        CAPAdminDAL objDAL = new CAPAdminDAL();

        string encQuote = objDAL.EncryptString("A5N4V8K2D1");


        Barcode objBarcode = new Barcode();
        objBarcode.IncludeLabel = true;

        // The encrypted constant is followed by the current time on a 24-hour clock, for example
        // 050312213015 at 21:30:15 on 5 March 2012.
        System.Drawing.Image img = objBarcode.Encode(BarcodeType.CODE128B, encQuote + CAPAdminDAL.dateNow.ToString("ddMMyyHHmmss"));
        // The path is fixed, so each such request overwrites the previous image.
        img.Save(Server.MapPath("~/images/generate.Jpeg"),System.Drawing.Imaging.ImageFormat.Jpeg);
        img.Dispose();
        }
    }
}
