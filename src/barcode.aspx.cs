using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Drawing;
using System.Drawing.Imaging;

public partial class Admissions_barcode : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
 
        string code = Request["code"].ToString();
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
        
        objGraphics.FillRectangle(objBrushWrite, 0, 0, width, 20);
        objGraphics.DrawString("*" + code + "*", objFont, objBrush, objPoint);

        Response.ContentType = "image/jpeg";
        objBitmap.Save(Response.OutputStream, ImageFormat.Jpeg);
        }
}
