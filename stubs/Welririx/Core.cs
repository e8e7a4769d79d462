// Stand-in for the maker's application framework (Welririx.Core): results, defaults, conversions,
// local texts and the component list, written from what the applets call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Welririx.Core
{
    public enum ResultSeverity { Success, NoDataFound, Severe, Fatal }

    /// <summary>Outcome of an operation; adding two keeps the worse one.</summary>
    public class Result
    {
        public static readonly Result Success = new Result(null, 0, ResultSeverity.Success, "");
        /// <summary>A success that says a load found no row.</summary>
        public static readonly Result NoDataFound = new Result(null, 0, ResultSeverity.NoDataFound, "No data found");

        public Result(object p_objSource, long p_lCode, ResultSeverity p_eSeverity, string p_sMessage)
        {
            Source = p_objSource;
            Code = p_lCode;
            Severity = p_eSeverity;
            Message = p_sMessage;
        }

        public object Source { get; private set; }
        public long Code { get; private set; }
        public ResultSeverity Severity { get; private set; }
        public string Message { get; private set; }
        public bool IsSuccess { get { return Severity < ResultSeverity.Severe; } }
        public bool IsNoDataFound { get { return Severity == ResultSeverity.NoDataFound; } }

        public static Result operator +(Result p_objLeft, Result p_objRight)
        {
            return p_objRight != null && p_objRight.Severity > p_objLeft.Severity ? p_objRight : p_objLeft;
        }
    }

    public static class NullDefault
    {
        public const int IntDefault = 0;
        public const string StringDefault = "";
        public const bool BoolDefault = false;
        public static readonly DateTime DateTimeDefault = DateTime.MinValue;
    }

    public static class Converter
    {
        public static int CastToInt(object p_objValue)
        {
            int l_iValue;
            return int.TryParse(CastToString(p_objValue), NumberStyles.Integer, CultureInfo.InvariantCulture, out l_iValue)
                ? l_iValue : NullDefault.IntDefault;
        }

        public static string CastToString(object p_objValue)
        {
            return p_objValue == null ? NullDefault.StringDefault : Convert.ToString(p_objValue, CultureInfo.InvariantCulture);
        }
    }
}

namespace Welririx.Core.ServerApplication
{
    /// <summary>Local texts, read from the web root's resource file Strings.resx.</summary>
    public static class Strings
    {
        private static Dictionary<string, string> s_texts;

        public static Result LoadLocalString(ref string p_sText, object p_objOwner, string p_sID)
        {
            if (s_texts == null)
            {
                s_texts = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Strings.resx")).Root
                    .Elements("data").ToDictionary(d => (string)d.Attribute("name"), d => (string)d.Element("value"));
            }
            string l_sText;
            if (!s_texts.TryGetValue(p_sID, out l_sText))
            {
                return new Result(p_objOwner, 0, ResultSeverity.Severe, "No local text " + p_sID);
            }
            p_sText = l_sText;
            return Result.Success;
        }
    }
}

namespace Welririx.Core.Business
{
    /// <summary>The components an applet works with, by ID.</summary>
    public class ComponentList
    {
        private readonly Dictionary<string, object> m_components = new Dictionary<string, object>();

        public void Add(object p_objComponent, string p_sID)
        {
            m_components[p_sID] = p_objComponent;
        }

        public object GetByID(string p_sID)
        {
            object l_objComponent;
            m_components.TryGetValue(p_sID, out l_objComponent);
            return l_objComponent;
        }
    }

    /// <summary>A component that the info viewer loads by key.</summary>
    public interface IKeyedComponent
    {
        object Key { get; set; }
        Result LoadByKey();
    }
}
