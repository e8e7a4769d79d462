/*
 * Manages fixed-charge setup records behind a page whose grid lists them. SetDefaultValues creates
 * the setup collection and registers it in CompList under the FixedChargeSetups key, and every
 * later handler reads it back by that key, so it must run first. InitialLoad sets the tab title
 * and loads the collection. Add and update open the modify child applet, and a close with "Save"
 * reloads the collection and refreshes the grid. Delete loads the grid's deleted record and
 * removes it only when no account and no service option uses its frequency. Each step adds into
 * one Result, and later steps run only while that Result is still a success.
 */
using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.ILib.Billing;
using Welririx.Core.ServerApplication;
using Welririx.UI.Web;
using Welririx.UI.Web.Constants;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;


namespace Welririx.Billing
{
	public class ManageFixedChargesSetupApplet : VisualApplet
	{
		#region Constants

		/// <summary>
		/// CompList key shared by SetDefaultValues, the add handler and LoadFixedChargeSetups, so
		/// all three must use the same value.
		/// </summary>
		private const string m_FIXEDCHARGESETUPS = "FixedChargeSetups";
		private const string m_FIXEDCHARGESETUPMoniker = "Welririx.Billing.FixedChargesSetup";
		private const string m_FIXEDCHARGESETUPSMoniker = "Welririx.Billing.FixedChargesSetupCollection";
		private const string m_ACCOUNTMoniker = "Welririx.Billing.Account";
		private const string m_SERVICEOPTIONMoniker = "Welririx.Billing.ServiceOptions";


		private const string m_FIXEDCHARGESSETUPMODIFYMoniker = "Welririx.Billing.FixedChargesSetupModifyApplet";
		/// <summary>
		/// Resource IDs that DisplayMessage resolves into information-box text.
		/// </summary>
		private const string m_INVALIDNEWFREQUENCY = "InValidNEWFREQUENCY";
		private const string m_INVALIDDELETE = "InValidDelete";


		private const string m_FIXEDCHARGESETUPGrid = "grdFixedChargeSetUp";
		private const string m_MANAGEFIXEDCHARGESSETUPPage = "ManageFixedChargesSetup.aspx";
		private const string m_FIXEDCHARGESETUPTitle = "Fixed Charges Setup";

		#endregion

		#region Properties

		protected override string PageUrl
		{
			get
			{
				// InitView passes this joined path to SetViewPage.
				return base.PagePath + "/" + m_MANAGEFIXEDCHARGESSETUPPage;
			}
		}

		#endregion

		#region Constructors

		public ManageFixedChargesSetupApplet()
			: base()
		{
		}

		#endregion

		#region Methods

		#region Protected

		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
		}

		protected override Result SetDefaultValues()
		{
			IFixedChargesSetupCollection objFixedChargesSetupCollection = null;
			Result eResult = Result.Success;
			eResult += base.SetDefaultValues();
			if (eResult.IsSuccess)
			{
				// The collection is only created here, not loaded. If the created component is not
				// an IFixedChargesSetupCollection, nothing is registered and the Result stays a
				// success, so later lookups by key return null.
				objFixedChargesSetupCollection = base.NewComponent(m_FIXEDCHARGESETUPSMoniker, CurrentUser) as IFixedChargesSetupCollection;
				if (objFixedChargesSetupCollection != null)
				{
					CompList.Add(objFixedChargesSetupCollection, m_FIXEDCHARGESETUPS);
				}
			}

			return eResult;
		}

		public override Result InitView()
		{
			Result eResult = Result.Success;
			eResult += base.SetViewPage(PageUrl);
			return eResult;
		}

		#endregion

		#region AppletMethods

		protected override Result InitialLoad()
		{
			Result eResult = Result.Success;
			eResult += base.InitialLoad();
			if (eResult.IsSuccess)
			{						
				eResult += RenderFixedChargesSetupPage();
			}
			return eResult;
		}

		public Result onClickAddFixedChargeSetup()
		{
			Result eResult = Result.Success;
			IFixedChargesSetupCollection objFixedChargesSetupCollection = CompList.GetByID(m_FIXEDCHARGESETUPS) as IFixedChargesSetupCollection;
			if (objFixedChargesSetupCollection != null)
			{
				// The count comes from the last load and is compared with the number of declared
				// FixedChargesFrequency values. For example, with four values and four loaded
				// setups, the message is shown instead of the child applet.
				if (objFixedChargesSetupCollection.Count < typeof(FixedChargesFrequency).GetEnumValues().Length)
				{
					// Passes NullDefault.IntDefault where the update handler passes the selected
					// record's key.
					eResult = CallChildApplet(m_FIXEDCHARGESSETUPMODIFYMoniker, new EventDelegate(OnCloseFixedChargeSetup), NullDefault.IntDefault, true);
				}
				else
				{
					// This message box is shown only when the collection exists. A missing
					// collection returns a success without any action.
					eResult += DisplayMessage(m_INVALIDNEWFREQUENCY);
				}
			}

			return eResult;
		}

		public Result onClickDeleteFixedChargeSetup()
		{
			Result eResult = Result.Success;

			GridState objGrdFixedChargeSetUpState = GetControlValueContaining(m_FIXEDCHARGESETUPGrid) as GridState;
			if (objGrdFixedChargeSetUpState != null)
			{
				IFixedChargesSetup objFixedChargesSetup = NewComponent(m_FIXEDCHARGESETUPMoniker, CurrentUser) as IFixedChargesSetup;
				if (objFixedChargesSetup != null)
				{
					// Only the first deleted key is read, so the grid state is expected to carry
					// at least one entry.
					objFixedChargesSetup.FixChgSuKey = Converter.CastToInt(objGrdFixedChargeSetUpState.DeletedKeys[0]);
					eResult += objFixedChargesSetup.LoadByKey();
					if (eResult.IsSuccess)
					{
						// LoadByKey can succeed without finding a row. That case is reported as a
						// fatal NODATAFOUND result instead of a delete.
						if (!eResult.IsNoDataFound)
						{
							bool bDeleteFixedChargeSetup = NullDefault.BoolDefault;

							// Validation reads the Frequency of the record just loaded, so it
							// depends on the load above.
							eResult += ValidateFixedChargeSetupforDelete(objFixedChargesSetup.Frequency, out bDeleteFixedChargeSetup);

							if (eResult.IsSuccess)
							{
								if (bDeleteFixedChargeSetup)
								{
									eResult += objFixedChargesSetup.Delete();
								}
								else
								{
									// A refused delete only shows a message and leaves the Result
									// a success, so the grid is still reloaded below.
									eResult += DisplayMessage(m_INVALIDDELETE);
								}
							}
						}
						else
						{
							eResult += new Result(this, ManageFixedChargesSetupApplet.ResultCodesApplet.NODATAFOUND, ResultSeverity.Fatal, ServerApplication.Strings.LoadLocalString("ManageFixedChargesSetupApplet_onClickDeleteFixedChargeSetupNODaaFound"));
						}
					}
					else
					{
						eResult += new Result(this, ManageFixedChargesSetupApplet.ResultCodesApplet.FAILEDLoad, ResultSeverity.Fatal, ServerApplication.Strings.LoadLocalString("ManageFixedChargesSetupApplet_onClickDeleteFixedChargeSetupFailtoLoadObj"));
					}
				}
				else
				{
					eResult += new Result(this, ManageFixedChargesSetupApplet.ResultCodesApplet.NULLComponent, ResultSeverity.Fatal, ServerApplication.Strings.LoadLocalString("ManageFixedChargesSetupApplet_onClickDeleteFixedChargeSetupNullObj"));
				}
			}
			else
			{
				eResult += new Result(this, ManageFixedChargesSetupApplet.ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Fatal, ServerApplication.Strings.LoadLocalString("ManageFixedChargesSetupApplet_onClickDeleteFixedChargeSetupNullGridStateObj"));
			}

			// The reload runs after a completed or a refused delete, and is skipped after any
			// fatal result above.
			if (eResult.IsSuccess)
			{
				eResult += ReloadFixedChargeSetups();
			}
			return eResult;

		}

		/// <summary>
		/// Only the first key is used. A null or empty argument list returns a success and opens
		/// nothing.
		/// </summary>
		public Result onClickUpdateFixedChargeSetup(params object[] p_objUpdatedFixedChargeKeys)
		{
			Result eResult = Result.Success;
			if (p_objUpdatedFixedChargeKeys != null
				&& p_objUpdatedFixedChargeKeys.Length > 0)
			{
				// Saving an edit closes the child with "Save", and OnCloseFixedChargeSetup reloads
				// the list.
				eResult = CallChildApplet(m_FIXEDCHARGESSETUPMODIFYMoniker, new EventDelegate(OnCloseFixedChargeSetup), Converter.CastToInt(p_objUpdatedFixedChargeKeys[0]),true);
			}
			return eResult;
		}

		public Result OnCloseFixedChargeSetup(params object[] p_objParam)
		{
			Result eResult = Result.Success;
			// Only a close whose first parameter is "Save" reloads. Any other close leaves the
			// grid as it was.
			if (p_objParam != null
				&& p_objParam.Length > 0
				&& p_objParam[0].Equals("Save"))
			{

				eResult += ReloadFixedChargeSetups();
			}
			return eResult;
		}

		#endregion

		#region PrivateMethods

		private Result DisplayMessage(string p_sMessageID)
		{

			Result eResult = Result.Success;
			string sMessage = NullDefault.StringDefault;
			// An empty ID skips the lookup, so the box still opens with the default string as its
			// text.
			if (p_sMessageID.Length > NullDefault.IntDefault)
			{
				eResult += Strings.LoadLocalString(ref sMessage, this, p_sMessageID);
			}
			if (eResult.IsSuccess)
			{
				eResult += OpenMessageBox(sMessage, CmdShowMessageBox.MessageBoxType.Information, m_FIXEDCHARGESETUPTitle,NullDefault.StringDefault, null);
			}
			return eResult;
		}

		private Result ReloadFixedChargeSetups()
		{
			Result eResult = Result.Success;

			eResult += LoadFixedChargeSetups();
			if (eResult.IsSuccess)
			{
				GridState objGrdFixedChargeSetUpState = GetControlValueContaining(m_FIXEDCHARGESETUPGrid) as GridState;
				if (objGrdFixedChargeSetUpState != null)
				{

					// The grid is refreshed only after the collection has been reloaded, so the
					// grid shows the new data.
					objGrdFixedChargeSetUpState.Refresh(true);

				}
				else
				{
					eResult += new Result(this, ManageFixedChargesSetupApplet.ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Fatal, ServerApplication.Strings.LoadLocalString("ManageFixedChargesSetupApplet_ReloadFixedChargeSetupsNullGridStateObj"));
				}
			}
			return eResult;
		}

		/// <summary>
		/// Loads the collection without touching the grid. The initial render uses it directly, and
		/// reloads wrap it with a grid refresh.
		/// </summary>
		private Result LoadFixedChargeSetups()
		{
			Result eResult = Result.Success;

			IFixedChargesSetupCollection objFixedChargesSetupCollection = CompList.GetByID(m_FIXEDCHARGESETUPS) as IFixedChargesSetupCollection;
			if (objFixedChargesSetupCollection != null)
			{
				eResult += objFixedChargesSetupCollection.Load();
			}
			else
			{
				eResult += new Result(this, ManageFixedChargesSetupApplet.ResultCodesApplet.NULLComponent, ResultSeverity.Fatal, ServerApplication.Strings.LoadLocalString("ManageFixedChargesSetupApplet_LoadFixedChargeSetupsNullObj"));
			}
			return eResult;
		}

		private Result RenderFixedChargesSetupPage()
		{
			Result eResult = Result.Success;
			eResult += SetViewTabTitle(m_FIXEDCHARGESETUPTitle);
			if (eResult.IsSuccess)
			{
				eResult += LoadFixedChargeSetups();
			}
			return eResult;
		}

		private Result ValidateFixedChargeSetupforDelete(FixedChargesFrequency p_eFixedChargeFrequency, out bool p_bDelete)
		{
			Result eResult = Result.Success;
			// The flag is cleared first, so every failing or blocked path returns false.
			p_bDelete = NullDefault.BoolDefault;
			IAccount objAccount = NewComponent(m_ACCOUNTMoniker, CurrentUser) as IAccount;
			if (objAccount != null)
			{
				int iAccountCount = NullDefault.IntDefault;
				// Accounts are checked first, and service options are queried only when no account
				// uses the frequency. For example, 0 accounts and 2 service options give false,
				// and 0 and 0 give true.
				eResult += objAccount.GetAccountsCount(p_eFixedChargeFrequency, ref iAccountCount);
				if (eResult.IsSuccess)
				{
					// When one or more accounts use the frequency, the method returns a success
					// with the flag false and never queries service options.
					if (iAccountCount < 1)
					{
						IServiceOptions objServiceOption = NewComponent(m_SERVICEOPTIONMoniker, CurrentUser) as IServiceOptions;
						if (objServiceOption != null)
						{
							int iServiceOptionCount = NullDefault.IntDefault;
							eResult += objServiceOption.GetServiceOptionsCount(p_eFixedChargeFrequency, ref iServiceOptionCount);
							if (eResult.IsSuccess)
							{
								if (iServiceOptionCount < 1)
								{
									p_bDelete = true;
								}
							}
						}
						else
						{
							eResult += new Result(this, ManageFixedChargesSetupApplet.ResultCodesApplet.NULLComponent, ResultSeverity.Fatal, ServerApplication.Strings.LoadLocalString("ManageFixedChargesSetupApplet_ValidateFixedChargeSetupforDeleteNullObj"));
						}
					}
				}

			}
			else
			{
				eResult += new Result(this, ManageFixedChargesSetupApplet.ResultCodesApplet.NULLComponent, ResultSeverity.Fatal, ServerApplication.Strings.LoadLocalString("ManageFixedChargesSetupApplet_ValidateFixedChargeSetupforDeleteNulllObj"));
			}

			return eResult;
		}
		#endregion

		#endregion

		#region Enumerations and Structures

		/// <summary>
		/// Codes attached to the fatal Results this applet builds, paired with localized message
		/// strings.
		/// </summary>
		public struct ResultCodesApplet
		{
			public const long NULLComponent = 0L;
			public const long NOTFOUNDControl = 1L;
			public const long FAILEDOperation = 2L;
			public const long NODATAFOUND = 3L;
			public const long FAILEDLoad = 3L;
		};
		#endregion

	}
}
