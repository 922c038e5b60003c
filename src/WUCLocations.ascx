<%@ Control Language="C#" CodeBehind="WUCLocations.ascx.cs" Inherits="WUCLocations" %>
<script type="text/javascript">
    // State, district, mandal and village lists (0: all at that level); choosing a place empties
    // the lists below it and fills the next one with the places under it.
    function <%= ClientID %>_onChange(ddl, type, lists)
    {
        for (var i = 0; i < lists.length; i++)
            document.getElementById('<%= ClientID %>_' + lists[i]).length = 1;
        if (lists.length == 0 || ddl.value == '0')
            return;
        var next = document.getElementById('<%= ClientID %>_' + lists[0]);
        var res = WUCLocations.GetLocations(type, parseInt(ddl.value, 10));
        for (var i = 0; res.value && i < res.value.length; i++)
            next.options[next.length] = new Option(res.value[i].LocationName, res.value[i].LocationId);
    }
</script>
<table cellpadding="2">
    <tr>
        <td class="reportHeading1" align="right">State</td>
        <td>: <asp:DropDownList ID="ddlState" runat="server" DataTextField="LocationName" DataValueField="LocationId"></asp:DropDownList></td>
        <td class="reportHeading1" align="right">District</td>
        <td>: <select id="<%= ClientID %>_ddlDistrict" onchange="<%= ClientID %>_onChange(this, 'M', ['ddlMandal', 'ddlVillage'])"><option value="0">-All-</option></select></td>
    </tr>
    <tr>
        <td class="reportHeading1" align="right">Mandal</td>
        <td>: <select id="<%= ClientID %>_ddlMandal" onchange="<%= ClientID %>_onChange(this, 'V', ['ddlVillage'])"><option value="0">-All-</option></select></td>
        <td class="reportHeading1" align="right">Village</td>
        <td>: <select id="<%= ClientID %>_ddlVillage"><option value="0">-All-</option></select></td>
    </tr>
</table>
