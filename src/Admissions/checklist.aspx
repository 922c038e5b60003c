<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" CodeBehind="Admissions_checklist.aspx.cs" Inherits="Admissions_checklist" Title="Certificates Checklist" %>
<%@ Register Src="CourseBranchSemester.ascx" TagName="coursebranchsemester" TagPrefix="uc1" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
    <script type="text/javascript">
        function _value(id)
        {
            return parseInt(document.getElementById('ctl00_CapPlaceHolder_CourseBranchSemester1_' + id).value, 10);
        }

        function _fill(id)
        {
            return function (res)
            {
                var html = AjaxValue(res);
                if (html != null)
                    document.getElementById(id).innerHTML = html;
            };
        }

        function _fillCertificates()
        {
            Admissions_checklist.FillCertificates(true, _fill('divCertificates'));
        }

        // Back to the class: the certificates, and the students of the chosen branch and semester.
        function _onCancelClick()
        {
            document.getElementById('txtRollNo').value = '';
            _fillCertificates();
            document.getElementById('divStudents').innerHTML = '';
            if (_value('ddlBranch') > 0 && _value('ddlSemester') > 0)
                Admissions_checklist.ShowStudentsList(_value('ddlBranch'), _value('ddlSemester'), _fill('divStudents'));
        }

        function _onShowClick()
        {
            var rollNo = document.getElementById('txtRollNo').value;
            if (rollNo == '')
                return;
            document.getElementById('divStudents').innerHTML = '';
            Admissions_checklist.ShowStudentList(rollNo, _fill('divCertificates'));
        }

        // Saves the ticked certificates for one student (tblStudent) or for the ticked students of
        // the class; the class's certificate table has a hidden first cell with the certificate id.
        function _onSaveClick()
        {
            var student = document.getElementById('tblStudent'), off = student ? 0 : 1, ids = [], bad = false;
            var a = { cid: [], date: [], type: [], htno: [], status: [], prev: [] };
            if (student)
                ids.push(parseInt(student.getAttribute('name'), 10));
            $('#tblStudents tr:gt(0)').each(function ()
            {
                if ($(this.cells[1]).find('input')[0].checked)
                    ids.push(parseInt(this.cells[2].title, 10));
            });
            $('#tblCertificates tr:gt(0)').each(function ()
            {
                var c = this.cells, box = $(c[off]).find('input:checkbox')[0];
                if (!box)
                    return;
                var type = $(this).find('input:radio:checked').val() || '-', date = $(c[off + 4]).find('input').val(), prev = $(c[off + 3]).text();
                if (box.checked && (type == '-' || date == '' && prev == ''))
                    bad = true;
                a.cid.push(box.checked ? parseInt(student ? box.value : $(c[0]).text(), 10) : 0);
                a.date.push(date);
                a.type.push(type);
                a.htno.push($(c[off + 5]).find('input').val() || '-');
                a.status.push(c[off + 2].getAttribute('name'));
                a.prev.push(prev);
            });
            if (ids.length == 0 || bad || Math.max.apply(null, a.cid.concat(0)) == 0)
            {
                alert('Please tick the students and the certificates, and give each certificate its date and Original or Xerox');
                return;
            }
            Admissions_checklist.SaveCheckList(ids, a.cid, a.date, a.type, a.htno, a.status, a.prev, function (res)
            {
                var msg = AjaxValue(res);
                if (msg == '')
                {
                    alert('Saved');
                    if (student)
                        _onShowClick();
                    else
                        _onCancelClick();
                }
                else if (msg != null)
                    alert(msg);
            });
        }
    </script>

    <div class="mainhead">CERTIFICATES CHECKLIST</div>
    <center>
        <span class="reportHeading1">Roll No. :</span>
        <input type="text" id="txtRollNo" maxlength="20" onkeypress="if (event.keyCode == 13) { _onShowClick(); return false; }" />
        <input type="button" class="buttonStyle" value="Show" onclick="_onShowClick()" />
        <uc1:coursebranchsemester id="CourseBranchSemester1" runat="server" />
        <div id="divStudents"></div>
        <br />
        <div id="divCertificates"></div>
    </center>
</asp:Content>
