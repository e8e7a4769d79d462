/*
 * Declares the billing contracts. A fixed charges setup has a key, a frequency, twelve
 * billed-through dates and its own load, add, update and delete operations. A collection of setups
 * loads as a whole, and accounts and service options can be counted per frequency. Each operation
 * reports through a Result, and the counts come back through a ref parameter.
 */
using System;
using System.Collections.Generic;
using Welririx.Core;

namespace Welririx.ILib.Billing
{
    /// <summary>
    /// FixedChargesSetup stores the member name and reads it back with Enum.Parse, so renaming a
    /// member breaks rows that are already stored.
    /// </summary>
    public enum FixedChargesFrequency { NONE, ANNUALLY, SEMI_ANNUALLY, TRIMESTERLY, QUARTERLY, MONTHLY, Unknown }

    /// <summary>The billed-through dates of one fixed charge frequency.</summary>
    public interface IFixedChargesSetup
    {
        int FixChgSuKey { get; set; }
        FixedChargesFrequency Frequency { get; set; }
        DateTime BilledThroughDate1 { get; set; }
        DateTime BilledThroughDate2 { get; set; }
        DateTime BilledThroughDate3 { get; set; }
        DateTime BilledThroughDate4 { get; set; }
        DateTime BilledThroughDate5 { get; set; }
        DateTime BilledThroughDate6 { get; set; }
        DateTime BilledThroughDate7 { get; set; }
        DateTime BilledThroughDate8 { get; set; }
        DateTime BilledThroughDate9 { get; set; }
        DateTime BilledThroughDate10 { get; set; }
        DateTime BilledThroughDate11 { get; set; }
        DateTime BilledThroughDate12 { get; set; }
        Result LoadByKey();
        Result Add();
        Result Update();
        Result Delete();
    }

    public interface IFixedChargesSetupCollection : IEnumerable<IFixedChargesSetup>
    {
        int Count { get; }
        Result Load();
    }

    public interface IAccount
    {
        Result GetAccountsCount(FixedChargesFrequency p_eFrequency, ref int p_iCount);
    }

    public interface IServiceOptions
    {
        Result GetServiceOptionsCount(FixedChargesFrequency p_eFrequency, ref int p_iCount);
    }
}
