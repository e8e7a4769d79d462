// Stand-in for the maker's application framework (Welririx.UI.Web.Controls and the page bases):
// Web Forms controls that ASP.NET builds from the markup, and the pages that hand themselves to
// the applet that opened them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Events;

namespace Welririx.UI.Web
{
    /// <summary>Page base of every view: once built, it hands itself to the applet that opens it.</summary>
    public class VisualPage : Page
    {
        public VisualApplet Applet { get; internal set; }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            AppletShell.Current.Attach(this);
        }

        public Result AddCommand(Command p_objCommand)
        {
            AppletShell.Current.Raise(p_objCommand);
            return Result.Success;
        }
    }
}

namespace Welririx.Common
{
    public class InfoViewerPage : VisualPage
    {
    }
}

namespace Welririx.UI.Web.Controls
{
    /// <summary>A control whose value the user enters and the applet reads.</summary>
    public interface IValueControl
    {
        object Value { get; set; }
    }

    public class GroupArea : Panel
    {
    }

    public class EditBox : TextBox, IValueControl
    {
        public enum TextFormats { Text, DateTimeMask }

        public bool Required { get; set; }
        public TextFormats FormatType { get; set; }
        public string MaskFormat { get; set; }

        public object Value
        {
            get { return Text; }
            set { Text = Converter.CastToString(value); }
        }
    }

    public class DropDownItem
    {
        public DropDownItem(string p_sText, string p_sValue, string p_sImageUrl)
        {
            Text = p_sText;
            Value = p_sValue;
            ImageUrl = p_sImageUrl;
        }

        public string Text { get; private set; }
        public string Value { get; private set; }
        public string ImageUrl { get; private set; }
    }

    /// <summary>A list bound to the property PropertyName of the component ComponentID.</summary>
    public class DropDownBox : WebControl, IValueControl
    {
        private readonly List<DropDownItem> m_items = new List<DropDownItem>();

        public string ComponentID { get; set; }
        public string PropertyName { get; set; }
        public List<DropDownItem> Items { get { return m_items; } }

        public object Value
        {
            get { return Converter.CastToString(Property.GetValue(Component)); }
            set
            {
                string l_sValue = Converter.CastToString(value);
                if (!m_items.Any(i => i.Value == l_sValue))
                {
                    throw new ArgumentException(l_sValue + " is not in the list " + ID);
                }
                Property.SetValue(Component, Property.PropertyType.IsEnum
                    ? Enum.Parse(Property.PropertyType, l_sValue) : Convert.ChangeType(l_sValue, Property.PropertyType));
            }
        }

        private object Component
        {
            get { return ((VisualPage)Page).Applet.CompList.GetByID(ComponentID); }
        }

        private System.Reflection.PropertyInfo Property
        {
            get { return Component.GetType().GetProperty(PropertyName); }
        }
    }

    public class Button : System.Web.UI.WebControls.Button
    {
        public enum PredefinedButtons { Update, Close }

        public PredefinedButtons PredefinedType { get; set; }
    }

    public class NavigationBarItems : List<Button>
    {
        /// <summary>Puts the button at a position counted from 1.</summary>
        public void AddButtonAt(int p_iPosition, Button p_btnButton)
        {
            Insert(p_iPosition - 1, p_btnButton);
        }
    }

    public class NavigationBar : WebControl
    {
        private readonly NavigationBarItems m_items = new NavigationBarItems();

        public NavigationBarItems Items { get { return m_items; } }
    }

    /// <summary>The value of a grid: the rows the user deleted, and the rebinding.</summary>
    public class GridState
    {
        private readonly Grid m_grid;
        private readonly List<object> m_deletedKeys = new List<object>();

        internal GridState(Grid p_grid)
        {
            m_grid = p_grid;
        }

        public List<object> DeletedKeys { get { return m_deletedKeys; } }

        public void Refresh(bool p_bRebind)
        {
            m_deletedKeys.Clear();
            if (p_bRebind)
            {
                m_grid.Bind();
            }
        }
    }

    /// <summary>
    /// Rows of the collection ComponentID, one cell for each property named in Columns; KeyField
    /// names the key of a row, and dates show in DateFormat.
    /// </summary>
    public class Grid : WebControl, IValueControl
    {
        private readonly List<string[]> m_rows = new List<string[]>();

        public Grid()
        {
            State = new GridState(this);
        }

        public string ComponentID { get; set; }
        public string KeyField { get; set; }
        public string Columns { get; set; }
        public string DateFormat { get; set; }
        public GridState State { get; private set; }
        public IEnumerable<string[]> Rows { get { return m_rows; } }

        /// <summary>Entering a key deletes that row.</summary>
        public object Value
        {
            get { return State; }
            set
            {
                State.DeletedKeys.Add(value);
                int l_iKey = Columns.Split(',').ToList().IndexOf(KeyField);
                m_rows.RemoveAll(r => r[l_iKey] == Converter.CastToString(value));
            }
        }

        public void Bind()
        {
            m_rows.Clear();
            string[] l_sColumns = Columns.Split(',');
            foreach (object l_objRow in (IEnumerable)((VisualPage)Page).Applet.CompList.GetByID(ComponentID))
            {
                m_rows.Add(l_sColumns.Select(c => Cell(l_objRow.GetType().GetProperty(c).GetValue(l_objRow))).ToArray());
            }
        }

        private string Cell(object p_objValue)
        {
            if (p_objValue is DateTime)
            {
                DateTime l_dValue = (DateTime)p_objValue;
                return l_dValue == NullDefault.DateTimeDefault ? NullDefault.StringDefault : l_dValue.ToString(DateFormat);
            }
            return Converter.CastToString(p_objValue);
        }
    }
}
