#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// Page class for GenerateRollNos.aspx, built from the markup over the GenerateRollNos
    /// code-behind.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class admissions_generaterollnos_aspx : global::GenerateRollNos, System.Web.IHttpHandler {
        
        private static bool @__initialized;

        private static object @__stringResource;

        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public admissions_generaterollnos_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Admissions/GenerateRollNos.aspx";
            // File dependencies and the string resource are read once per type and shared through
            // static fields by later instances.
            if ((global::ASP.admissions_generaterollnos_aspx.@__initialized == false)) {
                global::ASP.admissions_generaterollnos_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string[4];
                dependencies[0] = "~/Admissions/GenerateRollNos.aspx";
                dependencies[1] = "~/CAPMaster.master";
                dependencies[2] = "~/CAPMaster.master.cs";
                dependencies[3] = "~/Admissions/GenerateRollNos.aspx.cs";
                global::ASP.admissions_generaterollnos_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.admissions_generaterollnos_aspx.@__initialized = true;
            }
            // ScriptTimeout is in seconds, so this value keeps roll-number requests from being cut
            // off by the request timeout.
            this.Server.ScriptTimeout = 30000000;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.DropDownList @__BuildControlddlCourse() {
            global::System.Web.UI.WebControls.DropDownList @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.DropDownList();
            this.ddlCourse = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ddlCourse";
            @__ctrl.Width = new System.Web.UI.WebControls.Unit(30, System.Web.UI.WebControls.UnitType.Percentage);
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.DropDownList @__BuildControlddlYear() {
            global::System.Web.UI.WebControls.DropDownList @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.DropDownList();
            this.ddlYear = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ddlYear";
            @__ctrl.Width = new System.Web.UI.WebControls.Unit(30, System.Web.UI.WebControls.UnitType.Percentage);
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            System.Web.UI.WebControls.DropDownList @__ctrl1;
            // Static markup is served from the string resource by offset and length, here 3051
            // characters from offset 149063.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(149063, 3051, true));
            @__ctrl1 = this.@__BuildControlddlCourse();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(152114, 768, true));
            System.Web.UI.WebControls.DropDownList @__ctrl2;
            @__ctrl2 = this.@__BuildControlddlYear();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(152882, 637, true));
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.admissions_generaterollnos_aspx @__ctrl) {
            @__ctrl.MasterPageFile = "~/CAPMaster.master";
            @__ctrl.Title = "Generate Roll Numbers";
            this.InitializeCulture();
            // Page content is supplied as the template for the CapPlaceHolder region of the master
            // page.
            this.AddContentTemplate("CapPlaceHolder", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.admissions_generaterollnos_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.admissions_generaterollnos_aspx.@__fileDependencies);
            // Request validation is forced here, rejecting posted input that looks like markup
            // before the page handles it.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 1487068826;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
