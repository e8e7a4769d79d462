using System;
using Welririx.Core;
using Welririx.ILib.Billing;

namespace Welririx.Billing
{
    /// <summary>Accounts, rows of the larger program's Account table.</summary>
    public class Account : IAccount
    {
        /// <summary>How many accounts are billed at p_eFrequency.</summary>
        public Result GetAccountsCount(FixedChargesFrequency p_eFrequency, ref int p_iCount)
        {
            return CountBilledAt(this, "Account", p_eFrequency, ref p_iCount);
        }

        internal static Result CountBilledAt(object p_objSource, string p_sTable, FixedChargesFrequency p_eFrequency, ref int p_iCount)
        {
            int l_iCount = p_iCount;
            Result l_enmResult = BillingDatabase.Run(p_objSource, c =>
            {
                l_iCount = Convert.ToInt32(BillingDatabase.Command(c, "SELECT COUNT(*) FROM " + p_sTable
                    + " WHERE FixedChargesFrequency = @p0", p_eFrequency.ToString()).ExecuteScalar());
                return Result.Success;
            });
            p_iCount = l_iCount;
            return l_enmResult;
        }
    }

    /// <summary>Service options, rows of the larger program's ServiceOption table.</summary>
    public class ServiceOptions : IServiceOptions
    {
        /// <summary>How many service options are billed at p_eFrequency.</summary>
        public Result GetServiceOptionsCount(FixedChargesFrequency p_eFrequency, ref int p_iCount)
        {
            return Account.CountBilledAt(this, "ServiceOption", p_eFrequency, ref p_iCount);
        }
    }
}
