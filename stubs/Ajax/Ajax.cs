// Stand-in for Ajax.NET (Ajax.dll), which no package registry serves.
// A small working replacement with the wire format of DESIGN.md ("Wire format of the Ajax replacement"):
// ajax/common.ashx is the shared script, ajax/{Type.FullName},{Assembly}.ashx the script of one type,
// and a POST to the latter with ?_method=Name calls that [AjaxMethod] and answers {"value":..,"error":..}.
// web.config: <system.web><httpHandlers><add verb="*" path="ajax/*.ashx" type="Ajax.AjaxHandlerFactory, Ajax"/>
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.SessionState;
using System.Web.UI;

namespace Ajax
{
    public enum HttpSessionStateRequirement { None, Read, ReadWrite }

    [AttributeUsage(AttributeTargets.Method)]
    public class AjaxMethodAttribute : Attribute
    {
        public AjaxMethodAttribute() { }
        public AjaxMethodAttribute(HttpSessionStateRequirement requireSessionState) { RequireSessionState = requireSessionState; }
        public HttpSessionStateRequirement RequireSessionState { get; private set; }
    }

    public static class Utility
    {
        public static void RegisterTypeForAjax(Type t)
        {
            HttpContext context = HttpContext.Current;
            Page page = (Page)context.Handler;
            string app = context.Request.ApplicationPath.TrimEnd('/');
            page.ClientScript.RegisterClientScriptInclude(typeof(Utility), "common", app + "/ajax/common.ashx");
            page.ClientScript.RegisterClientScriptInclude(typeof(Utility), t.FullName,
                app + "/ajax/" + t.FullName + "," + t.Assembly.GetName().Name + ".ashx");
        }
    }

    public class AjaxHandlerFactory : IHttpHandlerFactory
    {
        public IHttpHandler GetHandler(HttpContext context, string requestType, string url, string pathTranslated)
        {
            string name = context.Request.QueryString["_method"];
            string file = Path.GetFileNameWithoutExtension(context.Request.FilePath);
            if (name == null || file == "common") return new AjaxHandler();
            MethodInfo m = AjaxHandler.FindMethod(AjaxHandler.FindType(file), name);
            HttpSessionStateRequirement s = m == null ? HttpSessionStateRequirement.None : AjaxHandler.Attr(m).RequireSessionState;
            return s == HttpSessionStateRequirement.ReadWrite ? new SessionAjaxHandler()
                : s == HttpSessionStateRequirement.Read ? new ReadOnlySessionAjaxHandler() : new AjaxHandler();
        }

        public void ReleaseHandler(IHttpHandler handler) { }
    }

    public class SessionAjaxHandler : AjaxHandler, IRequiresSessionState { }

    public class ReadOnlySessionAjaxHandler : AjaxHandler, IReadOnlySessionState { }

    public class AjaxHandler : IHttpHandler
    {
        const string Common = @"var AjaxNet = {
  ns: function (name) {
    var o = window, parts = name.split('.');
    for (var i = 0; i < parts.length; i++) o = o[parts[i]] = o[parts[i]] || {};
    return o;
  },
  call: function (url, method, names, args) {
    var data = {}, cb = args[names.length], x = new XMLHttpRequest(), async = typeof cb == 'function';
    for (var i = 0; i < names.length; i++) data[names[i]] = args[i];
    x.open('POST', url + '?_method=' + encodeURIComponent(method), async);
    x.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
    function reply() {
      try { return JSON.parse(x.responseText); }
      catch (e) { return { value: null, error: x.status + ' ' + x.statusText }; }
    }
    if (async) x.onreadystatechange = function () { if (x.readyState == 4) cb(reply()); };
    x.send(JSON.stringify(data));
    return async ? null : reply();
  }
};
";

        public bool IsReusable { get { return false; } }

        internal static Type FindType(string file)
        {
            int comma = file.LastIndexOf(',');
            return Type.GetType(file.Substring(0, comma) + ", " + file.Substring(comma + 1), true);
        }

        internal static AjaxMethodAttribute Attr(MethodInfo m)
        {
            return (AjaxMethodAttribute)Attribute.GetCustomAttribute(m, typeof(AjaxMethodAttribute));
        }

        static IEnumerable<MethodInfo> Methods(Type t)
        {
            return t.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).Where(m => Attr(m) != null);
        }

        internal static MethodInfo FindMethod(Type t, string name)
        {
            return Methods(t).FirstOrDefault(m => m.Name == name);
        }

        public void ProcessRequest(HttpContext context)
        {
            string file = Path.GetFileNameWithoutExtension(context.Request.FilePath);
            string name = context.Request.QueryString["_method"];
            if (name == null)
            {
                context.Response.ContentType = "text/javascript";
                context.Response.Write(file == "common" ? Common : Script(FindType(file), context.Request.FilePath));
                return;
            }
            var json = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };
            var reply = new Dictionary<string, object>();
            try
            {
                Type t = FindType(file);
                MethodInfo m = FindMethod(t, name);
                if (m == null) throw new MissingMethodException(t.FullName, name);
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                var data = (body.Trim().Length == 0 ? null : json.DeserializeObject(body) as IDictionary<string, object>)
                    ?? new Dictionary<string, object>();
                object[] args = m.GetParameters().Select(p => Arg(data.ContainsKey(p.Name) ? data[p.Name] : null, p.ParameterType)).ToArray();
                object target = m.IsStatic ? null : Activator.CreateInstance(t);
                // Mono's Page.Request/Response throw unless the page's context is set (its internal SetContext).
                MethodInfo setContext = typeof(Page).GetMethod("SetContext", BindingFlags.NonPublic | BindingFlags.Instance);
                if (target is Page && setContext != null) setContext.Invoke(target, new object[] { context });
                reply["value"] = Value(m.Invoke(target, args));
                reply["error"] = null;
            }
            catch (Exception e)
            {
                while (e.InnerException != null) e = e.InnerException;
                reply["value"] = null;
                reply["error"] = e.Message;
            }
            context.Response.ContentType = "application/json";
            context.Response.Write(json.Serialize(reply));
        }

        static string Script(Type t, string url)
        {
            var sb = new StringBuilder();
            sb.Append("(function () {\nvar o = AjaxNet.ns('" + t.FullName + "'), u = '" + url + "';\n");
            foreach (MethodInfo m in Methods(t))
            {
                string names = string.Join(", ", m.GetParameters().Select(p => "'" + p.Name + "'"));
                string pars = string.Join("", m.GetParameters().Select(p => p.Name + ", "));
                sb.Append("o." + m.Name + " = function (" + pars + "callback) { return AjaxNet.call(u, '" + m.Name + "', [" + names + "], arguments); };\n");
            }
            return sb.Append("})();\n").ToString();
        }

        static object Arg(object v, Type type)
        {
            if (v == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsArray)
            {
                var items = ((IEnumerable)v).Cast<object>().ToList();
                Array a = Array.CreateInstance(type.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++) a.SetValue(Arg(items[i], type.GetElementType()), i);
                return a;
            }
            return Convert.ChangeType(v, type, CultureInfo.InvariantCulture);
        }

        static object Value(object v)
        {
            if (v is DBNull) return null;
            if (v is char) return v.ToString();
            if (v is DateTime) return ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            if (v is DataSet) return ((DataSet)v).Tables.Cast<DataTable>().Select(Value).ToList();
            if (v is DataTable)
            {
                DataTable dt = (DataTable)v;
                return dt.Rows.Cast<DataRow>().Select(r => dt.Columns.Cast<DataColumn>()
                    .ToDictionary(c => c.ColumnName, c => Value(r[c]))).ToList();
            }
            if (v is Array) return ((Array)v).Cast<object>().Select(Value).ToList();
            return v;
        }
    }
}
