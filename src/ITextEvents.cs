using System;
using System.Web;
using iTextSharp.text;
using iTextSharp.text.pdf;

/// <summary>
/// Page event of the admission register's PDF. Each page takes the heading (programme and branch)
/// that Session["arreporthead"] holds when the page starts; when a page ends after the first (which
/// carries the register's own header), the title with the academic year, the page number and that
/// heading are written in its top margin.
/// </summary>
public class ITextEvents : PdfPageEventHelper
{
    /// <summary>The year the academic year starts: 2026 gives "2026 - 27".</summary>
    public int AcdYear { get; set; }

    string heading;

    public override void OnStartPage(PdfWriter writer, Document document)
    {
        heading = Convert.ToString(HttpContext.Current.Session["arreporthead"]);
    }

    public override void OnEndPage(PdfWriter writer, Document document)
    {
        if (writer.PageNumber == 1)
            return;
        Font font = FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 10);
        float top = document.PageSize.Height;
        ColumnText.ShowTextAligned(writer.DirectContent, Element.ALIGN_CENTER, new Phrase("COLLEGE ADMISSION REGISTER FOR THE ACADEMIC YEAR " +
            AcdYear + " - " + ((AcdYear + 1) % 100).ToString("00"), font), 500, top - 25, 0);
        ColumnText.ShowTextAligned(writer.DirectContent, Element.ALIGN_CENTER, new Phrase("Page No.: " + writer.PageNumber, FontFactory.GetFont(FontFactory.HELVETICA, 8)), 1095, top - 25, 0);
        ColumnText.ShowTextAligned(writer.DirectContent, Element.ALIGN_CENTER, new Phrase(heading, font), 500, top - 45, 0);
    }
}
