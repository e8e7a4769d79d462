<%@ Page Language="C#" Inherits="Welririx.UI.Web.VisualPage" %>
<%@ Register Assembly="Welririx" Namespace="Welririx.UI.Web.Controls" TagPrefix="wx" %>
<html>
<body>
<form runat="server">
    <wx:Grid ID="grdFixedChargeSetUp" runat="server" ComponentID="FixedChargeSetups" KeyField="FixChgSuKey" DateFormat="MM/dd"
        Columns="FixChgSuKey,Frequency,BilledThroughDate1,BilledThroughDate2,BilledThroughDate3,BilledThroughDate4,BilledThroughDate5,BilledThroughDate6,BilledThroughDate7,BilledThroughDate8,BilledThroughDate9,BilledThroughDate10,BilledThroughDate11,BilledThroughDate12" />
</form>
</body>
</html>
