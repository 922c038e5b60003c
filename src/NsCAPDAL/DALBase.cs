using System;
using System.Configuration;
using System.Data;
using Npgsql;

namespace NsCAPDAL
{
    /// <summary>
    /// Runs parameterised SQL on the college database. Values are passed as @p0, @p1 ... in order.
    /// </summary>
    public class DALBase
    {
        /// <summary>The connection string "CAP" of web.config; CAP_DATABASE, when set, names another database (the tests').</summary>
        public static string ConnectionString
        {
            get
            {
                NpgsqlConnectionStringBuilder builder = new NpgsqlConnectionStringBuilder(ConfigurationManager.ConnectionStrings["CAP"].ConnectionString);
                string database = Environment.GetEnvironmentVariable("CAP_DATABASE");
                if (!string.IsNullOrEmpty(database))
                    builder.Database = database;
                return builder.ConnectionString;
            }
        }

        protected static NpgsqlCommand Command(NpgsqlConnection con, string sql, object[] values)
        {
            NpgsqlCommand cmd = new NpgsqlCommand(sql, con);
            for (int i = 0; i < values.Length; i++)
                cmd.Parameters.AddWithValue("p" + i, values[i] ?? DBNull.Value);
            return cmd;
        }

        /// <summary>One table per statement of the SQL (statements separated by ';').</summary>
        protected DataSet GetDataSet(string sql, params object[] values)
        {
            DataSet ds = new DataSet();
            using (NpgsqlConnection con = new NpgsqlConnection(ConnectionString))
            {
                con.Open();
                using (NpgsqlDataReader reader = Command(con, sql, values).ExecuteReader())
                {
                    // DataTable.Load moves on to the next result itself, and closes the reader after the last.
                    while (!reader.IsClosed)
                    {
                        DataTable dt = new DataTable("Table" + (ds.Tables.Count == 0 ? "" : ds.Tables.Count.ToString()));
                        dt.Load(reader);
                        ds.Tables.Add(dt);
                    }
                }
            }
            return ds;
        }

        protected DataTable GetDataTable(string sql, params object[] values)
        {
            return GetDataSet(sql, values).Tables[0];
        }

        protected object GetScalar(string sql, params object[] values)
        {
            using (NpgsqlConnection con = new NpgsqlConnection(ConnectionString))
            {
                con.Open();
                return Command(con, sql, values).ExecuteScalar();
            }
        }

        /// <summary>Runs the SQL in a transaction; an empty string on success, the error's message otherwise.</summary>
        protected string Execute(string sql, params object[] values)
        {
            try
            {
                using (NpgsqlConnection con = new NpgsqlConnection(ConnectionString))
                {
                    con.Open();
                    using (NpgsqlTransaction tran = con.BeginTransaction())
                    {
                        NpgsqlCommand cmd = Command(con, sql, values);
                        cmd.Transaction = tran;
                        cmd.ExecuteNonQuery();
                        tran.Commit();
                    }
                }
                return "";
            }
            catch (Exception ex)
            {
                return ErrorMessage(ex);
            }
        }

        /// <summary>The text to show for a database error: a RAISE in the SQL gives its own message.</summary>
        protected static string ErrorMessage(Exception ex)
        {
            PostgresException pg = ex as PostgresException;
            return pg != null ? pg.MessageText : ex.Message;
        }
    }
}
