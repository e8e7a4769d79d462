/*
 * Declares a billing page class that holds a group area, a frequency drop-down and twelve
 * billing-through-date edit boxes as protected fields, so the page can reach those controls by
 * name. Its load handler does no work.
 */
namespace Welririx.Billing
{
	using System;
	using System.Web;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.WebControls.WebParts;
	using System.Web.UI.HtmlControls;
	using Welririx.Common;
	using Welririx.UI.Web.Controls;
	using Welririx.ILib.Billing;
	using System.Data.SqlClient;
	using System.Data.SqlTypes;

	public class FixedChargesSetupModify : InfoViewerPage
	{
		protected Welririx.UI.Web.Controls.GroupArea gaFixedChargeSetUp;
		protected Welririx.UI.Web.Controls.DropDownBox ddbFrequency;
		/// <summary>
		/// The twelve date boxes are separate fields numbered 1 to 12 rather than an array, so any
		/// code that reads or fills them must name each one.
		/// </summary>
		protected Welririx.UI.Web.Controls.EditBox ebBillingThroughDate1;
		protected Welririx.UI.Web.Controls.EditBox ebBillingThroughDate2;
		protected Welririx.UI.Web.Controls.EditBox ebBillingThroughDate3;
		protected Welririx.UI.Web.Controls.EditBox ebBillingThroughDate4;
		protected Welririx.UI.Web.Controls.EditBox ebBillingThroughDate5;
		protected Welririx.UI.Web.Controls.EditBox ebBillingThroughDate6;
		protected Welririx.UI.Web.Controls.EditBox ebBillingThroughDate7;
		protected Welririx.UI.Web.Controls.EditBox ebBillingThroughDate8;
		protected Welririx.UI.Web.Controls.EditBox ebBillingThroughDate9;
		protected Welririx.UI.Web.Controls.EditBox ebBillingThroughDate10;
		protected Welririx.UI.Web.Controls.EditBox ebBillingThroughDate11;
		protected Welririx.UI.Web.Controls.EditBox ebBillingThroughDate12;

		/// <summary>
		/// The body is empty, so loading the page sets no control values here.
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
		{

		}
	}
}
