<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" CodeBehind="Admissions_addresschange.cs" Inherits="Admissions_addresschange" Title="Contact Details" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
    <script type="text/javascript">
        function _show(html)
        {
            document.getElementById('divAddresses').innerHTML = html == 'SE' ? "<span class='style24'>Please sign in as a student</span>" : html;
        }

        function _onBodyLoad()
        {
            Admissions_addresschange.ShowAddresses(true, function (res)
            {
                var html = AjaxValue(res);
                if (html != null)
                    _show(html);
            });
        }

        // Edit opens the boxes and becomes Save; Save stores them and shows them again.
        function _onEditClick(button)
        {
            if (button.value == 'Edit')
            {
                document.getElementById('txtMNo').disabled = document.getElementById('txtMail').disabled = false;
                button.value = 'Save';
                document.getElementById('txtMNo').focus();
                return;
            }
            var msg = AjaxValue(Admissions_addresschange.SaveAddresses(document.getElementById('txtMNo').value, document.getElementById('txtMail').value));
            if (msg == '')
                _onBodyLoad();
            else if (msg == 'SE')
                _show(msg);
            else if (msg != null)
                alert(msg);
        }

        function _onCancelClick(mode)
        {
            _onBodyLoad();
        }
    </script>

    <div class="mainhead">MY CONTACT DETAILS</div>
    <center><div id="divAddresses"></div></center>
</asp:Content>
