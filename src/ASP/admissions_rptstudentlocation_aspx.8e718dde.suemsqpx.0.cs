#pragma warning disable 1591

namespace ASP {
    /// <summary>
    /// Page class for rptStudentLocation.aspx, including the WUCLocations user control in its
    /// dependency list.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class admissions_rptstudentlocation_aspx : global::Admissions_rptStudentLocation, System.Web.IHttpHandler {
        
        private static bool @__initialized;

        private static object @__stringResource;

        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public admissions_rptstudentlocation_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Admissions/rptStudentLocation.aspx";
            // Same one-time static setup as the other page classes; later instances reuse the
            // cached resource and dependencies.
            if ((global::ASP.admissions_rptstudentlocation_aspx.@__initialized == false)) {
                global::ASP.admissions_rptstudentlocation_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string[6];
                dependencies[0] = "~/Admissions/rptStudentLocation.aspx";
                dependencies[1] = "~/CAPMaster.master";
                dependencies[2] = "~/CAPMaster.master.cs";
                dependencies[3] = "~/Admissions/rptStudentLocation.aspx.cs";
                dependencies[4] = "~/WUCLocations.ascx";
                dependencies[5] = "~/WUCLocations.ascx.cs";
                global::ASP.admissions_rptstudentlocation_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.admissions_rptstudentlocation_aspx.@__initialized = true;
            }
            // Timeout is in seconds and lifted very high so long reports are not stopped by the
            // request limit.
            this.Server.ScriptTimeout = 30000000;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.wuclocations_ascx @__BuildControlWUCLocations1() {
            global::ASP.wuclocations_ascx @__ctrl;
            @__ctrl = new global::ASP.wuclocations_ascx();
            this.WUCLocations1 = @__ctrl;
            // A user control must be initialized against the owning page before it is added to the
            // tree.
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "WUCLocations1";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            global::ASP.wuclocations_ascx @__ctrl1;
            // Static markup around the control comes from the string resource by offset and
            // length.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(110783, 2054, true));
            @__ctrl1 = this.@__BuildControlWUCLocations1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(112837, 830, true));
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.admissions_rptstudentlocation_aspx @__ctrl) {
            @__ctrl.MasterPageFile = "~/CAPMaster.master";
            @__ctrl.Title = "Untitled Page";
            this.InitializeCulture();
            this.AddContentTemplate("CapPlaceHolder", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.admissions_rptstudentlocation_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.admissions_rptstudentlocation_aspx.@__fileDependencies);
            // Posted input is checked for markup before any handler runs.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1229449143;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
