// Stand-in for the maker's application framework: the host's part. Runs inside the ASP.NET
// application domain over the web root, opens the screens, builds each view by processing one
// request for its page, passes the user's input and clicks to the applet on top and prints the screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Compilation;
using System.Web.Hosting;
using System.Web.UI;
using Welririx.Core;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.UI.Web
{
    public class AppletShell : MarshalByRefObject
    {
        private const string m_DEFAULTMoniker = "Welririx.Billing.ManageFixedChargesSetupApplet";

        internal static AppletShell Current;
        private readonly List<VisualApplet> m_screens = new List<VisualApplet>();
        private readonly List<Command> m_raised = new List<Command>();
        private VisualApplet m_opening;

        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Opens the applet p_sArgs[0] (the list screen when none is given) with the rest as its
        /// InitView arguments; a database folder, when given, replaces App_Data.
        /// </summary>
        public string Start(string p_sDataDirectory, params string[] p_sArgs)
        {
            Current = this;
            m_screens.Clear();
            m_raised.Clear();
            if (p_sDataDirectory != null)
            {
                AppDomain.CurrentDomain.SetData("DataDirectory", p_sDataDirectory);
            }
            return Run(() => Open(p_sArgs.Length > 0 ? p_sArgs[0] : m_DEFAULTMoniker, null, p_sArgs.Skip(1).ToArray<object>()));
        }

        /// <summary>One line of the user's: "ID=value" enters a value, "Name arg ..." clicks.</summary>
        public string Execute(string p_sLine)
        {
            return Run(() =>
            {
                VisualApplet l_applet = m_screens.Last();
                string[] l_sWords = p_sLine.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                int l_iEquals = p_sLine.IndexOf('=');
                if (l_iEquals > 0 && !p_sLine.Substring(0, l_iEquals).Contains(" "))
                {
                    return l_applet.SetControlValueContaining(p_sLine.Substring(0, l_iEquals).Trim(), p_sLine.Substring(l_iEquals + 1));
                }
                return Invoke(l_applet, l_sWords[0], l_sWords.Skip(1).ToArray<object>());
            });
        }

        private string Run(Func<Result> p_action)
        {
            Result l_enmResult;
            try
            {
                l_enmResult = p_action();
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException)
                {
                    e = e.InnerException;
                }
                l_enmResult = new Result(this, 0, ResultSeverity.Fatal, e.GetType().Name + ": " + e.Message);
            }
            return Screen(l_enmResult);
        }

        internal Result Open(string p_sMoniker, EventDelegate p_onClose, object[] p_objArgs)
        {
            VisualApplet l_applet = CreateByMoniker(p_sMoniker) as VisualApplet;
            if (l_applet == null)
            {
                return new Result(this, 0, ResultSeverity.Severe, "No applet " + p_sMoniker);
            }
            m_screens.Add(l_applet);
            Result l_enmResult = l_applet.Open(p_onClose, p_objArgs);
            if (l_applet.Page == null)
            {
                m_screens.Remove(l_applet);
            }
            return l_enmResult;
        }

        internal void Close(VisualApplet p_applet)
        {
            m_screens.Remove(p_applet);
        }

        internal void Raise(Command p_objCommand)
        {
            m_raised.Add(p_objCommand);
        }

        /// <summary>Processes one request for the page; the page hands itself over in Attach.</summary>
        internal Result BuildView(VisualApplet p_applet, string p_sUrl)
        {
            StringWriter l_output = new StringWriter();
            ViewRequest l_request = new ViewRequest(p_sUrl.TrimStart('/'), l_output);
            m_opening = p_applet;
            p_applet.Page = null;
            HttpRuntime.ProcessRequest(l_request);
            l_request.Done.WaitOne();
            m_opening = null;
            return p_applet.Page != null ? Result.Success
                : new Result(this, 0, ResultSeverity.Fatal, "The view " + p_sUrl + " was not built: " + l_output);
        }

        internal void Attach(VisualPage p_page)
        {
            p_page.Applet = m_opening;
            m_opening.Page = p_page;
        }

        internal static object CreateByMoniker(string p_sMoniker)
        {
            Type l_type = BuildManager.GetType(p_sMoniker, false);
            return l_type == null ? null : Activator.CreateInstance(l_type);
        }

        /// <summary>Calls the method p_sName whose parameters take the arguments, converted from text.</summary>
        internal static Result Invoke(object p_objTarget, string p_sName, object[] p_objArgs)
        {
            foreach (MethodInfo l_method in p_objTarget.GetType().GetMethods().Where(m => m.Name == p_sName))
            {
                ParameterInfo[] l_params = l_method.GetParameters();
                if (l_params.Length == 1 && l_params[0].ParameterType == typeof(object[]))
                {
                    return (Result)l_method.Invoke(p_objTarget, new object[] { p_objArgs });
                }
                if (l_params.Length == p_objArgs.Length)
                {
                    return (Result)l_method.Invoke(p_objTarget, l_params.Select((p, i) => p.ParameterType == typeof(object)
                        ? p_objArgs[i] : Convert.ChangeType(p_objArgs[i], p.ParameterType)).ToArray());
                }
            }
            return new Result(p_objTarget, 0, ResultSeverity.Severe, "No action " + p_sName + " taking " + p_objArgs.Length + " arguments");
        }

        internal static IEnumerable<Control> Controls(Control p_parent)
        {
            if (p_parent == null)
            {
                yield break;
            }
            foreach (Control l_child in p_parent.Controls)
            {
                yield return l_child;
                foreach (Control l_grandChild in Controls(l_child))
                {
                    yield return l_grandChild;
                }
            }
        }

        /// <summary>The screen on top as text, then what was raised since the last print.</summary>
        private string Screen(Result p_enmResult)
        {
            StringBuilder l_text = new StringBuilder();
            if (m_screens.Count > 0)
            {
                VisualApplet l_applet = m_screens.Last();
                l_text.AppendLine("== " + (string.IsNullOrEmpty(l_applet.Title) ? "" : l_applet.Title + " ") + "(" + l_applet.Page.AppRelativeVirtualPath + ", " + l_applet.Mode + ") ==");
                foreach (Control l_control in Controls(l_applet.Page).Where(c => c.Visible))
                {
                    l_text.Append(Describe(l_control));
                }
            }
            foreach (Command l_command in m_raised)
            {
                l_text.AppendLine("! " + l_command);
            }
            m_raised.Clear();
            if (!p_enmResult.IsSuccess)
            {
                l_text.AppendLine("! failed (" + p_enmResult.Severity + "): " + p_enmResult.Message);
            }
            return l_text.ToString();
        }

        private static string Describe(Control p_control)
        {
            if (p_control is Grid)
            {
                Grid l_grid = (Grid)p_control;
                return l_grid.ID + ": " + l_grid.Rows.Count() + " rows\n"
                    + string.Concat(l_grid.Rows.Select(r => "  " + string.Join(" | ", r.Where(c => c.Length > 0)) + "\n"));
            }
            if (p_control is DropDownBox)
            {
                DropDownBox l_ddb = (DropDownBox)p_control;
                return l_ddb.ID + ": " + l_ddb.Value + (l_ddb.Enabled ? "" : " (disabled)")
                    + " of " + string.Join(", ", l_ddb.Items.Select(i => i.Value)) + "\n";
            }
            if (p_control is EditBox)
            {
                EditBox l_eb = (EditBox)p_control;
                return l_eb.ID + ": " + (l_eb.Text.Length > 0 ? l_eb.Text : "[" + l_eb.MaskFormat + "]")
                    + (l_eb.Required ? " (required)" : "") + "\n";
            }
            if (p_control is NavigationBar)
            {
                return p_control.ID + ": " + string.Join(", ", ((NavigationBar)p_control).Items.Select(b => b.PredefinedType)) + "\n";
            }
            return "";
        }

        private class ViewRequest : SimpleWorkerRequest
        {
            public readonly ManualResetEvent Done = new ManualResetEvent(false);

            public ViewRequest(string p_sPage, TextWriter p_output)
                : base(p_sPage, "", p_output)
            {
            }

            public override void EndOfRequest()
            {
                base.EndOfRequest();
                Done.Set();
            }
        }
    }
}
