/*
 * Records rejoin dates for groups of roll numbers, either from a script call with an array and one
 * date or from an uploaded Excel workbook. Both paths build a comma-separated list of
 * single-quoted roll numbers with embedded quotes doubled. A non-empty date is run through
 * General.DateConversion, and both values go to CAPAdminDAL.SaveRejoinDate, whose string is
 * returned. The import path groups sheet rows by distinct date and saves one batch per date.
 */
using System; 
using System.Data; 
using System.Web; 
using System.Web.UI; 
using System.Web.UI.WebControls;  
using System.Web.UI.HtmlControls;
using System.Text;

using Ajax; 
using NsCAPDAL;

public partial class Admissions_setrejoindate : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registration runs on every request, postbacks included, so the two AjaxMethod members
        // can be called from script.
        Ajax.Utility.RegisterTypeForAjax(typeof(Admissions_setrejoindate));
        if (!IsPostBack)
        {
            HtmlGenericControl mpBody = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (mpBody != null)
            {
                // Only on the first load, and only if the master page has a MasterBody control,
                // does the body get an onload call to _onBodyLoad.
                mpBody.Attributes.Add("onload", "_onBodyLoad()");
                 
            }
        }
    }

    [Ajax.AjaxMethod()]
    public string InsertReJoinDate(string[] arrRollNo,string joinDate)
    {
        StringBuilder sb = new StringBuilder();
        // The flag puts a comma before every item but the first, so {"A1","O'B"} becomes
        // 'A1','O''B'. An empty array yields an empty list.
        bool firstRollNoDone = false;
        for (int i = 0; i < arrRollNo.Length; i++)
        {
            sb.Append(""); 
            if (!firstRollNoDone)
            {
                sb.Append("'" + (arrRollNo[i] ?? "").Replace("'", "''") + "'");
                firstRollNoDone = true;
            }
            else
            {
                sb.Append(",'" + (arrRollNo[i] ?? "").Replace("'", "''") + "'");
            }             
        }

        // An empty date is passed on unconverted.
        if (joinDate != "")
        {
            joinDate = General.DateConversion(joinDate);
        }


        CAPAdminDAL objCAPAdminDAL = new CAPAdminDAL();
        return objCAPAdminDAL.SaveRejoinDate(sb.ToString(),joinDate);
        
    }


    [AjaxMethod(HttpSessionStateRequirement.Read)]
    public string ImportRejoindate(string filename)
    {
        string msgResult = string.Empty;
        
        try
        {
            // GetFileName strips any directory part of the client-supplied name, so the mapped
            // path stays inside TempPhotos.
            filename = System.IO.Path.GetFileName(filename);
            filename = System.Web.HttpContext.Current.Server.MapPath("..//TempPhotos//" + filename);

            if (System.IO.File.Exists(filename))
            {
                DataTable dsExcel = new DataTable();
                DataTable dtDistinctDates = new DataTable();

                string sql = string.Empty;

                // HDR=YES treats the first sheet row as column names, so the sheet needs
                // rejoindate and rollno columns. IMEX=1 reads mixed columns as text.
                using (System.Data.OleDb.OleDbConnection con = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;data source=" + filename + ";Extended Properties='Excel 8.0;HDR=YES;ImportMixedTypes=Text;imex=1'"))
                {

                    sql = "select * from [sheet1$]";

                    System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand(sql, con);

                    con.Open();

                    DataSet ds = new DataSet();
                    System.Data.OleDb.OleDbDataAdapter adapt = new System.Data.OleDb.OleDbDataAdapter(sql, con);

                    adapt.Fill(ds);


                    dsExcel = ds.Tables[0];
                    DataView dv = dsExcel.DefaultView;
                    // Passing true to ToTable keeps one row per distinct rejoindate value.
                    dtDistinctDates = dv.ToTable(true, new string[] { "rejoindate" });
                }

                if (dtDistinctDates.Rows.Count > 0)
                {
                    CAPAdminDAL objCapAdminDAL = new CAPAdminDAL();
                    string rejoindate = string.Empty;

                    foreach (DataRow drDate in dtDistinctDates.Rows)
                    {


                        rejoindate = drDate["rejoindate"].ToString();

                        // Quotes are doubled because the date is embedded in a DataTable filter
                        // expression.
                        DataRow[] drArr = dsExcel.Select("rejoindate='" + rejoindate.Replace("'", "''") + "'");

                        StringBuilder sb = new StringBuilder();
                        bool firstRollNoDone = false;
                        foreach (DataRow dr in drArr)
                        {
                            if (!firstRollNoDone)
                            {
                                sb.Append("'" + dr["rollno"].ToString().Replace("'", "''") + "'");
                                firstRollNoDone = true;
                            }
                            else
                            {
                                sb.Append(",'" + dr["rollno"].ToString().Replace("'", "''") + "'");
                            }
                        }

                        if (rejoindate != string.Empty)
                        {
                            rejoindate = General.DateConversion(rejoindate);
                        }

                        // A non-empty result is treated as a failure and stops the loop. Dates
                        // already saved stay saved, and an empty string after every date means
                        // success.
                        msgResult = objCapAdminDAL.SaveRejoinDate(sb.ToString(), rejoindate);

                        if (msgResult != string.Empty)
                        {
                            break;
                        }

                    }
                }
                else
                {
                    msgResult = "No data found";
                }
            }
            else
            {
                msgResult = "File does't exists";
            }

        }
        catch (Exception ex)
        {
            // Any failure, such as a missing sheet or column, is returned as its message instead
            // of being thrown to the caller.
            msgResult = ex.Message;

        }
        finally
        {

            // The uploaded file is deleted whether the import succeeded or failed.
            if (System.IO.File.Exists(filename))
            {
                System.IO.File.Delete(filename);
            }

        }
        
        return msgResult;

    }
  
}
