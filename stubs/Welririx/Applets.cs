// Stand-in for the maker's application framework (Welririx.UI.Web): the applet runtime that the
// screens derive from, the server application and the month/day date helpers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web.Constants;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.UI.Web.Constants
{
    public enum ViewMode { Page, Window, ModalWindow }
}

namespace Welririx.UI.Web
{
    public enum PageValidationMode { Default, AlwaysValidate }

    public static class ServerApplication
    {
        public static DateTime GetDateNow()
        {
            return DateTime.Now;
        }

        public static class Strings
        {
            /// <summary>The local text of a key, or the key itself when there is none.</summary>
            public static string LoadLocalString(string p_sKey)
            {
                string l_sText = p_sKey;
                global::Welririx.Core.ServerApplication.Strings.LoadLocalString(ref l_sText, null, p_sKey);
                return l_sText;
            }
        }
    }

    public class AppletUtilities
    {
        private const string m_MONTHDAYPattern = "MM/dd";

        public Result GetMonthDayDatePattern(out string p_sDatabasePattern, out string p_sUIMask)
        {
            p_sDatabasePattern = m_MONTHDAYPattern;
            p_sUIMask = m_MONTHDAYPattern.Replace('M', '#').Replace('d', '#');
            return Result.Success;
        }

        public Result ConvertMonthDayTextToDate(string p_sText, int p_iYear, out DateTime p_dDate)
        {
            return DateTime.TryParseExact(p_sText + "/" + p_iYear.ToString("0000"), m_MONTHDAYPattern + "/yyyy",
                CultureInfo.InvariantCulture, DateTimeStyles.None, out p_dDate)
                ? Result.Success : new Result(this, 0, ResultSeverity.Severe, p_sText + " is no date of " + p_iYear);
        }

        public Result ConvertDateToMonthDayText(DateTime p_dDate, out string p_sText)
        {
            p_sText = p_dDate.ToString(m_MONTHDAYPattern, CultureInfo.InvariantCulture);
            return Result.Success;
        }
    }

    /// <summary>An applet: a screen's logic, its components, state values and view.</summary>
    public class VisualApplet
    {
        private readonly Dictionary<string, object> m_stateValues = new Dictionary<string, object>();
        private EventDelegate m_onClose;
        private bool m_bLoaded;

        public VisualApplet()
        {
            CompList = new ComponentList();
        }

        public ComponentList CompList { get; private set; }
        public object CurrentUser { get { return Environment.UserName; } }
        public bool IsClean { get; set; }
        public PageValidationMode PageValidationMode { get; set; }
        public VisualPage Page { get; internal set; }
        internal ViewMode Mode { get; private set; }
        internal string Title { get; private set; }

        protected virtual string PageUrl { get { return PagePath; } }

        protected string PagePath { get { return HttpRuntime.AppDomainAppVirtualPath.TrimEnd('/'); } }

        protected virtual void CleanUpStateSettings()
        {
            m_stateValues.Clear();
        }

        protected virtual Result SetDefaultValues()
        {
            return Result.Success;
        }

        protected virtual Result InitialLoad()
        {
            return Result.Success;
        }

        public virtual Result InitView()
        {
            return Result.Success;
        }

        /// <summary>What the framework does to open an applet: defaults, then InitView(arguments).</summary>
        internal Result Open(EventDelegate p_onClose, object[] p_objArgs)
        {
            m_onClose = p_onClose;
            Result l_enmResult = SetDefaultValues();
            if (l_enmResult.IsSuccess)
            {
                l_enmResult += AppletShell.Invoke(this, "InitView", p_objArgs);
            }
            return l_enmResult;
        }

        public object NewComponent(string p_sMoniker, object p_objUser)
        {
            return AppletShell.CreateByMoniker(p_sMoniker);
        }

        public Result CallChildApplet(string p_sMoniker, EventDelegate p_onClose, params object[] p_objInitViewArgs)
        {
            return AppletShell.Current.Open(p_sMoniker, p_onClose, p_objInitViewArgs);
        }

        /// <summary>
        /// Closes this child and hands the values to the parent's close handler; the stand-in closes
        /// the same way whatever p_bCancelled says.
        /// </summary>
        public Result CloseModalView(bool p_bCancelled, params object[] p_objValues)
        {
            CleanUpStateSettings();
            AppletShell.Current.Close(this);
            return m_onClose == null ? Result.Success : m_onClose(p_objValues);
        }

        public void SaveStateValue(string p_sKey, object p_objValue)
        {
            m_stateValues[p_sKey] = p_objValue;
        }

        public object GetStateValue(string p_sKey)
        {
            object l_objValue;
            m_stateValues.TryGetValue(p_sKey, out l_objValue);
            return l_objValue;
        }

        public void ClearStateValue(string p_sKey)
        {
            m_stateValues.Remove(p_sKey);
        }

        public Result SetViewPage(string p_sUrl)
        {
            return OpenView(p_sUrl, ViewMode.Page, null);
        }

        public Result OpenWindow(string p_sUrl, int p_iWidth, int p_iHeight)
        {
            return OpenView(p_sUrl, ViewMode.Window, null);
        }

        public Result OpenModalWindow(string p_sUrl, int p_iWidth, int p_iHeight, string p_sTitle)
        {
            return OpenView(p_sUrl, ViewMode.ModalWindow, p_sTitle);
        }

        public Result SetViewTabTitle(string p_sTitle)
        {
            Title = p_sTitle;
            return Result.Success;
        }

        /// <summary>Builds the view through ASP.NET; the first time, InitialLoad and the grids' binding follow.</summary>
        private Result OpenView(string p_sUrl, ViewMode p_eMode, string p_sTitle)
        {
            Mode = p_eMode;
            Title = p_sTitle;
            Result l_enmResult = AppletShell.Current.BuildView(this, p_sUrl);
            if (l_enmResult.IsSuccess && !m_bLoaded)
            {
                m_bLoaded = true;
                l_enmResult += InitialLoad();
                foreach (Grid l_grid in AppletShell.Controls(Page).OfType<Grid>())
                {
                    l_grid.Bind();
                }
            }
            return l_enmResult;
        }

        public Result OpenMessageBox(string p_sText, CmdShowMessageBox.MessageBoxType p_eType, string p_sTitle,
            string p_sArgument, EventDelegate p_onClose)
        {
            AppletShell.Current.Raise(new CmdShowMessageBox(p_sText, p_eType, p_sTitle));
            return Result.Success;
        }

        public Control FindControl(string p_sID)
        {
            return AppletShell.Controls(Page).FirstOrDefault(c => c.ID == p_sID);
        }

        public object GetControlValueContaining(string p_sText)
        {
            IValueControl l_control = FindControl(p_sText) as IValueControl;
            return l_control == null ? null : l_control.Value;
        }

        public Result SetControlValueContaining(string p_sText, object p_objValue)
        {
            IValueControl l_control = FindControl(p_sText) as IValueControl;
            if (l_control == null)
            {
                return new Result(this, 0, ResultSeverity.Severe, "No control " + p_sText);
            }
            l_control.Value = p_objValue;
            return Result.Success;
        }

        public string GetDecoratedName(string p_sID)
        {
            Control l_control = FindControl(p_sID);
            return l_control == null ? p_sID : l_control.UniqueID;
        }

        public Result SetControlAttribute(string p_sDecoratedName, string p_sAttribute, object p_objValue)
        {
            Control l_control = AppletShell.Controls(Page).FirstOrDefault(c => c.UniqueID == p_sDecoratedName);
            if (l_control == null)
            {
                return new Result(this, 0, ResultSeverity.Severe, "No control " + p_sDecoratedName);
            }
            l_control.GetType().GetProperty(p_sAttribute).SetValue(l_control, p_objValue);
            return Result.Success;
        }

        /// <summary>False, with a message on each box, while a shown required box is empty.</summary>
        public bool ValidatePageControls()
        {
            bool l_bValid = true;
            foreach (EditBox l_ebBox in AppletShell.Controls(Page).OfType<EditBox>())
            {
                if (l_ebBox.Visible && l_ebBox.Required && l_ebBox.Text.Length == 0)
                {
                    l_bValid = false;
                    Page.AddCommand(new CmdSetValidationMsg(l_ebBox.ID, "A value is required."));
                }
            }
            return l_bValid;
        }
    }

    /// <summary>An applet that shows one component at a time and moves between them by key.</summary>
    public class InfoViewerApplet : VisualApplet
    {
        private string m_sComponentID;

        public Result InitInfoViewer(int p_iKey, string p_sComponentID)
        {
            m_sComponentID = p_sComponentID;
            return Result.Success;
        }

        public virtual Result InfoNextButtonClicked(object p_objKey, bool p_bIsWindowClosed)
        {
            return LoadInfoComponent(p_objKey);
        }

        public virtual Result InfoPreviousButtonClicked(object p_objKey, bool p_bIsWindowClosed)
        {
            return LoadInfoComponent(p_objKey);
        }

        private Result LoadInfoComponent(object p_objKey)
        {
            IKeyedComponent l_objComponent = CompList.GetByID(m_sComponentID ?? "") as IKeyedComponent;
            if (l_objComponent == null)
            {
                return new Result(this, 0, ResultSeverity.Severe, "No info viewer component " + m_sComponentID);
            }
            l_objComponent.Key = p_objKey;
            return l_objComponent.LoadByKey();
        }
    }
}
