/*
 * Maps the FixedChargesSetup table to objects. FixedChargesSetup is one row that is loaded,
 * inserted, updated or deleted by its key, and FixedChargesSetupCollection loads every row. Each
 * operation runs inside BillingDatabase.Run on its own connection. Both classes read through the
 * shared SelectSql column order and Read. Writes pass the frequency by name and the twelve dates
 * through Values, which stores each date as yyyy-MM-dd text, or as NULL for the default date.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Mono.Data.Sqlite;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.ILib.Billing;

namespace Welririx.Billing
{
    /// <summary>One fixed charges setup: a frequency and its billed-through dates, a row of FixedChargesSetup.</summary>
    public class FixedChargesSetup : IFixedChargesSetup, IKeyedComponent
    {
        private const string m_DATEFormat = "yyyy-MM-dd";
        private static readonly string m_sDateColumns = string.Join(", ", Enumerable.Range(1, 12).Select(i => "BilledThroughDate" + i));
        /// <summary>
        /// Read depends on this column order: the key at index 0, the frequency at 1 and the dates
        /// at 2 to 13.
        /// </summary>
        internal static readonly string SelectSql = "SELECT FixChgSuKey, Frequency, " + m_sDateColumns + " FROM FixedChargesSetup";
        /// <summary>
        /// Slot i holds BilledThroughDate(i+1). The twelve properties below only view this array,
        /// and Values and Read walk it in order.
        /// </summary>
        private readonly DateTime[] m_dBilledThroughDates = new DateTime[12];

        public int FixChgSuKey { get; set; }
        public FixedChargesFrequency Frequency { get; set; }
        public DateTime BilledThroughDate1 { get { return m_dBilledThroughDates[0]; } set { m_dBilledThroughDates[0] = value; } }
        public DateTime BilledThroughDate2 { get { return m_dBilledThroughDates[1]; } set { m_dBilledThroughDates[1] = value; } }
        public DateTime BilledThroughDate3 { get { return m_dBilledThroughDates[2]; } set { m_dBilledThroughDates[2] = value; } }
        public DateTime BilledThroughDate4 { get { return m_dBilledThroughDates[3]; } set { m_dBilledThroughDates[3] = value; } }
        public DateTime BilledThroughDate5 { get { return m_dBilledThroughDates[4]; } set { m_dBilledThroughDates[4] = value; } }
        public DateTime BilledThroughDate6 { get { return m_dBilledThroughDates[5]; } set { m_dBilledThroughDates[5] = value; } }
        public DateTime BilledThroughDate7 { get { return m_dBilledThroughDates[6]; } set { m_dBilledThroughDates[6] = value; } }
        public DateTime BilledThroughDate8 { get { return m_dBilledThroughDates[7]; } set { m_dBilledThroughDates[7] = value; } }
        public DateTime BilledThroughDate9 { get { return m_dBilledThroughDates[8]; } set { m_dBilledThroughDates[8] = value; } }
        public DateTime BilledThroughDate10 { get { return m_dBilledThroughDates[9]; } set { m_dBilledThroughDates[9] = value; } }
        public DateTime BilledThroughDate11 { get { return m_dBilledThroughDates[10]; } set { m_dBilledThroughDates[10] = value; } }
        public DateTime BilledThroughDate12 { get { return m_dBilledThroughDates[11]; } set { m_dBilledThroughDates[11] = value; } }

        /// <summary>
        /// Implemented explicitly, so only code holding IKeyedComponent sees Key. A value that is
        /// set goes through Converter.CastToInt.
        /// </summary>
        object IKeyedComponent.Key
        {
            get { return FixChgSuKey; }
            set { FixChgSuKey = Converter.CastToInt(value); }
        }

        /// <summary>Reads the row of FixChgSuKey; with no such row it succeeds with IsNoDataFound.</summary>
        public Result LoadByKey()
        {
            return BillingDatabase.Run(this, c =>
            {
                // Only the first matching row is read. Read then overwrites the key, the frequency
                // and all twelve dates.
                using (SqliteDataReader l_reader = BillingDatabase.Command(c, SelectSql + " WHERE FixChgSuKey = @p0", FixChgSuKey).ExecuteReader())
                {
                    if (!l_reader.Read())
                    {
                        return Result.NoDataFound;
                    }
                    Read(l_reader);
                    return Result.Success;
                }
            });
        }

        public Result Add()
        {
            return BillingDatabase.Run(this, c =>
            {
                // Values puts Frequency at @p0 and the dates at @p1 to @p12. The scalar is the
                // value of last_insert_rowid() for this connection, and it becomes FixChgSuKey.
                FixChgSuKey = Convert.ToInt32(BillingDatabase.Command(c, "INSERT INTO FixedChargesSetup (Frequency, " + m_sDateColumns
                    + ") VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12); SELECT last_insert_rowid();",
                    Values(Frequency.ToString())).ExecuteScalar());
                return Result.Success;
            });
        }

        public Result Update()
        {
            return BillingDatabase.Run(this, c =>
            {
                // The SET list reads Frequency = @p0, BilledThroughDate1 = @p1, ...,
                // BilledThroughDate12 = @p12. The key comes after the dates in Values, so it lands
                // at @p13. A key that matches no row changes nothing and still returns Success.
                BillingDatabase.Command(c, "UPDATE FixedChargesSetup SET Frequency = @p0, "
                    + string.Join(", ", Enumerable.Range(1, 12).Select(i => "BilledThroughDate" + i + " = @p" + i))
                    + " WHERE FixChgSuKey = @p13", Values(Frequency.ToString(), FixChgSuKey)).ExecuteNonQuery();
                return Result.Success;
            });
        }

        public Result Delete()
        {
            return BillingDatabase.Run(this, c =>
            {
                // Deleting a key that has no row also returns Success, and this object's fields
                // stay as they were.
                BillingDatabase.Command(c, "DELETE FROM FixedChargesSetup WHERE FixChgSuKey = @p0", FixChgSuKey).ExecuteNonQuery();
                return Result.Success;
            });
        }

        /// <summary>Takes the row that p_reader is on: key, frequency name, then the twelve dates.</summary>
        internal void Read(SqliteDataReader p_reader)
        {
            FixChgSuKey = Convert.ToInt32(p_reader.GetValue(0));
            // Enum.Parse is case-sensitive here and throws ArgumentException on an unknown name,
            // which Run does not catch.
            Frequency = (FixedChargesFrequency)Enum.Parse(typeof(FixedChargesFrequency), p_reader.GetString(1));
            for (int l_iDate = 0; l_iDate < 12; l_iDate++)
            {
                // A NULL column becomes NullDefault.DateTimeDefault. Any other text must have
                // exactly a four-digit year, a two-digit month and a two-digit day joined by
                // hyphens, or ParseExact throws FormatException.
                m_dBilledThroughDates[l_iDate] = p_reader.IsDBNull(l_iDate + 2) ? NullDefault.DateTimeDefault
                    : DateTime.ParseExact(p_reader.GetString(l_iDate + 2), m_DATEFormat, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>p_objFirst, the twelve dates (NULL for an empty one), then p_objLast.</summary>
        private object[] Values(object p_objFirst, params object[] p_objLast)
        {
            // Example: Values("MONTHLY", 7) from Update gives 14 items: "MONTHLY", the twelve date
            // texts or nulls, then 7. Command turns the nulls into DBNull.Value.
            return new[] { p_objFirst }
                .Concat(m_dBilledThroughDates.Select(d => d == NullDefault.DateTimeDefault ? null : (object)d.ToString(m_DATEFormat, CultureInfo.InvariantCulture)))
                .Concat(p_objLast).ToArray();
        }
    }

    /// <summary>Every stored fixed charges setup, in key order.</summary>
    public class FixedChargesSetupCollection : IFixedChargesSetupCollection
    {
        private readonly List<IFixedChargesSetup> m_setups = new List<IFixedChargesSetup>();

        public int Count { get { return m_setups.Count; } }

        public Result Load()
        {
            return BillingDatabase.Run(this, c =>
            {
                // The list is cleared only once the connection is open, so a Load that cannot
                // connect keeps the rows it had before.
                m_setups.Clear();
                // Rows come in key order, and each one becomes a new FixedChargesSetup filled by
                // Read.
                using (SqliteDataReader l_reader = BillingDatabase.Command(c, FixedChargesSetup.SelectSql + " ORDER BY FixChgSuKey").ExecuteReader())
                {
                    while (l_reader.Read())
                    {
                        FixedChargesSetup l_objSetup = new FixedChargesSetup();
                        l_objSetup.Read(l_reader);
                        m_setups.Add(l_objSetup);
                    }
                }
                return Result.Success;
            });
        }

        /// <summary>
        /// Enumerates the rows as last loaded; the list is empty until Load has run.
        /// </summary>
        public IEnumerator<IFixedChargesSetup> GetEnumerator()
        {
            return m_setups.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
