/*
 * Runs each unit of billing work on its own SQLite connection and turns database exceptions into a
 * failed Result. Run gets the connection from Open, hands it to the caller's delegate and disposes
 * it afterwards. Command builds the parameterised statements that those delegates execute. Open
 * finds the file through the "Billing" connection string and, when the file does not exist yet,
 * creates its folder and runs Billing.sql on the new database before returning the connection.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Web.Configuration;
using Mono.Data.Sqlite;
using Welririx.Core;

namespace Welririx.Billing
{
    /// <summary>The billing SQLite file named by the connection string "Billing", made from Billing.sql when missing.</summary>
    internal static class BillingDatabase
    {
        private const string m_DATADIRECTORY = "|DataDirectory|";

        /// <summary>Runs p_work on an open connection; a database error becomes a failed Result.</summary>
        internal static Result Run(object p_objSource, Func<SqliteConnection, Result> p_work)
        {
            try
            {
                // The connection is disposed as soon as p_work returns, so any reader or command
                // made from it must be used up inside the delegate.
                using (SqliteConnection l_connection = Open())
                {
                    return p_work(l_connection);
                }
            }
            catch (DbException e)
            {
                // Only DbException is caught. Other errors, such as a missing Billing.sql or a
                // failing Convert or Enum.Parse inside p_work, still throw to the caller.
                return new Result(p_objSource, 0, ResultSeverity.Fatal, e.Message);
            }
        }

        /// <summary>A command with its values as parameters @p0, @p1, ...</summary>
        internal static SqliteCommand Command(SqliteConnection p_connection, string p_sSql, params object[] p_objValues)
        {
            SqliteCommand l_command = new SqliteCommand(p_sSql, p_connection);
            for (int l_iValue = 0; l_iValue < p_objValues.Length; l_iValue++)
            {
                // A null value is bound as DBNull.Value, so it reaches SQL as NULL. Names follow
                // the index, so the third value becomes @p2.
                l_command.Parameters.AddWithValue("@p" + l_iValue, p_objValues[l_iValue] ?? DBNull.Value);
            }
            return l_command;
        }

        private static SqliteConnection Open()
        {
            string l_sDataDirectory = AppDomain.CurrentDomain.GetData("DataDirectory") as string
                ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data");
            DbConnectionStringBuilder l_builder = new DbConnectionStringBuilder();
            l_builder.ConnectionString = WebConfigurationManager.ConnectionStrings["Billing"].ConnectionString;
            // Example: a Data Source of |DataDirectory|/billing.db turns into billing.db inside
            // the AppDomain's DataDirectory, or inside App_Data under BaseDirectory when that
            // value is unset.
            string l_sFile = Path.GetFullPath(((string)l_builder["Data Source"]).Replace(m_DATADIRECTORY, l_sDataDirectory));
            // Existence must be checked before Open, because opening a SQLite file creates it
            // empty and the schema script would then never run.
            bool l_bNew = !File.Exists(l_sFile);
            if (l_bNew)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(l_sFile));
            }
            SqliteConnection l_connection = new SqliteConnection("Data Source=" + l_sFile);
            l_connection.Open();
            if (l_bNew)
            {
                Command(l_connection, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Billing.sql"))).ExecuteNonQuery();
            }
            return l_connection;
        }
    }
}
