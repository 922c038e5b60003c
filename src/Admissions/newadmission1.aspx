<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" CodeBehind="newadmission1.aspx.cs" Inherits="Admissions_newadmission1" Title="Quick Admission" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
    <script type="text/javascript">
        function _onBodyLoad()
        {
            document.getElementById('txtName').focus();
        }

        function _onSaveClick()
        {
            var name = $('#txtName').val().replace(/^\s+|\s+$/g, '');
            if (name == '')
            {
                alert('Please enter the name');
                return;
            }
            Admissions_newadmission1.SaveStudent(0, name, $('#ddlGender').val(), parseInt($('#<%= ddlBranch.ClientID %>').val(), 10),
                parseInt($('#<%= ddlSemester.ClientID %>').val(), 10), $('#<%= ddlBatch.ClientID %>').val(), $('#txtFather').val(), function (res)
            {
                var msg = AjaxValue(res);
                if (msg != null)
                    alert(msg == '' ? 'Student saved' : msg);
                if (msg == '')
                    $('#txtName, #txtFather').val('');
            });
        }
    </script>

    <div class="mainhead">QUICK ADMISSION</div>
    <table cellpadding="4" width="60%">
        <tr><td class="reportHeading1">Name</td><td><input type="text" id="txtName" maxlength="150" size="30" /></td></tr>
        <tr><td class="reportHeading1">Gender</td><td><select id="ddlGender"><option value="M">Male</option><option value="F">Female</option></select></td></tr>
        <tr><td class="reportHeading1">Branch</td><td><asp:DropDownList ID="ddlBranch" runat="server"></asp:DropDownList></td></tr>
        <tr><td class="reportHeading1">Semester</td><td><asp:DropDownList ID="ddlSemester" runat="server"></asp:DropDownList></td></tr>
        <tr><td class="reportHeading1">Batch</td><td><asp:DropDownList ID="ddlBatch" runat="server"></asp:DropDownList></td></tr>
        <tr><td class="reportHeading1">Father's Name</td><td><input type="text" id="txtFather" maxlength="150" size="30" /></td></tr>
        <tr><td></td><td><input type="button" class="buttonStyle" value="Save" onclick="_onSaveClick()" /></td></tr>
    </table>
</asp:Content>
