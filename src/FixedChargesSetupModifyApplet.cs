/*
 * Drives a page that creates or edits one fixed-charge setup: a component kept in CompList under
 * m_FIXEDCHARGESETUP, whose frequency sets how many of twelve "ebBillingThroughDate" boxes are
 * shown and required. InitView stores the key and opens the page in a plain or modal window,
 * saving a state flag only for the modal case. First load fills the frequency list and sets the
 * box masks. For a key of 1 or more it also loads the record and writes its dates into the boxes.
 * Saving parses the visible boxes as month-day dates in the current year, checks their order, then
 * adds or updates the component.
 */
using System;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.ILib.Billing;

namespace Welririx.Billing
{
    /// <summary>
    /// This Applet provides functionality of Create,Save and Modify "Fixed Charges Setup".
    /// </summary>
    public class FixedChargesSetupModifyApplet : InfoViewerApplet
    {

        #region "ControlIDs"
        /// <summary>
        /// ID under which the single setup component is stored in and fetched from CompList.
        /// OpenFixedChargeInfoViewer also passes it to InitInfoViewer. Methods that need the
        /// component return a severe NULLComponent result when the lookup by this ID fails.
        /// </summary>
        private const string m_FIXEDCHARGESETUP = "FixedChargeSetup";
        /// <summary>
        /// Moniker handed to NewComponent in SetDefaultValues to create the one setup component
        /// this page edits.
        /// </summary>
        private const string m_FIXEDCHARGESETUPMoniker = "Welririx.Billing.FixedChargesSetup";
        /// <summary>
        /// Moniker for the collection of all stored setups, which ValidateFrequency creates and
        /// loads to find a frequency already in use.
        /// </summary>
        private const string m_FIXEDCHARGESETUPSMoniker = "Welririx.Billing.FixedChargesSetupCollection";
        /// <summary>
        /// State key for the modal flag. It is saved only by InitView(key, true) and removed by
        /// CleanUpStateSettings. RenderFixedChargesSetupPage and OnSaveFixedChargeSetUp read it,
        /// and treat any non-null value as modal.
        /// </summary>
        private const string m_SVMODALWINDOW = "ModalWindow";
        /// <summary>
        /// Navigation bar that SetupNavigationBar extends with Update and Close buttons, only for a
        /// non-modal view of a stored record.
        /// </summary>
        private const string m_FIXEDCHARGESNavigationbar = "NvFixedCharges";
        /// <summary>
        /// Frequency drop-down, filled by PopulateFrequencyDropDown. The one-argument
        /// BindBillThroughDates disables it once a stored record is shown, so a stored setup's
        /// frequency cannot be changed on screen.
        /// </summary>
        private const string m_FREQUENCYDropDown = "ddbFrequency";
        #endregion

        #region "MessageIDs"
        /// <summary>
        /// Message IDs that DisplayMessage loads as local strings. The two date messages are placed
        /// beside a date box; the frequency and success messages appear in a message box, because
        /// their callers pass NullDefault.IntDefault as the box number.
        /// </summary>
        private const string m_INVALIDSELECTEDFREQUENCY = "InValidSELECTEDFREQUENCY";
        private const string m_INVALIDBILLEDTHROUGHDATE = "InValidBILLEDTHROUGHDATE";
        private const string m_INVALIDBILLEDTHROUGHDATEFORMAT = "InValidBILLEDTHROUGHDATEFORMAT";
        private const string m_SUCCESSMESSAGE = "Success";
        #endregion

        #region "LocalStrings"
        /// <summary>
        /// Page file name. PageUrl joins it to PagePath, and both the plain and the modal window
        /// open that URL.
        /// </summary>
        private const string m_MODIFYFIXEDCHARGESSETUPPage = @"FixedChargesSetupModify.aspx";
        /// <summary>
        /// Title of the modal window and of the message boxes opened by DisplayMessage.
        /// </summary>
        private const string m_FIXEDCHARGESETUPTitle = "Fixed Charges Setup";
        #endregion

        #region "Variables"
        /// <summary>
        /// Number of bill-through date boxes each frequency uses: annual 1, semi-annual 2,
        /// trimester 3, quarterly 4, monthly 12. The monthly value is also the total number of
        /// boxes, so loops over every box run from 1 to m_MONTHLYFREQUENCY, matching the 12 cases
        /// in AssignDateToObject.
        /// </summary>
        private const int m_ANNUALFREQUENCY = 1;
        private const int m_MONTHLYFREQUENCY = 12;
        private const int m_QUARTERLYFREQUENCY = 4;
        private const int m_SEMIANNUALLYFREQUENCY = 2;
        private const int m_TRIMESTERFREQUENCY = 3;
        /// <summary>
        /// Window size in pixels for the plain window; the UPDATEMODE pair sizes the modal window.
        /// </summary>
        private const int m_WIDTH = 475;
        private const int m_HEIGHT = 500;
        private const int m_WIDTHUPDATEMODE = 475;
        private const int m_HEIGHTUPDATEMODE = 500;
        #endregion

        #region "Overridden Methods"

        /// <summary>
        /// Returns current page URL
        /// </summary>
        protected override string PageUrl
        {
            get
            {
                return PagePath + @"/" + m_MODIFYFIXEDCHARGESSETUPPage;
            }
        }

        public FixedChargesSetupModifyApplet()
        {
        }

        /// <summary>
        /// Clean business state settings
        /// </summary>
        protected override void CleanUpStateSettings()
        {
            // The base state is cleared first, then the modal flag. InitView(key, false) never
            // saves the flag, so this is the only place that removes a flag left by an earlier
            // modal opening.
            base.CleanUpStateSettings();
            ClearStateValue(m_SVMODALWINDOW);
        }

        /// <summary>
        /// Initialize the business objects and state values in business
        /// </summary>
        /// <returns>Returns result of operation in an object</returns>
        protected override Result SetDefaultValues()
        {
            Result l_enmResult = Result.Success;

            PageValidationMode = Welririx.UI.Web.PageValidationMode.AlwaysValidate;

            // The setup component is created only when the base defaults succeed.
            l_enmResult += base.SetDefaultValues();
            if (l_enmResult.IsSuccess)
            {
                IFixedChargesSetup l_objFixedChargeSetup = NewComponent(m_FIXEDCHARGESETUPMoniker, CurrentUser) as IFixedChargesSetup;
                // When NewComponent gives nothing of type IFixedChargesSetup, no component is
                // added and no error is returned here. Later methods that look it up by
                // m_FIXEDCHARGESETUP then return the NULLComponent result instead.
                if (l_objFixedChargeSetup != null)
                {
                    CompList.Add(l_objFixedChargeSetup, m_FIXEDCHARGESETUP);
                }
            }
            return l_enmResult;
        }

        /// <summary>
        /// Load FixedCharge Setup details and open the page with details
        /// </summary>
        /// <param name="p_iFixedChargeSetupkey"></param>
        /// <returns>Returns result of operation in an object</returns>
        public Result InitView(int p_iFixedChargeSetupkey)
        {
            Result l_enmResult = Result.Success;
            // Non-modal entry. The key is written onto the component before the window opens, so
            // the page's first load sees it: a key of 1 or more runs in modify mode, a key below 1
            // in add mode.
            IFixedChargesSetup l_objFixedChargesSetup = CompList.GetByID(m_FIXEDCHARGESETUP) as IFixedChargesSetup;
            if (l_objFixedChargesSetup != null)
            {
                l_objFixedChargesSetup.FixChgSuKey = p_iFixedChargeSetupkey;
            }
            else
            {
                //Pass a null component error for BOM
                l_enmResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Severe,
                    ServerApplication.Strings.LoadLocalString("FixedChargesSetupModifyApplet_InitViewNullObj"));
            }
            if (l_enmResult.IsSuccess)
            {
                // Always opened as a plain window; the modal flag is neither saved nor read on
                // this path.
                l_enmResult += OpenFixedChargeInfoViewer(p_iFixedChargeSetupkey, false);
            }
            return l_enmResult;
        }

        /// <summary>
        /// Load FixedCharge Setup details and open the page with details
        /// </summary>
        /// <param name="p_iFixedChargeSetupkey"></param>
        /// <param name="p_bIsModalWindow"></param>
        /// <returns>Returns result of operation in an object</returns>
        public Result InitView(int p_iFixedChargeSetupkey, bool p_bIsModalWindow)
        {
            Result l_enmResult = Result.Success;
            // Same steps as the one-argument InitView. A modal opening also records the state
            // flag, which later decides how the page closes after an update and whether the
            // navigation bar is built.
            IFixedChargesSetup l_objFixedChargesSetup = CompList.GetByID(m_FIXEDCHARGESETUP) as IFixedChargesSetup;
            if (l_objFixedChargesSetup != null)
            {
                l_objFixedChargesSetup.FixChgSuKey = p_iFixedChargeSetupkey;
            }
            else
            {
                //Pass a null component error for BOM
                l_enmResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Severe,
                    ServerApplication.Strings.LoadLocalString("FixedChargesSetupModifyApplet_InitViewNullObj"));
            }
            if (l_enmResult.IsSuccess)
            {
                // Populate the global state values of applet. The flag is read as set or not, so
                // it is saved only for a modal opening.
                if (p_bIsModalWindow)
                {
                    SaveStateValue(m_SVMODALWINDOW, p_bIsModalWindow);
                }

                // A modal opening skips InitInfoViewer and goes straight to OpenModalWindow.
                l_enmResult += OpenFixedChargeInfoViewer(p_iFixedChargeSetupkey, p_bIsModalWindow);
            }
            return l_enmResult;
        }

        /// <summary>
        /// Performs first time loading of applet
        /// </summary>
        /// <returns>Returns result of operation in an object</returns>
        protected override Result InitialLoad()
        {
            Result l_enmResult = Result.Success;
            // Base loading runs first, and the page is filled only if it succeeds.
            l_enmResult += base.InitialLoad();
            if (l_enmResult.IsSuccess)
            {
                l_enmResult += RenderFixedChargesSetupPage();
            }
            return l_enmResult;
        }

        /// <summary>
        /// Take the action to do when the next button is clicked
        /// </summary>
        /// <param name="p_objFixedChargeSetupKey"></param>
        /// <param name="p_bIswinClosed"></param>
        /// <returns>Returns result of operation in an object</returns>
        public override Result InfoNextButtonClicked(object p_objFixedChargeSetupKey, bool p_bIswinClosed)
        {
            Result l_enmResult = Result.Success;
            // The base navigation runs first, and the dates are rebound only when it succeeds.
            l_enmResult += base.InfoNextButtonClicked(p_objFixedChargeSetupKey, p_bIswinClosed);
            // Only stored keys, 1 or more, are re-bound when moving to another record. Lower keys
            // keep the screen as it is.
            if (l_enmResult.IsSuccess && p_objFixedChargeSetupKey != null
                 && (Converter.CastToInt(p_objFixedChargeSetupKey) >= 1))
            {
                IFixedChargesSetup l_objFixedChargeSetUp = CompList.GetByID(m_FIXEDCHARGESETUP) as IFixedChargesSetup;
                if (l_objFixedChargeSetUp != null)
                {
                    // Reapplies the box layout for the component's frequency, locks the frequency
                    // list, and writes the component's dates into the boxes.
                    l_enmResult += BindBillThroughDates(l_objFixedChargeSetUp);
                }
                else
                {
                    //Pass a null component error for BOM
                    l_enmResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Severe,
                        ServerApplication.Strings.LoadLocalString("FixedChargesSetupModifyApplet_InfoNextButtonClickedNullObj"));
                }
            }
            return l_enmResult;
        }

        /// <summary>
        /// Take the action to do when the Prev button is clicked
        /// </summary>
        /// <param name="p_objFixedChargeSetupKey"></param>
        /// <param name="p_bIswinClosed"></param>
        /// <returns>Returns result of operation in an object</returns>
        public override Result InfoPreviousButtonClicked(object p_objFixedChargeSetupKey, bool p_bIswinClosed)
        {
            Result l_enmResult = Result.Success;
            l_enmResult += base.InfoPreviousButtonClicked(p_objFixedChargeSetupKey, p_bIswinClosed);
            // Same rule as InfoNextButtonClicked: only a key of 1 or more leads to a rebind, and a
            // missing component gives a severe NULLComponent result.
            if (l_enmResult.IsSuccess && p_objFixedChargeSetupKey != null
                    && (Converter.CastToInt(p_objFixedChargeSetupKey) >= 1))
            {
                IFixedChargesSetup l_objFixedChargeSetUp = CompList.GetByID(m_FIXEDCHARGESETUP) as IFixedChargesSetup;
                if (l_objFixedChargeSetUp != null)
                {
                    l_enmResult += BindBillThroughDates(l_objFixedChargeSetUp);
                }
                else
                {
                    //Pass a null component error for BOM
                    l_enmResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Severe,
                    ServerApplication.Strings.LoadLocalString("FixedChargesSetupModifyApplet_InfoPreviousButtonClickedNullObj"));
                }
            }
            return l_enmResult;
        }
        #endregion

        #region "Event Methods"

        /// <summary>
        /// Method to change the frequency type
        /// </summary>
        /// <returns>Returns result of operation in an object</returns>
        public Result OnChangeFrequencyType()
        {
            Result l_enmResult = Result.Success;
            // Works from the Frequency already set on the component, not from the drop-down
            // control itself.
            IFixedChargesSetup l_objFixedChargeSetUp = CompList.GetByID(m_FIXEDCHARGESETUP) as IFixedChargesSetup;
            if (l_objFixedChargeSetUp != null)
            {
                // All twelve boxes are emptied first, so dates typed for the old frequency do not
                // stay in boxes that remain visible. The boxes for the new frequency are shown and
                // required afterwards. For example, a switch from monthly to quarterly empties all
                // twelve and leaves boxes 1 to 4 shown and empty.
                l_enmResult += ClearBillThroughDate();
                if (l_enmResult.IsSuccess)
                {
                    l_enmResult += SetBillThroughDates(l_objFixedChargeSetUp);
                }
            }
            else
            {
                //Pass a null component error for BOM
                l_enmResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Severe,
                ServerApplication.Strings.LoadLocalString("FixedChargesSetupModifyApplet_OnChangeFrequencyTypeNullObj"));
            }
            return l_enmResult;
        }

        /// <summary>
        /// Save the Fixed Charge Setup
        /// </summary>
        /// <returns>Returns result of operation in an object</returns>
        public Result OnSaveFixedChargeSetUp()
        {
            Result l_enmResult = Result.Success;
            // When the page controls do not validate, nothing is read or saved, and Success is
            // returned.
            if (ValidatePageControls())
            {
                IFixedChargesSetup l_objFixedChargeSetUp = CompList.GetByID(m_FIXEDCHARGESETUP) as IFixedChargesSetup;
                if (l_objFixedChargeSetUp != null)
                {
                    // Starts true so that modify mode, which skips the frequency check, goes
                    // straight on to read the dates.
                    bool l_bValidSetup = true;

                    // Perform the following operations only in add mode
                    if (l_objFixedChargeSetUp.FixChgSuKey < 1)
                    {
                        // In add mode a new setup may not reuse a frequency that any stored setup
                        // already has.
                        l_enmResult += ValidateFrequency(l_objFixedChargeSetUp, out l_bValidSetup);
                    }

                    // The else branch below shows the duplicate-frequency message whenever this
                    // test fails. That happens both for a duplicate and for a failed frequency
                    // check result.
                    if (l_enmResult.IsSuccess && l_bValidSetup != false)
                    {
                        // Reads and checks the boxes the frequency needs and writes each accepted
                        // date onto the component. An unreadable or out-of-order date sets the
                        // flag false, so neither Add nor Update runs.
                        l_enmResult += GetBillThroughDates(l_objFixedChargeSetUp, out l_bValidSetup);
                        if (l_enmResult.IsSuccess)
                        {
                            if (l_bValidSetup == true)
                            {
                                object l_objModalView;
                                // Update in add mode
                                if (l_objFixedChargeSetUp.FixChgSuKey < 1)
                                {
                                    // Add mode. The new record is inserted, the page is marked
                                    // clean, and the modal view is closed with "Save" whether or
                                    // not the page was opened modally.
                                    l_enmResult += l_objFixedChargeSetUp.Add();
                                    if (l_enmResult.IsSuccess)
                                    {
                                        IsClean = true;
                                        l_enmResult += CloseModalView(false,"Save");
                                    }
                                }
                                else // Update in Modify mode
                                {
                                    // Modify mode, reached for a key of 1 or more: the loaded
                                    // record is updated, and the page is marked clean on success.
                                    l_enmResult += l_objFixedChargeSetUp.Update();
                                    if (l_enmResult.IsSuccess)
                                    {
                                        IsClean = true;
                                        // The modal flag comes from InitView(key, true); the modal
                                        // child closes with "Save" so the list reloads. Without
                                        // it the page stays open and shows a success message.
                                        l_objModalView = GetStateValue(m_SVMODALWINDOW);
                                        if (l_objModalView != null)
                                        {
                                            l_enmResult += CloseModalView(false, "Save");
                                        }
                                        else
                                        {
                                            l_enmResult += DisplayMessage(m_SUCCESSMESSAGE, NullDefault.IntDefault, NullDefault.StringDefault);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {

                        //Display error message to inform that user tried to create already existed frequency fixed charge setup
                        l_enmResult += DisplayMessage(m_INVALIDSELECTEDFREQUENCY, NullDefault.IntDefault, NullDefault.StringDefault);
                    }
                }
                else
                {
                    //Pass a null component error for BOM
                    l_enmResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Severe,
                        ServerApplication.Strings.LoadLocalString("FixedChargesSetupModifyApplet_OnSaveFixedChargeSetUpNullObj"));
                }
            }
            return l_enmResult;
        }

        #endregion

        #region "Private Methods"

        /// <summary>
        /// Method to bind the Billed Through Dates to component
        /// </summary>
        /// <param name="p_objFixedChargeSetUp"></param>
        /// <param name="p_iDates"></param>
        /// <returns>Returns result of operation in an object</returns>
        private Result BindBillThroughDates(IFixedChargesSetup p_objFixedChargeSetUp, int p_iDates, out bool p_bValidSetup)
        {
            // Reads boxes 1 to p_iDates, parses each as a month-day date, and checks the order.
            // Each accepted date is written onto the component at once, so boxes before a failure
            // are already assigned when the loop breaks. With 1 or 2 boxes any readable date is
            // accepted. With more, each box before the last must be later than the one before it,
            // and the last box may wrap past the year end.
            Result l_enmResult = Result.Success;
            p_bValidSetup = true;
            // Holds the last accepted date. Box 1 is compared with NullDefault.DateTimeDefault.
            DateTime l_datPreDate = NullDefault.DateTimeDefault;
            for (int l_iDate = 1; l_iDate <= p_iDates; l_iDate++)
            {
                // A missing box adds a severe NOTFOUNDControl result at the end of the loop body,
                // and the loop moves on to the next box.
                object l_objBilledThroughDate = GetControlValueContaining("ebBillingThroughDate" + l_iDate);
                if (l_objBilledThroughDate != null)
                {
                    DateTime l_dBillThroughDate = NullDefault.DateTimeDefault;
                    // Parse the month day
                    l_enmResult += ParseBillThroughDate(l_iDate, Converter.CastToString(l_objBilledThroughDate), out l_dBillThroughDate);
                    DateTime l_datNextDate = NullDefault.DateTimeDefault;
                    // The next box is parsed as well; for the last box the next one is box 1, so
                    // with quarterly dates box 4 is compared with box 1. A malformed next box also
                    // gets its format message at this step.
                    if (l_iDate < p_iDates)
                    {
                        object l_objNextBilledThroughDate = GetControlValueContaining("ebBillingThroughDate" + (l_iDate + 1));
                        l_enmResult += ParseBillThroughDate(l_iDate + 1, Converter.CastToString(l_objNextBilledThroughDate), out l_datNextDate);
                    }
                    else
                    {
                        object l_objNextBilledThroughDate = GetControlValueContaining("ebBillingThroughDate" + 1);
                        l_enmResult += ParseBillThroughDate(1, Converter.CastToString(l_objNextBilledThroughDate), out l_datNextDate);
                    }
                    if (l_enmResult.IsSuccess)
                    {
                        // Validate bill through date
                        if (l_dBillThroughDate != NullDefault.DateTimeDefault)
                        {
                            // Order is checked only for 3, 4 or 12 boxes. Annual and semi-annual
                            // dates are taken as entered.
                            if (p_iDates > 2)
                            {
                                // A box before the last that is later than the previous accepted
                                // date is taken at once. For example, March 31 in box 1 followed
                                // by June 30 in box 2 both pass here.
                                if (l_dBillThroughDate > l_datPreDate && l_iDate < p_iDates)
                                {
                                    l_datPreDate = l_dBillThroughDate;
                                    l_enmResult += AssignDateToObject(p_objFixedChargeSetUp, l_dBillThroughDate, l_iDate);
                                    continue;

                                }
                                else
                                {
                                    // A box before the last that gets here is not later than the
                                    // previous date, so this test does not pass it and it fails
                                    // below: each box must come after the one before it.
                                    if (l_dBillThroughDate > l_datPreDate && l_dBillThroughDate < l_datNextDate)
                                    {
                                        if (l_iDate < p_iDates)
                                        {
                                            l_datPreDate = l_dBillThroughDate;
                                            l_enmResult += AssignDateToObject(p_objFixedChargeSetUp, l_dBillThroughDate, l_iDate);
                                            continue;
                                        }
                                    }
                                    // The last box passes if it is later than the previous box or
                                    // earlier than box 1, which lets it cross the year end. For
                                    // quarterly boxes of April 30, July 31 and October 31, a
                                    // fourth date of January 31 passes because it is before box 1.
                                    // May 31 fails with the next-date message, because it is
                                    // neither after October 31 nor before April 30.
                                    if (l_iDate == p_iDates)
                                    {
                                        if (l_dBillThroughDate < l_datNextDate || l_dBillThroughDate > l_datPreDate)
                                        {
                                            l_enmResult += AssignDateToObject(p_objFixedChargeSetUp, l_dBillThroughDate, l_iDate);
                                            continue;
                                        }
                                        else
                                        {
                                            p_bValidSetup = false;
                                            l_enmResult += DisplayMessage("InValidNEXTBILLEDTHROUGHDATE", l_iDate, NullDefault.StringDefault);
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        // A box before the last that is not later than the
                                        // previous date fails here.
                                        p_bValidSetup = false;
                                        l_enmResult += DisplayMessage(m_INVALIDBILLEDTHROUGHDATE, l_iDate, NullDefault.StringDefault);
                                        break;
                                    }

                                }
                            }
                            else
                            {
                                // One or two boxes: each readable date is assigned with no order
                                // check.
                                l_datPreDate = l_dBillThroughDate;
                                l_enmResult += AssignDateToObject(p_objFixedChargeSetUp, l_dBillThroughDate, l_iDate);
                                continue;
                            }
                        }
                        else
                        {
                            p_bValidSetup = false;
                            break;
                        }
                    }
                }
                else
                {
                    //Pass a control not found error
                    l_enmResult += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Severe,
                                    ServerApplication.Strings.LoadLocalString("FixedChargesSetupModifyApplet_BindBillThroughDatesNullObj"));
                }
            }
            return l_enmResult;
        }

        /// <summary>
        /// Method to assign date to billed through date
        /// </summary>
        /// <param name="p_objFixedChargeSetUp"></param>
        /// <param name="p_dBillThroughDate"></param>
        /// <param name="p_iDate"></param>
        /// <returns>Returns result of operation in an object</returns>
        private Result AssignDateToObject(IFixedChargesSetup p_objFixedChargeSetUp, DateTime p_dBillThroughDate, int p_iDate)
        {
            // Writes the date onto the component property numbered like the box, for example box 3
            // to BilledThroughDate3. The result is always Success.
            Result l_enmResult = Result.Success;

            // Box numbers outside 1 to 12 are ignored without a result.
            switch (p_iDate)
            {
                case 1:
                    p_objFixedChargeSetUp.BilledThroughDate1 = p_dBillThroughDate;
                    break;
                case 2:
                    p_objFixedChargeSetUp.BilledThroughDate2 = p_dBillThroughDate;
                    break;
                case 3:
                    p_objFixedChargeSetUp.BilledThroughDate3 = p_dBillThroughDate;
                    break;
                case 4:
                    p_objFixedChargeSetUp.BilledThroughDate4 = p_dBillThroughDate;
                    break;
                case 5:
                    p_objFixedChargeSetUp.BilledThroughDate5 = p_dBillThroughDate;
                    break;
                case 6:
                    p_objFixedChargeSetUp.BilledThroughDate6 = p_dBillThroughDate;
                    break;
                case 7:
                    p_objFixedChargeSetUp.BilledThroughDate7 = p_dBillThroughDate;
                    break;
                case 8:
                    p_objFixedChargeSetUp.BilledThroughDate8 = p_dBillThroughDate;
                    break;
                case 9:
                    p_objFixedChargeSetUp.BilledThroughDate9 = p_dBillThroughDate;
                    break;
                case 10:
                    p_objFixedChargeSetUp.BilledThroughDate10 = p_dBillThroughDate;
                    break;
                case 11:
                    p_objFixedChargeSetUp.BilledThroughDate11 = p_dBillThroughDate;
                    break;
                case 12:
                    p_objFixedChargeSetUp.BilledThroughDate12 = p_dBillThroughDate;
                    break;
            }
            return l_enmResult;
        }

        /// <summary>
        /// Bind biiled through dates to component
        /// </summary>
        /// <param name="p_objFixedChargeSetup"></param>
        /// <returns>Returns result of operation in an object</returns>
        private Result BindBillThroughDates(IFixedChargesSetup p_objFixedChargeSetup)
        {
            Result l_enmResult = Result.Success;
            // Box visibility and required state follow the component's Frequency first. The
            // frequency list is then disabled, so a stored record's frequency is not edited here.
            l_enmResult += SetBillThroughDates(p_objFixedChargeSetup);
            if (l_enmResult.IsSuccess)
            {
                l_enmResult += SetControlAttribute(GetDecoratedName(m_FREQUENCYDropDown), "Enabled", false);
            }
            if (l_enmResult.IsSuccess)
            {
                AppletUtilities l_objAppletUtil = new AppletUtilities();
                // Box 1 is always written. Boxes 2 to 12 are written only when their date differs
                // from NullDefault.DateTimeDefault, so unused dates leave their boxes untouched.
                // Each write runs only while the result is still a success, and one
                // AppletUtilities instance serves every box.
                l_enmResult += SetBillThroughDate(ref l_objAppletUtil, p_objFixedChargeSetup.BilledThroughDate1, "ebBillingThroughDate1");
                if (l_enmResult.IsSuccess && p_objFixedChargeSetup.BilledThroughDate2 != NullDefault.DateTimeDefault)
                {
                    l_enmResult += SetBillThroughDate(ref l_objAppletUtil, p_objFixedChargeSetup.BilledThroughDate2, "ebBillingThroughDate2");
                }
                if (l_enmResult.IsSuccess && p_objFixedChargeSetup.BilledThroughDate3 != NullDefault.DateTimeDefault)
                {
                    l_enmResult += SetBillThroughDate(ref l_objAppletUtil, p_objFixedChargeSetup.BilledThroughDate3, "ebBillingThroughDate3");
                }
                if (l_enmResult.IsSuccess && p_objFixedChargeSetup.BilledThroughDate4 != NullDefault.DateTimeDefault)
                {
                    l_enmResult += SetBillThroughDate(ref l_objAppletUtil, p_objFixedChargeSetup.BilledThroughDate4, "ebBillingThroughDate4");
                }
                if (l_enmResult.IsSuccess && p_objFixedChargeSetup.BilledThroughDate5 != NullDefault.DateTimeDefault)
                {
                    l_enmResult += SetBillThroughDate(ref l_objAppletUtil, p_objFixedChargeSetup.BilledThroughDate5, "ebBillingThroughDate5");
                }

                if (l_enmResult.IsSuccess && p_objFixedChargeSetup.BilledThroughDate6 != NullDefault.DateTimeDefault)
                {
                    l_enmResult += SetBillThroughDate(ref l_objAppletUtil, p_objFixedChargeSetup.BilledThroughDate6, "ebBillingThroughDate6");
                }

                if (l_enmResult.IsSuccess && p_objFixedChargeSetup.BilledThroughDate7 != NullDefault.DateTimeDefault)
                {
                    l_enmResult += SetBillThroughDate(ref l_objAppletUtil, p_objFixedChargeSetup.BilledThroughDate7, "ebBillingThroughDate7");
                }
                if (l_enmResult.IsSuccess && p_objFixedChargeSetup.BilledThroughDate8 != NullDefault.DateTimeDefault)
                {
                    l_enmResult += SetBillThroughDate(ref l_objAppletUtil, p_objFixedChargeSetup.BilledThroughDate8, "ebBillingThroughDate8");
                }

                if (l_enmResult.IsSuccess && p_objFixedChargeSetup.BilledThroughDate9 != NullDefault.DateTimeDefault)
                {
                    l_enmResult += SetBillThroughDate(ref l_objAppletUtil, p_objFixedChargeSetup.BilledThroughDate9, "ebBillingThroughDate9");
                }

                if (l_enmResult.IsSuccess && p_objFixedChargeSetup.BilledThroughDate10 != NullDefault.DateTimeDefault)
                {
                    l_enmResult += SetBillThroughDate(ref l_objAppletUtil, p_objFixedChargeSetup.BilledThroughDate10, "ebBillingThroughDate10");
                }
                if (l_enmResult.IsSuccess && p_objFixedChargeSetup.BilledThroughDate11 != NullDefault.DateTimeDefault)
                {
                    l_enmResult += SetBillThroughDate(ref l_objAppletUtil, p_objFixedChargeSetup.BilledThroughDate11, "ebBillingThroughDate11");
                }
                if (l_enmResult.IsSuccess && p_objFixedChargeSetup.BilledThroughDate12 != NullDefault.DateTimeDefault)
                {
                    l_enmResult += SetBillThroughDate(ref l_objAppletUtil, p_objFixedChargeSetup.BilledThroughDate12, "ebBillingThroughDate12");
                }
            }
            return l_enmResult;
        }

        /// <summary>
        /// Clear the billed through dates in the screen
        /// </summary>
        /// <returns>Returns result of operation in an object</returns>
        private Result ClearBillThroughDate()
        {
            Result l_enmResult = Result.Success;
            // Empties every one of the twelve boxes, whatever the frequency.
            for (int l_iMonth = 1; l_iMonth <= m_MONTHLYFREQUENCY; l_iMonth++)
            {
                l_enmResult += SetControlValueContaining("ebBillingThroughDate" + l_iMonth, NullDefault.StringDefault);
            }
            return l_enmResult;
        }

        /// <summary>
        /// Disable the non required billed through dates
        /// </summary>
        /// <param name="p_iBilledthroughdatesRequired"></param>
        /// <returns>Returns result of operation in an object</returns>
        private Result DisabledBilledThroughDates(int p_iBilledthroughdatesRequired)
        {
            Result l_enmResult = Result.Success;

            for (int l_iMonth = 1; l_iMonth <= m_MONTHLYFREQUENCY; l_iMonth++)
            {
                // Boxes up to the given count are shown and required; the rest are hidden and not
                // required. For a count of 4, boxes 1 to 4 are shown and boxes 5 to 12 are hidden.
                if (l_iMonth > p_iBilledthroughdatesRequired)
                {
                    l_enmResult += SetControlAttribute(this.GetDecoratedName("ebBillingThroughDate" + l_iMonth), "Visible", false);
                    l_enmResult += SetControlAttribute(this.GetDecoratedName("ebBillingThroughDate" + l_iMonth), "Required", false);
                }
                else
                {
                    l_enmResult += SetControlAttribute(this.GetDecoratedName("ebBillingThroughDate" + l_iMonth), "Visible", true);
                    l_enmResult += SetControlAttribute(this.GetDecoratedName("ebBillingThroughDate" + l_iMonth), "Required", true);
                }

            }
            return l_enmResult;
        }

        /// <summary>
        /// To display the message
        /// </summary>
        /// <param name="p_sMessageID"></param>
        /// <param name="p_iDate"></param>
        /// <param name="p_sMessageParam"></param>
        /// <returns>Returns result of operation in an object</returns>
        private Result DisplayMessage(string p_sMessageID, int p_iDate, string p_sMessageParam)
        {
            Result l_enmResult = Result.Success;
            // The message starts as NullDefault.StringDefault and is loaded only when the ID is
            // longer than NullDefault.IntDefault.
            string l_sMessage = NullDefault.StringDefault;
            if (p_sMessageID.Length > NullDefault.IntDefault)
            {
                // LoadLocalString fills the message through ref. A failed lookup skips the
                // formatting and display steps, and its result is returned.
                l_enmResult += Welririx.Core.ServerApplication.Strings.LoadLocalString(ref l_sMessage, this, p_sMessageID);
            }
            // A parameter other than NullDefault.StringDefault is put into the message with
            // String.Format. ParseBillThroughDate passes the DB date pattern this way.
            if (l_enmResult.IsSuccess && (p_sMessageParam != NullDefault.StringDefault))
            {
                l_sMessage = String.Format(l_sMessage, p_sMessageParam);
            }
            if (l_enmResult.IsSuccess)
            {
                // A box number above NullDefault.IntDefault places the message on that box,
                // focusing it first. Callers passing NullDefault.IntDefault get an ERROR message
                // box titled m_FIXEDCHARGESETUPTitle instead.
                if (p_iDate > NullDefault.IntDefault)
                {
                    l_enmResult += Page.AddCommand(new CmdSetFocus("ebBillingThroughDate" + p_iDate));
                    if (l_enmResult.IsSuccess)
                    {
                        l_enmResult += Page.AddCommand(new CmdSetValidationMsg("ebBillingThroughDate" + p_iDate, l_sMessage));
                    }
                }
                else
                {
                    l_enmResult += OpenMessageBox(l_sMessage, CmdShowMessageBox.MessageBoxType.ERROR, m_FIXEDCHARGESETUPTitle,
                                                    NullDefault.StringDefault, null);
                }
            }
            return l_enmResult;
        }

        /// <summary>
        /// Get the billed through dates from screen
        /// </summary>
        /// <param name="objFixedChargeSetup"></param>
        /// <param name="bValidSetup"></param>
        /// <returns>Returns result of operation in an object</returns>
        private Result GetBillThroughDates(IFixedChargesSetup objFixedChargeSetup, out bool bValidSetup)
        {
            Result l_enmResult = Result.Success;
            // The flag starts at NullDefault.BoolDefault and is set only by BindBillThroughDates.
            // For NONE or an unlisted frequency no box is read, and the flag keeps that default.
            bValidSetup = NullDefault.BoolDefault;
            // Maps the frequency to its box count; for example TRIMESTERLY reads boxes 1 to 3 and
            // MONTHLY reads all 12.
            switch (objFixedChargeSetup.Frequency)
            {
                case FixedChargesFrequency.ANNUALLY:
                    l_enmResult += BindBillThroughDates(objFixedChargeSetup, m_ANNUALFREQUENCY, out bValidSetup);
                    break;
                case FixedChargesFrequency.MONTHLY:
                    l_enmResult += BindBillThroughDates(objFixedChargeSetup, m_MONTHLYFREQUENCY, out bValidSetup);
                    break;
                case FixedChargesFrequency.QUARTERLY:
                    l_enmResult += BindBillThroughDates(objFixedChargeSetup, m_QUARTERLYFREQUENCY, out bValidSetup);
                    break;
                case FixedChargesFrequency.SEMI_ANNUALLY:
                    l_enmResult += BindBillThroughDates(objFixedChargeSetup, m_SEMIANNUALLYFREQUENCY, out bValidSetup);
                    break;
                case FixedChargesFrequency.TRIMESTERLY:
                    l_enmResult += BindBillThroughDates(objFixedChargeSetup, m_TRIMESTERFREQUENCY, out bValidSetup);
                    break;
                case FixedChargesFrequency.NONE:
                    break;
                default:
                    break;
            }
            return l_enmResult;
        }

        /// <summary>
        /// Opens info view
        /// </summary>
        /// <param name="p_iFixedChargeSetupkey"></param>
        /// <param name="p_bIsModalWindow"></param>
        /// <returns>Returns result of operation in an object</returns>
        private Result OpenFixedChargeInfoViewer(int p_iFixedChargeSetupkey, bool p_bIsModalWindow)
        {
            Result l_enmResult = Result.Success;
            // Plain window: the info viewer is first set up with the key and the component ID, and
            // the page then opens in a 475 by 500 window only if that succeeds.
            if (!p_bIsModalWindow)
            {
                // Initialize the parent info viewer
                l_enmResult += InitInfoViewer(p_iFixedChargeSetupkey, m_FIXEDCHARGESETUP);
                if (l_enmResult.IsSuccess)
                {
                    l_enmResult += OpenWindow(PageUrl, m_WIDTH, m_HEIGHT);
                }
            }
            else
            {
                // open in a new window
                l_enmResult += OpenModalWindow(PageUrl, m_WIDTHUPDATEMODE, m_HEIGHTUPDATEMODE, m_FIXEDCHARGESETUPTitle);
            }
            return l_enmResult;
        }

        /// <summary>
        /// Populate the drop down controls of the page
        /// </summary>
        /// <returns>Returns result of operation in an object</returns>
        private Result PopulateFrequencyDropDown()
        {
            Result l_enmResult = Result.Success;

            // A missing drop-down gives a severe NOTFOUNDControl result, and no default frequency
            // is set.
            DropDownBox l_ddbFrequency = FindControl(m_FREQUENCYDropDown) as DropDownBox;
            if (l_ddbFrequency != null)
            {
                IFixedChargesSetup l_objFixedChargesSetup = CompList.GetByID(m_FIXEDCHARGESETUP) as IFixedChargesSetup;
                if (l_objFixedChargesSetup != null)
                {
                    try
                    {
                        // Every name of FixedChargesFrequency except NONE, compared in upper case,
                        // becomes an item whose text and value are both the name.
                        foreach (string l_sName in Enum.GetNames(typeof(FixedChargesFrequency)))
                        {
                            if (!l_sName.ToUpper().Equals("NONE"))
                            {
                                l_ddbFrequency.Items.Add(new DropDownItem(l_sName, l_sName, NullDefault.StringDefault));
                            }
                        }
                    }
                    catch
                    {
                        l_enmResult += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Severe,
                                                    ServerApplication.Strings.LoadLocalString("FixedChargesSetupModifyApplet_PopulateFrequencyDropDownFaillOperation"));
                    }
                    if (l_enmResult.IsSuccess)
                    {
                        // New pages default to ANNUALLY. OnChangeFrequencyType then clears every
                        // box and shows only box 1. For a stored record, BindBillThroughDates
                        // later reapplies the layout from the loaded component.
                        l_objFixedChargesSetup.Frequency = FixedChargesFrequency.ANNUALLY;
                        l_enmResult += OnChangeFrequencyType();
                    }
                }
                else
                {
                    //Pass a null component error for BOM
                    l_enmResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Severe,
                                                ServerApplication.Strings.LoadLocalString("FixedChargesSetupModifyApplet_PopulateFrequencyDropDownNullFixedChargesSetup"));
                }
            }
            else
            {
                //Pass a control not found error
                l_enmResult += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Severe,
                                            ServerApplication.Strings.LoadLocalString("FixedChargesSetupModifyApplet_PopulateFrequencyDropDownNullControl"));
            }
            return l_enmResult;
        }

        /// <summary>
        /// Method to parse the billed through dates
        /// </summary>
        /// <param name="p_iDate"></param>
        /// <param name="p_sBillThroughDate"></param>
        /// <param name="p_dBillThroughDate"></param>
        /// <returns>Returns result of operation in an object</returns>
        private Result ParseBillThroughDate(int p_iDate, String p_sBillThroughDate, out DateTime p_dBillThroughDate)
        {
            Result l_enmResult = Result.Success;
            // The output stays NullDefault.DateTimeDefault unless the text converts.
            p_dBillThroughDate = NullDefault.DateTimeDefault;
            String l_sSeperator = NullDefault.StringDefault;
            AppletUtilities l_objAppUtil = new AppletUtilities();
            String l_sShortDatePatternDB = NullDefault.StringDefault;
            String l_sShortDatePatternUI = NullDefault.StringDefault;
            l_enmResult += l_objAppUtil.GetMonthDayDatePattern(out l_sShortDatePatternDB, out l_sShortDatePatternUI);
            if (l_enmResult.IsSuccess)
            {
                // The separator is the UI pattern with each '#' replaced by
                // NullDefault.StringDefault.
                l_sSeperator = l_sShortDatePatternUI.Replace("#", NullDefault.StringDefault);
            }
            // Text is converted only when it is exactly five characters long with the separator at
            // index 2, that is two characters, the separator, then two more. With a '/' separator,
            // "03/31" is converted and "3/31" is not.
            if (l_enmResult.IsSuccess && p_sBillThroughDate.Length == 5 &&
                    p_sBillThroughDate.IndexOf(l_sSeperator) == 2)
            {
                Result l_enmRes = Result.Success;
                DateTime l_dTime = NullDefault.DateTimeDefault;
                // The year comes from the server's current date. All boxes therefore fall in the
                // same year, and the comparisons in BindBillThroughDates go by month and day.
                l_enmRes += l_objAppUtil.ConvertMonthDayTextToDate(p_sBillThroughDate, ServerApplication.GetDateNow().Year, out l_dTime);
                if (l_enmRes.IsSuccess)
                {
                    p_dBillThroughDate = l_dTime;
                    // A failed conversion's result is not added. The caller then sees success with
                    // a default date, and the format message below is shown instead.
                    l_enmResult += l_enmRes;
                }
            }
            if (l_enmResult.IsSuccess && p_dBillThroughDate == NullDefault.DateTimeDefault)
            {
                // The message goes beside box p_iDate, with the DB pattern as its format
                // parameter.
                l_enmResult += DisplayMessage(m_INVALIDBILLEDTHROUGHDATEFORMAT, p_iDate, l_sShortDatePatternDB);
            }
            return l_enmResult;
        }

        /// <summary>
        /// Method to render page
        /// </summary>
        /// <returns>Returns result of operation in an object</returns>
        private Result RenderFixedChargesSetupPage()
        {
            Result l_enmResult = Result.Success;
            // The drop-down is filled and set to annual first, then the masks are applied. Loading
            // a stored record comes last, so its frequency and dates override these defaults.
            l_enmResult += PopulateFrequencyDropDown();
            if (l_enmResult.IsSuccess)
            {
                l_enmResult += SetBillThroughDateFormat();
            }
            if (l_enmResult.IsSuccess)
            {
                IFixedChargesSetup l_objFixedChargeSetup = CompList.GetByID(m_FIXEDCHARGESETUP) as IFixedChargesSetup;
                if (l_objFixedChargeSetup != null)
                {
                    //In modify mode
                    if (l_objFixedChargeSetup.FixChgSuKey >= 1)
                    {
                        // LoadByKey fills the component from the key that InitView set, and the
                        // dates are shown only when it succeeds.
                        l_enmResult += l_objFixedChargeSetup.LoadByKey();
                        if (l_enmResult.IsSuccess)
                        {
                            l_enmResult += BindBillThroughDates(l_objFixedChargeSetup);
                        }
                        if (l_enmResult.IsSuccess)
                        {
                            // The navigation bar is built only for a plain window. A modal view,
                            // recognised by any saved flag, gets none.
                            object l_objModalView = GetStateValue(m_SVMODALWINDOW);
                            //if not Modal
                            if (l_objModalView == null)
                            {
                                // to set up the navigations bar in common page
                                l_enmResult += SetupNavigationBar();
                            }

                        }

                    }
                }
                else
                {
                    //Pass a null component error for BOM
                    l_enmResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Severe,
                                    ServerApplication.Strings.LoadLocalString("FixedChargesSetupModifyApplet_RenderFixedChargesSetupPageNullObj"));
                }
            }
            return l_enmResult;
        }

        /// <summary>
        ///Method to set the bill through date format 
        /// </summary>
        /// <returns>Returns result of operation in an object</returns>
        private Result SetBillThroughDateFormat()
        {
            Result l_enmResult = Result.Success;
            String l_sShortDatePatternDB = NullDefault.StringDefault;
            String l_sShortDatePatternUI = NullDefault.StringDefault;
            AppletUtilities l_objAppUtil = new AppletUtilities();
            // The mask is the UI month-day pattern, the same pattern ParseBillThroughDate takes
            // its separator from.
            l_enmResult += l_objAppUtil.GetMonthDayDatePattern(out l_sShortDatePatternDB, out l_sShortDatePatternUI);
            for (int l_iMonth = 1; l_iMonth <= m_MONTHLYFREQUENCY; l_iMonth++)
            {
                EditBox l_ebBillThroughDate = FindControl("ebBillingThroughDate" + l_iMonth) as EditBox;
                if (l_ebBillThroughDate != null)
                {
                    l_ebBillThroughDate.FormatType = EditBox.TextFormats.DateTimeMask;
                    l_ebBillThroughDate.MaskFormat = l_sShortDatePatternUI;
                }
                else
                {
                    //Pass a control not found error
                    l_enmResult += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Severe,
                                    ServerApplication.Strings.LoadLocalString("FixedChargesSetupModifyApplet_BindBillThroughDatesNullObj"));
                }
            }
            return l_enmResult;
        }

        /// <summary>
        /// Method to set the Bill Through date
        /// </summary>
        /// <param name="p_objAppletUtil"></param>
        /// <param name="p_dBillThroughDate"></param>
        /// <param name="p_sControlID"></param>
        /// <returns>Returns result of operation in an object</returns>
        private Result SetBillThroughDate(ref AppletUtilities p_objAppletUtil, DateTime p_dBillThroughDate, string p_sControlID)
        {
            Result l_enmResult = Result.Success;

            String l_sMonthDay = NullDefault.StringDefault;
            // Converts the date to month-day text with the shared utility, and writes it into the
            // named box only when the conversion succeeds.
            l_enmResult += p_objAppletUtil.ConvertDateToMonthDayText(p_dBillThroughDate, out l_sMonthDay);
            if (l_enmResult.IsSuccess)
            {
                l_enmResult += SetControlValueContaining(p_sControlID, l_sMonthDay);
            }
            return l_enmResult;
        }

        /// <summary>
        /// Method to set the Billed through date on screen
        /// </summary>
        /// <param name="p_objFixedChargeSetUp"></param>
        /// <returns>Returns result of operation in an object</returns>
        private Result SetBillThroughDates(IFixedChargesSetup p_objFixedChargeSetUp)
        {
            Result l_enmResult = Result.Success;

            // Maps the frequency to its box count; NONE and unlisted values change no box.
            switch (p_objFixedChargeSetUp.Frequency)
            {
                case FixedChargesFrequency.ANNUALLY:
                    l_enmResult += DisabledBilledThroughDates(m_ANNUALFREQUENCY);
                    break;
                case FixedChargesFrequency.MONTHLY:
                    l_enmResult += DisabledBilledThroughDates(m_MONTHLYFREQUENCY);
                    break;
                case FixedChargesFrequency.QUARTERLY:
                    l_enmResult += DisabledBilledThroughDates(m_QUARTERLYFREQUENCY);
                    break;
                case FixedChargesFrequency.SEMI_ANNUALLY:
                    l_enmResult += DisabledBilledThroughDates(m_SEMIANNUALLYFREQUENCY);
                    break;
                case FixedChargesFrequency.TRIMESTERLY:
                    l_enmResult += DisabledBilledThroughDates(m_TRIMESTERFREQUENCY);
                    break;
                case FixedChargesFrequency.NONE:
                    break;
                default:
                    break;
            }
            return l_enmResult;
        }

        /// <summary>
        /// Method to set up the navigations bar
        /// </summary>
        /// <returns>Returns result of operation in an object</returns>
        private Result SetupNavigationBar()
        {
            Result l_enmResult = Result.Success;
            NavigationBar l_navNavigationBar = FindControl(m_FIXEDCHARGESNavigationbar) as NavigationBar;
            if (l_navNavigationBar != null)
            {
                Button l_btnUpdate = new Button();
                if (l_btnUpdate != null)
                {
                    l_btnUpdate.PredefinedType = Welririx.UI.Web.Controls.Button.PredefinedButtons.Update;
                    // Update is inserted at position 1 of the bar's items and Close at position 2.
                    l_navNavigationBar.Items.AddButtonAt(1, l_btnUpdate);
                }

                Button l_btnClose = new Button();
                if (l_btnClose != null)
                {
                    l_btnClose.PredefinedType = Welririx.UI.Web.Controls.Button.PredefinedButtons.Close;
                    l_navNavigationBar.Items.AddButtonAt(2, l_btnClose);
                }
            }
            else
            {
                //Pass a control not found error
                l_enmResult += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Severe,
                         ServerApplication.Strings.LoadLocalString("FixedChargesSetupModifyApplet_SetupNavigationBarNullNavBar"));
            }
            return l_enmResult;
        }

        /// <summary>
        /// Method to validate the frequency
        /// </summary>
        /// <param name="p_objFixedChargeSetup"></param>
        /// <param name="p_bValidSetup"></param>
        /// <returns>Returns result of operation in an object</returns>
       private Result ValidateFrequency(IFixedChargesSetup p_objFixedChargeSetup, out bool p_bValidSetup)
        {
            Result l_enmResult = Result.Success;
            p_bValidSetup = true;
            // Every stored setup is loaded and compared by Frequency, and the first match marks
            // the new setup invalid. When the collection cannot be created, a NULLComponent result
            // is returned with the flag still true. A failed Load likewise leaves the flag true
            // and returns the failure.
            IFixedChargesSetupCollection l_objFixedChargeSetups = NewComponent(m_FIXEDCHARGESETUPSMoniker, CurrentUser) as IFixedChargesSetupCollection;
            if (l_objFixedChargeSetups != null)
            {
                l_enmResult += l_objFixedChargeSetups.Load();
                if (l_enmResult.IsSuccess)
                {
                    foreach (IFixedChargesSetup l_objComp in l_objFixedChargeSetups)
                    {
                        if (l_objComp.Frequency == p_objFixedChargeSetup.Frequency)
                        {
                            p_bValidSetup = false;
                            break;
                        }
                    }

                }
            }
            else
            {
                //Pass a null component error for BOM
                l_enmResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Severe,
                    ServerApplication.Strings.LoadLocalString("FixedChargesSetupModifyApplet_CheckExistingFrequenciesNullObj"));
            }
            return l_enmResult;
        }

        #endregion

        #region "Result Code Definition"

        /// <summary>
        /// Result codes this applet attaches to its Result objects: a missing component, a missing
        /// control, and a failed operation while filling the drop-down.
        /// </summary>
        public struct ResultCodesApplet
        {
            public const long NULLComponent = 0;
            public const long NOTFOUNDControl = 1;
            public const long FAILEDOperation = 2;
        }

        #endregion

    }
}
