<%@ Page Language="C#" Inherits="Welririx.Billing.FixedChargesSetupModify" %>
<%@ Register Assembly="Welririx" Namespace="Welririx.UI.Web.Controls" TagPrefix="wx" %>
<html>
<body>
<form runat="server">
    <wx:NavigationBar ID="NvFixedCharges" runat="server" />
    <wx:GroupArea ID="gaFixedChargeSetUp" runat="server">
        <wx:DropDownBox ID="ddbFrequency" runat="server" ComponentID="FixedChargeSetup" PropertyName="Frequency" />
        <wx:EditBox ID="ebBillingThroughDate1" runat="server" />
        <wx:EditBox ID="ebBillingThroughDate2" runat="server" />
        <wx:EditBox ID="ebBillingThroughDate3" runat="server" />
        <wx:EditBox ID="ebBillingThroughDate4" runat="server" />
        <wx:EditBox ID="ebBillingThroughDate5" runat="server" />
        <wx:EditBox ID="ebBillingThroughDate6" runat="server" />
        <wx:EditBox ID="ebBillingThroughDate7" runat="server" />
        <wx:EditBox ID="ebBillingThroughDate8" runat="server" />
        <wx:EditBox ID="ebBillingThroughDate9" runat="server" />
        <wx:EditBox ID="ebBillingThroughDate10" runat="server" />
        <wx:EditBox ID="ebBillingThroughDate11" runat="server" />
        <wx:EditBox ID="ebBillingThroughDate12" runat="server" />
    </wx:GroupArea>
</form>
</body>
</html>
