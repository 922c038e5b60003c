using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Npgsql;

namespace CAP.Tests
{
    /// <summary>The running test site (started by ./test) and its database.</summary>
    public static class Site
    {
        public static readonly string Url = Environment.GetEnvironmentVariable("CAP_TEST_URL") ?? "http://127.0.0.1:8090";

        /// <summary>The connection string of src/web.config, pointed at the tests' database.</summary>
        public static string ConnectionString
        {
            get
            {
                string root = AppDomain.CurrentDomain.BaseDirectory;
                while (!System.IO.File.Exists(System.IO.Path.Combine(root, "src", "web.config")))
                    root = System.IO.Path.GetDirectoryName(root);
                string cs = XDocument.Load(System.IO.Path.Combine(root, "src", "web.config")).Descendants("add")
                    .First(e => (string)e.Attribute("name") == "CAP").Attribute("connectionString").Value;
                return new NpgsqlConnectionStringBuilder(cs) { Database = Environment.GetEnvironmentVariable("CAP_DATABASE") ?? "cap_test" }.ConnectionString;
            }
        }

        /// <summary>Runs SQL on the tests' database; values are @p0, @p1 ...; returns the first value.</summary>
        public static object Sql(string sql, params object[] values)
        {
            using (var con = new NpgsqlConnection(ConnectionString))
            {
                con.Open();
                var cmd = new NpgsqlCommand(sql, con);
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("p" + i, values[i]);
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Adds an admitted student (personal data, class and roll number, empty parents and address
        /// rows) straight into the tests' database; other columns can be set with Sql. Returns the id.
        /// </summary>
        public static int AddStudent(string rollNo, string name, int courseId = 1, int branchId = 1, int semesterId = 1,
            int batch = 2026, string gender = "M", int categoryId = 2, int casteId = 5, int seatTypeId = 1)
        {
            int id = (int)Sql("insert into students (admissionno, studentname, gender, dob, doa, categoryid, casteid, category, caste, seattypeid, joinedbatch) " +
                "select @p0, @p1, @p2, date '2005-06-15', date '2026-08-01', @p3, @p4, c.castename, s.castename, @p5, @p6 " +
                "from castes c, castes s where c.casteid = @p3 and s.casteid = @p4 returning studentid",
                rollNo, name, gender, categoryId, casteId, seatTypeId, batch);
            Sql("insert into tblrollnumbers (studentid, rollno, courseid, branchid, semesterid, batch) values (@p0, @p1, @p2, @p3, @p4, @p5);" +
                "insert into studentparents (studentid, fathername) values (@p0, 'FATHER OF ' || @p1);" +
                "insert into studentaddresses (studentid) values (@p0)",
                id, rollNo, courseId, branchId, semesterId, batch);
            return id;
        }

        /// <summary>A browser session signed in through the sign-in stand-in (null: not signed in).</summary>
        public static Browser SignIn(string user)
        {
            var browser = new Browser();
            if (user != null)
                browser.PostForm("/Login.aspx", new Dictionary<string, string> { { "txtUser", user }, { "btnSignIn", "Sign in" } });
            return browser;
        }
    }

    public class Browser
    {
        readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(Site.Url) };

        public string Get(string path)
        {
            return client.GetStringAsync(path).Result;
        }

        public byte[] GetBytes(string path)
        {
            return client.GetByteArrayAsync(path).Result;
        }

        /// <summary>Posts a page's form back with its hidden fields and the given values.</summary>
        public string PostForm(string path, Dictionary<string, string> values)
        {
            string html = Get(path);
            var form = Regex.Matches(html, "<input[^>]*type=\"hidden\"[^>]*name=\"([^\"]+)\"[^>]*value=\"([^\"]*)\"")
                .Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
            foreach (var kv in values)
                form[kv.Key] = kv.Value;
            return client.PostAsync(path, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
        }

        /// <summary>Posts a file to the upload handler as the pages do; returns the status code and the answer.</summary>
        public string Upload(string kind, string fileName, byte[] data)
        {
            var form = new MultipartFormDataContent { { new StringContent(kind), "kind" }, { new ByteArrayContent(data), "file", fileName } };
            var reply = client.PostAsync("/Upload.ashx", form).Result;
            return (int)reply.StatusCode + " " + reply.Content.ReadAsStringAsync().Result;
        }

        /// <summary>Calls a page's Ajax method as its script does; returns the reply's value, or throws with its error.</summary>
        public JToken Ajax(string type, string method, object args = null)
        {
            var body = new StringContent(JsonConvert.SerializeObject(args ?? new object()), Encoding.UTF8, "application/json");
            var reply = JObject.Parse(client.PostAsync("/ajax/" + type + ",CAP.ashx?_method=" + method, body).Result.Content.ReadAsStringAsync().Result);
            if (reply["error"].Type != JTokenType.Null)
                throw new InvalidOperationException((string)reply["error"]);
            return reply["value"];
        }
    }
}
