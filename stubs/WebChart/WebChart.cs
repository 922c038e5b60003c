// Stand-in for WebChart (WebChart.dll, a chart renderer that no package registry serves), compiled
// into CAP.dll: only the members the admissions report calls. RenderControl draws no picture; it
// writes the chart's title and series as a plain HTML table (a row per series, a column per X value).
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WebChart
{
    public class ChartText
    {
        public string Text = "";
        public StringFormat StringFormat = new StringFormat();
    }

    public class ChartOptions
    {
        public Color Color;
        public bool Visible, ShowValue, ShowXTitle, ShowLegend;
        public string Separator;
    }

    public class ColumnChart
    {
        public int MaxColumnWidth;
        public bool ShowLineMarkers;
        public string Legend, DataXValueField, DataYValueField;
        public object DataSource;
        public ChartOptions Fill = new ChartOptions(), Shadow = new ChartOptions(), DataLabels = new ChartOptions();
        public List<KeyValuePair<string, string>> Points = new List<KeyValuePair<string, string>>();

        public void DataBind()
        {
            Points.Clear();
            foreach (DataRowView row in (DataView)DataSource)
                Points.Add(new KeyValuePair<string, string>(row[DataXValueField].ToString(), row[DataYValueField].ToString()));
        }
    }

    public class ChartControl
    {
        public string ID, AlternateText;
        public Unit Width, Height;
        public int YValuesInterval, Padding;
        public bool ShowTitlesOnBackground;
        public ChartText XTitle = new ChartText(), YTitle = new ChartText(), ChartTitle = new ChartText();
        public List<ColumnChart> Charts = new List<ColumnChart>();

        /// <summary>
        /// Does nothing in this stub; the real WebChart control redraws its chart image here.
        /// </summary>
        public void RedrawChart() { }

        public void RenderControl(HtmlTextWriter writer)
        {
            writer.Write("<table id='" + ID + "' class='reportTable' cellpadding='4'><caption>" + HttpUtility.HtmlEncode(ChartTitle.Text) + "</caption><tr><th></th>");
            if (Charts.Count > 0)
                foreach (KeyValuePair<string, string> point in Charts[0].Points)
                    writer.Write("<th>" + HttpUtility.HtmlEncode(point.Key) + "</th>");
            writer.Write("</tr>");
            foreach (ColumnChart chart in Charts)
            {
                writer.Write("<tr><th>" + HttpUtility.HtmlEncode(chart.Legend) + "</th>");
                foreach (KeyValuePair<string, string> point in chart.Points)
                    writer.Write("<td align='right'>" + HttpUtility.HtmlEncode(point.Value) + "</td>");
                writer.Write("</tr>");
            }
            writer.Write("</table>");
        }
    }
}
