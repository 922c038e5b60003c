<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" CodeBehind="Admissions_castes.cs" Inherits="Admissions_castes" Title="Categories and Castes" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
    <script type="text/javascript">
        var _casteId = 0;

        function _onBodyLoad()
        {
            Admissions_castes.FillCategories(function (res)
            {
                var html = AjaxValue(res);
                if (html != null)
                {
                    document.getElementById('divCategory').innerHTML = html;
                    _fillCastes();
                }
            });
        }

        function _categoryId()
        {
            var ddl = document.getElementById('ddlCategory');
            return ddl ? parseInt(ddl.value, 10) : 0;
        }

        function _fillCastes()
        {
            _casteId = 0;
            document.getElementById('txtCaste').value = '';
            var ddl = document.getElementById('ddlCategory');
            document.getElementById('txtCategory').value = _categoryId() > 0 ? ddl.options[ddl.selectedIndex].text : '';
            if (_categoryId() == 0)
            {
                document.getElementById('divCastes').innerHTML = '';
                return;
            }
            Admissions_castes.FillCatses(_categoryId(), function (res)
            {
                var html = AjaxValue(res);
                if (html != null)
                    document.getElementById('divCastes').innerHTML = html;
            });
        }

        function _afterSave(res, reload)
        {
            var msg = AjaxValue(res);
            if (msg == null)
                return;
            if (msg != '')
            {
                alert(msg == 'SE' ? 'Please sign in again' : msg);
                return;
            }
            reload();
        }

        function _name(id)
        {
            var name = document.getElementById(id).value.replace(/^\s+|\s+$/g, '');
            if (name == '')
            {
                alert('Please enter a name');
                document.getElementById(id).focus();
            }
            return name;
        }

        // New (id 0) or rename the chosen category.
        function _onSaveCategory(rename)
        {
            var name = _name('txtCategory');
            if (name == '')
                return;
            if (rename && _categoryId() == 0)
            {
                alert('Please select a category');
                return;
            }
            Admissions_castes.SaveCategory(rename ? _categoryId() : 0, name, function (res) { _afterSave(res, _onBodyLoad); });
        }

        function _onSaveCaste()
        {
            if (_categoryId() == 0)
            {
                alert('Please select a category');
                return;
            }
            var name = _name('txtCaste');
            if (name == '')
                return;
            Admissions_castes.SaveCaste(_casteId, name, _categoryId(), function (res)
            {
                _afterSave(res, _fillCastes);
            });
        }

        function _onEditClick(casteId, casteName)
        {
            _casteId = casteId;
            document.getElementById('txtCaste').value = casteName;
            document.getElementById('txtCaste').focus();
        }

        function _onDeleteClick(casteId)
        {
            if (!confirm('Delete this?'))
                return;
            var category = casteId == _categoryId();
            Admissions_castes.DeleteCaste(casteId, function (res)
            {
                _afterSave(res, category ? _onBodyLoad : _fillCastes);
            });
        }
    </script>

    <div class="mainhead">CATEGORIES AND CASTES</div>
    <table width="80%" cellpadding="4">
        <tr>
            <td class="reportHeading1" align="right" style="width: 20%">Category :</td>
            <td><div id="divCategory"></div></td>
        </tr>
        <tr>
            <td></td>
            <td>
                <input type="text" id="txtCategory" maxlength="100" />
                <input type="button" class="buttonStyle" value="Add Category" onclick="_onSaveCategory(false)" />
                <input type="button" class="buttonStyle" value="Rename Category" onclick="_onSaveCategory(true)" />
                <input type="button" class="buttonStyle" value="Delete Category" onclick="_onDeleteClick(_categoryId())" />
            </td>
        </tr>
        <tr>
            <td class="reportHeading1" align="right">Caste :</td>
            <td>
                <input type="text" id="txtCaste" maxlength="100" />
                <input type="button" class="buttonStyle" value="Save Caste" onclick="_onSaveCaste()" />
                <input type="button" class="buttonStyle" value="New" onclick="_casteId = 0; document.getElementById('txtCaste').value = '';" />
            </td>
        </tr>
        <tr>
            <td colspan="2" align="center"><div id="divCastes"></div></td>
        </tr>
    </table>
</asp:Content>
