/*
 * Runs the fixed charges setup screens end to end: each test opens applets through one shared
 * shell, sends it lines such as "ID=value" or an action name with arguments, and checks the text
 * of the screen it returns. Rows are seeded and results checked with direct SQL on Billing.db in a
 * folder of the test's own, whose path goes to the shell on every Start. Within a test, each line
 * acts on the screen the lines before it left.
 */
using System;
using System.IO;
using System.Linq;
using System.Web.Hosting;
using Mono.Data.Sqlite;
using Welririx.UI.Web;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FixedCharges.Tests
{
    /// <summary>
    /// The jobs, run as a user runs them: the start's shell in the ASP.NET host over src/, the views
    /// built from their markup, the real components on a fresh SQLite file for each test.
    /// </summary>
    public class ScreenTests
    {
        private const string m_MODIFYApplet = "Welririx.Billing.FixedChargesSetupModifyApplet";
        /// <summary>
        /// A printed screen's header ends in the page path and open mode in parentheses; matching
        /// these tells which screen is on top.
        /// </summary>
        private const string m_LISTView = "(~/ManageFixedChargesSetup.aspx, Page)";
        private const string m_ADDView = "(~/FixedChargesSetupModify.aspx, ModalWindow)";
        /// <summary>
        /// Built once, when the class is first used: CreateApplicationHost makes a new ASP.NET
        /// application domain over src and returns the shell created inside it, so each call on
        /// s_shell crosses into that domain.
        /// </summary>
        private static readonly AppletShell s_shell = (AppletShell)ApplicationHost.CreateApplicationHost(typeof(AppletShell), "/", WebRoot());
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own folder name; nothing
        /// here creates or removes the folder.
        /// </summary>
        private readonly string m_sData = Path.Combine(Path.GetTempPath(), "fixedcharges-" + Guid.NewGuid().ToString("N"));

        private static string WebRoot()
        {
            // Climbs to the first ancestor holding src/Web.config; if none has it, Parent turns
            // null at the root and FullName throws, so the shell cannot be built.
            DirectoryInfo l_dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(l_dir.FullName, "src", "Web.config")))
            {
                l_dir = l_dir.Parent;
            }
            return Path.Combine(l_dir.FullName, "src");
        }

        private string Start(params string[] p_sArgs)
        {
            // With no arguments the shell opens the list screen; otherwise the first argument
            // names the applet and the rest are its arguments.
            return s_shell.Start(m_sData, p_sArgs);
        }

        /// <summary>The user's lines, one after another; the screen after the last.</summary>
        private static string Do(params string[] p_sLines)
        {
            // Stays null when no line is given; only the screen after the last line is returned.
            string l_sScreen = null;
            foreach (string l_sLine in p_sLines)
            {
                l_sScreen = s_shell.Execute(l_sLine);
            }
            return l_sScreen;
        }

        private object Sql(string p_sSql, params object[] p_objValues)
        {
            // A new connection per call sees what the components have written so far; values bind
            // in order to @p0, @p1 and on, and ExecuteScalar gives the first column of the first
            // row, or null if there is none.
            using (SqliteConnection l_connection = new SqliteConnection("Data Source=" + Path.Combine(m_sData, "Billing.db")))
            {
                l_connection.Open();
                SqliteCommand l_command = new SqliteCommand(p_sSql, l_connection);
                for (int l_iValue = 0; l_iValue < p_objValues.Length; l_iValue++)
                {
                    l_command.Parameters.AddWithValue("@p" + l_iValue, p_objValues[l_iValue]);
                }
                return l_command.ExecuteScalar();
            }
        }

        /// <summary>Stores setups straight into a new database, then opens the list.</summary>
        private string StartWith(params string[] p_sSetups)
        {
            // The first Start opens the shell on this test's folder before anything is inserted;
            // the second returns the list built after the inserts.
            Start();
            foreach (string l_sSetup in p_sSetups)
            {
                string[] l_sParts = l_sSetup.Split(' ');
                // "SEMI_ANNUALLY 06/30 12/31" becomes INSERT INTO FixedChargesSetup (Frequency,
                // BilledThroughDate1, BilledThroughDate2) VALUES (@p0, @p1, @p2) with
                // SEMI_ANNUALLY, year-06-30 and year-12-31, the year being the current one;
                // "MONTHLY" alone fills only Frequency.
                Sql("INSERT INTO FixedChargesSetup (Frequency" + string.Concat(l_sParts.Skip(1).Select((d, i) => ", BilledThroughDate" + (i + 1)))
                    + ") VALUES (@p0" + string.Concat(l_sParts.Skip(1).Select((d, i) => ", @p" + (i + 1))) + ")",
                    l_sParts.Take(1).Concat(l_sParts.Skip(1).Select(d => DateTime.Now.Year + "-" + d.Replace('/', '-'))).ToArray<object>());
            }
            return Start();
        }

        /// <summary>Opens the add screen from the list, at a frequency, and types the dates.</summary>
        private string AddScreen(string p_sFrequency, params string[] p_sDates)
        {
            // The dates are typed only after OnChangeFrequencyType, because that change shows the
            // frequency's boxes and clears them, as F2 checks.
            Do("onClickAddFixedChargeSetup", "ddbFrequency=" + p_sFrequency);
            // Boxes are numbered from 1: ("03/31", "06/30") types ebBillingThroughDate1=03/31,
            // then ebBillingThroughDate2=06/30.
            return Do(new[] { "OnChangeFrequencyType" }.Concat(p_sDates.Select((d, i) => "ebBillingThroughDate" + (i + 1) + "=" + d)).ToArray());
        }

        private long Count(string p_sTable)
        {
            // SQLite gives COUNT(*) as a 64-bit integer, hence the cast to long.
            return (long)Sql("SELECT COUNT(*) FROM " + p_sTable);
        }

        [Fact]
        public void M1_OpenList_ShowsTitleAndEveryStoredSetup()
        {
            // Keys follow the insert order; the printed rows show MM/dd without the stored year
            // and skip empty cells, so the ANNUALLY row ends after its one date.
            string l_sScreen = StartWith("ANNUALLY 12/31", "SEMI_ANNUALLY 06/30 12/31");
            Assert.Contains("== Fixed Charges Setup " + m_LISTView, l_sScreen);
            Assert.Contains("grdFixedChargeSetUp: 2 rows\n  1 | ANNUALLY | 12/31\n  2 | SEMI_ANNUALLY | 06/30 | 12/31\n", l_sScreen);
        }

        [Fact]
        public void M2_Add_OpensTheAddScreenUntilEveryFrequencyNameIsUsed()
        {
            StartWith("ANNUALLY 12/31");
            Assert.Contains(m_ADDView, Do("onClickAddFixedChargeSetup"));

            // The folder is the same and rows outlive a Start, as F3 shows, so the first row stays
            // and seven more ANNUALLY rows join it.
            StartWith(Enumerable.Repeat("ANNUALLY 12/31", 7).ToArray());
            string l_sScreen = Do("onClickAddFixedChargeSetup");
            Assert.Contains(m_LISTView, l_sScreen);
            Assert.Contains("! message box Information [Fixed Charges Setup]: Every frequency already has a fixed charges setup.", l_sScreen);
        }

        [Fact]
        public void F1_OpenForNewSetup_OffersEveryFrequencyButNoneWithOneRequiredBox()
        {
            StartWith();
            // Only the first box is printed, because hidden controls are left out of the screen.
            string l_sScreen = Do("onClickAddFixedChargeSetup");
            Assert.Contains("ddbFrequency: ANNUALLY of ANNUALLY, SEMI_ANNUALLY, TRIMESTERLY, QUARTERLY, MONTHLY, Unknown\n"
                + "ebBillingThroughDate1: [##/##] (required)\n", l_sScreen);
            Assert.DoesNotContain("ebBillingThroughDate2", l_sScreen);
        }

        [Fact]
        public void F2_ChangeFrequency_ClearsAndShowsItsBoxesWithTheMask()
        {
            StartWith();
            // Box 1 shows its mask again after the change, so the date typed before it is gone;
            // QUARTERLY shows four boxes.
            string l_sScreen = Do("onClickAddFixedChargeSetup", "ebBillingThroughDate1=03/31", "ddbFrequency=QUARTERLY", "OnChangeFrequencyType");
            Assert.Contains("ebBillingThroughDate1: [##/##] (required)\n", l_sScreen);
            Assert.Contains("ebBillingThroughDate4: [##/##] (required)\n", l_sScreen);
            Assert.DoesNotContain("ebBillingThroughDate5", l_sScreen);

            l_sScreen = Do("ddbFrequency=MONTHLY", "OnChangeFrequencyType");
            Assert.Equal(12, l_sScreen.Split('\n').Count(l => l.StartsWith("ebBillingThroughDate") && l.EndsWith(": [##/##] (required)")));
        }

        [Fact]
        public void F3_M5_SaveNewSetup_StoresItAndTheListReloads()
        {
            StartWith();
            AddScreen("QUARTERLY", "03/31", "06/30", "09/30", "12/31");
            // Saving from the modal returns to the list with the new row as key 1; the fresh Start
            // after it reads that row back from the database.
            string l_sScreen = Do("OnSaveFixedChargeSetUp");
            Assert.Contains(m_LISTView, l_sScreen);
            Assert.Contains("  1 | QUARTERLY | 03/31 | 06/30 | 09/30 | 12/31\n", l_sScreen);
            Assert.Contains("  1 | QUARTERLY | 03/31 | 06/30 | 09/30 | 12/31\n", Start());
        }

        [Fact]
        public void M3_F4_Update_OpensTheStoredSetupModalWithItsFrequencyLocked()
        {
            StartWith("TRIMESTERLY 04/30 08/31 12/31");
            // The argument 1 arrives as text and is converted to the action's parameter type; in
            // the modal the navigation bar prints no buttons.
            string l_sScreen = Do("onClickUpdateFixedChargeSetup 1");
            Assert.Contains(m_ADDView, l_sScreen);
            Assert.Contains("ddbFrequency: TRIMESTERLY (disabled)", l_sScreen);
            Assert.Contains("ebBillingThroughDate1: 04/30 (required)\nebBillingThroughDate2: 08/31 (required)\nebBillingThroughDate3: 12/31 (required)\n", l_sScreen);
            Assert.Contains("NvFixedCharges: \n", l_sScreen);
        }

        [Fact]
        public void F4_InfoViewer_ShowsTheSetupWithUpdateAndClose()
        {
            StartWith("ANNUALLY 12/31", "SEMI_ANNUALLY 06/30 12/31");
            // Opening the modify applet directly with key 2 gives Window mode and shows the second
            // stored row, SEMI_ANNUALLY.
            string l_sScreen = Start(m_MODIFYApplet, "2");
            Assert.Contains("(~/FixedChargesSetupModify.aspx, Window)", l_sScreen);
            Assert.Contains("NvFixedCharges: Update, Close\nddbFrequency: SEMI_ANNUALLY (disabled)", l_sScreen);
            Assert.Contains("ebBillingThroughDate1: 06/30 (required)\nebBillingThroughDate2: 12/31 (required)\n", l_sScreen);
        }

        [Fact]
        public void F5_SaveChanges_UpdatesTheRowThenClosesOrSaysSuccess()
        {
            StartWith("ANNUALLY 12/31", "SEMI_ANNUALLY 06/30 12/31");
            Do("onClickUpdateFixedChargeSetup 2", "ebBillingThroughDate1=05/31");
            Assert.Contains(m_LISTView, Do("OnSaveFixedChargeSetUp"));
            // The stored value carries the year prefix, so only its end is compared.
            Assert.EndsWith("-05-31", (string)Sql("SELECT BilledThroughDate1 FROM FixedChargesSetup WHERE FixChgSuKey = 2"));

            Start(m_MODIFYApplet, "2");
            string l_sScreen = Do("ebBillingThroughDate2=11/30", "OnSaveFixedChargeSetUp");
            Assert.Contains("! message box ERROR [Fixed Charges Setup]: The fixed charges setup was saved.", l_sScreen);
            Assert.EndsWith("-11-30", (string)Sql("SELECT BilledThroughDate2 FROM FixedChargesSetup WHERE FixChgSuKey = 2"));
        }

        [Fact]
        public void F6_NextAndPrevious_ShowThatSetupsDates()
        {
            StartWith("ANNUALLY 12/31", "ANNUALLY 06/30", "ANNUALLY 09/30");
            Start(m_MODIFYApplet, "2");
            // Each click passes a key and a flag as text; the trailing space ends the match at the
            // value itself.
            Assert.Contains("ebBillingThroughDate1: 09/30 ", Do("InfoNextButtonClicked 3 false"));
            Assert.Contains("ebBillingThroughDate1: 12/31 ", Do("InfoPreviousButtonClicked 1 false"));
        }

        [Fact]
        public void M4_Delete_RemovesTheSetupAndReloads()
        {
            StartWith("ANNUALLY 12/31", "MONTHLY");
            // Entering 1 in the grid selects the row with key 1 before the delete.
            string l_sScreen = Do("grdFixedChargeSetUp=1", "onClickDeleteFixedChargeSetup");
            Assert.Contains("grdFixedChargeSetUp: 1 rows\n  2 | MONTHLY\n", l_sScreen);
            Assert.Equal(1L, Count("FixedChargesSetup"));
        }

        [Theory]
        [InlineData("Account")]
        [InlineData("ServiceOption")]
        public void Delete_IsRefusedWhileBilledAtTheFrequency(string p_sTable)
        {
            StartWith("ANNUALLY 12/31");
            // A row billed at ANNUALLY in either table keeps the ANNUALLY setup from being
            // deleted.
            Sql("INSERT INTO " + p_sTable + " (FixedChargesFrequency) VALUES (@p0)", "ANNUALLY");
            string l_sScreen = Do("grdFixedChargeSetUp=1", "onClickDeleteFixedChargeSetup");
            Assert.Contains("! message box Information [Fixed Charges Setup]: The fixed charges setup cannot be deleted", l_sScreen);
            Assert.Contains("  1 | ANNUALLY | 12/31\n", l_sScreen);
            Assert.Equal(1L, Count("FixedChargesSetup"));
        }

        [Fact]
        public void Save_IsRefusedWhileAShownBoxIsEmpty()
        {
            StartWith();
            // The empty second box gets the required message alone, without the format message.
            AddScreen("SEMI_ANNUALLY", "06/30");
            string l_sScreen = Do("OnSaveFixedChargeSetUp");
            Assert.Contains("! validation ebBillingThroughDate2: A value is required.", l_sScreen);
            Assert.DoesNotContain("Enter the billed through date", l_sScreen);
            Assert.Equal(0L, Count("FixedChargesSetup"));
        }

        [Fact]
        public void Save_IsRefusedForADateNotInMonthDayForm()
        {
            StartWith();
            // Both "3/31", which lacks the leading zero, and "02/30", a day February lacks, get
            // the format message.
            AddScreen("ANNUALLY", "3/31");
            Assert.Contains("! validation ebBillingThroughDate1: Enter the billed through date in the form MM/dd.", Do("OnSaveFixedChargeSetUp"));
            Assert.Contains("! validation ebBillingThroughDate1: Enter the billed through date in the form MM/dd.",
                Do("ebBillingThroughDate1=02/30", "OnSaveFixedChargeSetUp"));
            Assert.Equal(0L, Count("FixedChargesSetup"));
        }

        [Fact]
        public void Save_ChecksTheOrderOfTheDates()
        {
            StartWith();
            // 02/28 after 03/31 fails on box 2; later 08/31 after 09/30 fails on box 4, yet 01/31
            // as the last date is stored.
            AddScreen("QUARTERLY", "03/31", "02/28", "01/31", "12/31");
            Assert.Contains("! validation ebBillingThroughDate2: The billed through date must be later than the previous one.",
                Do("OnSaveFixedChargeSetUp"));
            Assert.Contains("! validation ebBillingThroughDate4: The last billed through date must be later",
                Do("ebBillingThroughDate2=06/30", "ebBillingThroughDate3=09/30", "ebBillingThroughDate4=08/31", "OnSaveFixedChargeSetUp"));
            Assert.Equal(0L, Count("FixedChargesSetup"));

            Assert.Contains("  1 | QUARTERLY | 03/31 | 06/30 | 09/30 | 01/31\n", Do("ebBillingThroughDate4=01/31", "OnSaveFixedChargeSetUp"));
        }

        [Fact]
        public void Save_IsRefusedForAFrequencyThatHasASetup()
        {
            StartWith("ANNUALLY 12/31");
            AddScreen("ANNUALLY", "06/30");
            string l_sScreen = Do("OnSaveFixedChargeSetUp");
            Assert.Contains("! message box ERROR [Fixed Charges Setup]: A fixed charges setup already exists for the selected frequency.", l_sScreen);
            Assert.Equal(1L, Count("FixedChargesSetup"));
        }

        [Fact]
        public void Save_TellsBoxesTenToTwelveFromBoxOne()
        {
            StartWith();
            // The IDs ebBillingThroughDate10 to 12 begin with the ID of box 1; the saved row shows
            // each of the twelve dates in its own place.
            AddScreen("MONTHLY", "01/31", "02/28", "03/31", "04/30", "05/31", "06/30", "07/31", "08/31", "09/30", "10/31", "11/30", "12/31");
            Assert.Contains("  1 | MONTHLY | 01/31 | 02/28 | 03/31 | 04/30 | 05/31 | 06/30 | 07/31 | 08/31 | 09/30 | 10/31 | 11/30 | 12/31\n",
                Do("OnSaveFixedChargeSetUp"));
        }
    }
}
