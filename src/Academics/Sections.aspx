<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" CodeBehind="Academics_Sections.aspx.cs" Inherits="Academics_Sections" Title="Sections" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
    <script type="text/javascript">
        var _sectionIds = {};   // the students of the chosen section when the lists were shown

        function _onBodyLoad()
        {
            fillBranches();
        }

        function _value(id)
        {
            var ctl = document.getElementById(id);
            return ctl ? parseInt(ctl.value, 10) : 0;
        }

        function _courseId() { return _value('ctl00_CapPlaceHolder_ddlCourse'); }

        // Branch and semester lists of the course (the reply is "branches~semesters").
        function fillBranches()
        {
            var html = AjaxValue(Academics_Sections.fillBranchesByCourse(_courseId()));
            if (html == null)
                return;
            var lists = html.split('~');
            document.getElementById('divBranch').innerHTML = lists[0];
            document.getElementById('divSemester').innerHTML = lists[1];
            _fillSections();
            _onSectionChange();
        }

        // The sections of the batch now studying the semester (its option's title).
        function _fillSections()
        {
            var semester = document.getElementById('ddlSemester');
            var batch = semester.selectedIndex > 0 ? parseInt(semester.options[semester.selectedIndex].title, 10) : 0;
            var html = AjaxValue(Academics_Sections.FillSections(_courseId(), batch, _value('ddlBranch')));
            if (html == null)
                return;
            document.getElementById('divSection').innerHTML = html;
            document.getElementById('ddlSection').onchange = _onSectionChange;
        }

        // The students of the section on the left, the others of the class on the right.
        function _onSectionChange()
        {
            var div = document.getElementById('divStudents');
            div.innerHTML = '';
            if (_value('ddlBranch') == 0 || _value('ddlSemester') == 0)
                return;
            Academics_Sections.getStudents(_courseId(), _value('ddlBranch'), _value('ddlSection'), _value('ddlSemester'), true,
                document.getElementById('ddlSection').options.length, function (res)
            {
                var html = AjaxValue(res);
                if (html == null)
                    return;
                div.innerHTML = html;
                _sectionIds = {};
                var left = document.getElementById('lstLeft');
                for (var i = 0; left && i < left.options.length; i++)
                    _sectionIds[left.options[i].value] = true;
            });
        }

        function _moveSelected(from, to)
        {
            from = document.getElementById(from);
            to = document.getElementById(to);
            var selected = [];
            for (var i = 0; i < from.options.length; i++)
                if (from.options[i].selected)
                    selected.push(from.options[i]);
            for (var i = 0; i < selected.length; i++)
                to.appendChild(selected[i]);
            document.getElementById('btnShift').disabled = document.getElementById('lstLeft').options.length == 0;
            document.getElementById('btnShift1').disabled = document.getElementById('lstRight').options.length == 0;
        }

        function ItemFromLeftToRight() { _moveSelected('lstLeft', 'lstRight'); }

        function ItemFromRightToLeft() { _moveSelected('lstRight', 'lstLeft'); }

        function _ids(list, inSection)
        {
            var ids = '', options = document.getElementById(list).options;
            for (var i = 0; i < options.length; i++)
                if (!!_sectionIds[options[i].value] == inSection)
                    ids += options[i].value + ',';
            return ids;
        }

        // Students moved to the right go to the section chosen above the right list; those moved
        // to the left go to the chosen section.
        function _onSaveClick()
        {
            var toRight = _ids('lstRight', true), toLeft = _ids('lstLeft', false), section = _value('ddlRSection');
            if (toRight == '' && toLeft == '')
            {
                alert('Please move students between the lists');
                return;
            }
            if (toRight != '' && (section == 0 || section == _value('ddlSection')))
            {
                alert('Please select another section for the students on the right');
                return;
            }
            var msg = toRight == '' ? '' : AjaxValue(Academics_Sections.UpdateStudentsSection(toRight, section));
            if (msg == '' && toLeft != '')
                msg = AjaxValue(Academics_Sections.UpdateStudentsSection(toLeft, _value('ddlSection')));
            if (msg == '')
            {
                alert('Sections saved');
                _onSectionChange();
            }
            else if (msg != null)
                alert(msg);
        }
    </script>

    <div class="mainhead">SECTIONS</div>
    <table width="90%" cellpadding="4">
        <tr>
            <td class="reportHeading1" align="right">Course :</td>
            <td><asp:DropDownList ID="ddlCourse" runat="server"></asp:DropDownList></td>
            <td class="reportHeading1" align="right">Branch :</td>
            <td><div id="divBranch"></div></td>
            <td class="reportHeading1" align="right">Semester :</td>
            <td><div id="divSemester"></div></td>
            <td class="reportHeading1" align="right">Section :</td>
            <td><div id="divSection"></div></td>
        </tr>
        <tr>
            <td colspan="8" align="center"><div id="divStudents"></div></td>
        </tr>
    </table>
</asp:Content>
