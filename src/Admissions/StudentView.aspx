<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" CodeBehind="StudentView.aspx.cs" Inherits="StudentView" Title="Untitled Page" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
    <script type="text/javascript">
        function _onSubmitClick()
        {
            var txtStudent = document.getElementById('<%=stdid_txt.ClientID %>');
            if (txtStudent.value.replace(/^\s+|\s+$/g, '') == '')
            {
                alert('Please enter Admission/Roll No');
                txtStudent.focus();
                return false;
            }
            return true;
        }

        function _onKeyPress()
        {
            if (window.event && window.event.keyCode == 13)
                return _onSubmitClick();
            return true;
        }
    </script>

    <table cellpadding="2" width="90%">
        <tr class="reportHeading1">
            <td valign="bottom" style="width: 20%">
                &nbsp;&nbsp;<span id="lbl2">Adm/Roll No &nbsp;</span>:</td>
            <td valign="middle">
                <asp:TextBox ID="stdid_txt" MaxLength="10" runat="server" ></asp:TextBox>
                <input type="button" value="..." class="buttonStyle" onclick="ShowSearchPage('<%=stdid_txt.ClientID %>')"/>
                
                &nbsp;&nbsp;
                <asp:Button ID="submit_butt" CssClass="buttonStyle" Text="Submit" runat="server" OnClientClick="return _onSubmitClick()"
                    OnClick="submit_butt_Click" />
                     &nbsp;
                     
                
            </td>
        </tr>
        <tr>
            <td>
                <asp:Label ID="lblStatus" CssClass="subMainHead" Visible="False" Text="Invalid Admission/Roll No"
                    runat="server"></asp:Label></td>
        </tr>
    </table>

</asp:Content>
