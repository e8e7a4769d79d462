// Stand-in for the maker's application framework (Welririx.UI.Web.Events): the commands an applet
// raises to the user, printed by the shell.
using Welririx.Core;

namespace Welririx.UI.Web.Events
{
    public delegate Result EventDelegate(params object[] p_objParams);

    public abstract class Command
    {
    }

    public class CmdSetFocus : Command
    {
        private readonly string m_sControlID;

        public CmdSetFocus(string p_sControlID)
        {
            m_sControlID = p_sControlID;
        }

        public override string ToString()
        {
            return "focus: " + m_sControlID;
        }
    }

    public class CmdSetValidationMsg : Command
    {
        private readonly string m_sControlID;
        private readonly string m_sText;

        public CmdSetValidationMsg(string p_sControlID, string p_sText)
        {
            m_sControlID = p_sControlID;
            m_sText = p_sText;
        }

        public override string ToString()
        {
            return "validation " + m_sControlID + ": " + m_sText;
        }
    }

    public class CmdShowMessageBox : Command
    {
        public enum MessageBoxType { Information, ERROR }

        private readonly string m_sText;
        private readonly MessageBoxType m_eType;
        private readonly string m_sTitle;

        public CmdShowMessageBox(string p_sText, MessageBoxType p_eType, string p_sTitle)
        {
            m_sText = p_sText;
            m_eType = p_eType;
            m_sTitle = p_sTitle;
        }

        public override string ToString()
        {
            return "message box " + m_eType + " [" + m_sTitle + "]: " + m_sText;
        }
    }
}
