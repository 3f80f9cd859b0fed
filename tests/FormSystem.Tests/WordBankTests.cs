/*
 * Tests of word bank lookups against seeded words. The text language comes from the static
 * Mtd.AppConfigList. The constructor and Dispose clear that list, so each test starts and ends
 * without a language entry. UseLanguage replaces the list with a single System/Language entry.
 * Texts checked without an en-US entry are the Chinese ones, and texts after UseLanguage("en-US")
 * are English.
 */
using System;
using System.Data;
using System.Linq;
using Common;
using FormSystem.BLL;
using FormSystem.BLL.AWS;
using FormSystem.Model;
using Xunit;

namespace FormSystem.Tests
{
    [Collection("db")]
    public class WordBankTests : IDisposable
    {
        private readonly B_WordBank wordBank = new B_WordBank(Db.ConnectionString);

        public WordBankTests()
        {
            Mtd.AppConfigList.Clear();
        }

        public void Dispose()
        {
            Mtd.AppConfigList.Clear();
        }

        /// <summary>
        /// Clearing first leaves exactly one language entry, whatever an earlier call added.
        /// </summary>
        private static void UseLanguage(string language)
        {
            Mtd.AppConfigList.Clear();
            Mtd.AppConfigList.Add(new AppConfigModel { GroupCode = "System", ConfigItem = "Language", ConfigValue = language });
        }

        [Fact]
        public void GetWords_GivesTheWordsOfTheClassAndType()
        {
            // Class Alarm, type 1 gives W5001 and W5002 in that order. W5003, which the Alarm
            // group also holds, is left out.
            DataTable dt = wordBank.GetWords("Alarm", 1);
            Assert.Equal(new[] { "W5001", "W5002" }, dt.Rows.Cast<DataRow>().Select(r => r["WordCode"].ToString()));

            UseLanguage("en-US");
            // The third argument filters on the text, and "stock" matches exactly one English
            // word.
            DataTable found = wordBank.GetWords("Alarm", 1, "stock");
            Assert.Equal("Bucket stock low", found.Rows.Cast<DataRow>().Single()["LanguageText"]);
        }

        [Fact]
        public void GetMultiLanguageWords_GivesTheFormsControlsInTheLanguageInUse()
        {
            // Loads the app configuration into Mtd.AppConfigList before the form lookup.
            // FrmFormula has three control rows.
            new B_AppConfig(Db.ConnectionString).GetAppConfigList();
            DataTable zh = wordBank.GetMultiLanguageWords("FrmFormula");
            Assert.Equal(3, zh.Rows.Count);
            Assert.Equal("配方编码", zh.Select("ControlName = 'lblFormulaCode'")[0]["LanguageText"]);

            UseLanguage("en-US");
            Assert.Equal("Recipe code", wordBank.GetMultiLanguageWords("FrmFormula").Select("ControlName = 'lblFormulaCode'")[0]["LanguageText"]);
            // An unknown form gives an empty table.
            Assert.Empty(wordBank.GetMultiLanguageWords("NoSuchForm").Rows);
        }

        [Fact]
        public void TextAndCodeLookups_AreEachOthersInverse_AndUnknownGivesEmpty()
        {
            // Each lookup reverses the other. Unknown inputs give an empty string rather than
            // null.
            string text = wordBank.GetLanguageTextByWordCode("W0031");
            Assert.Equal("配方名称", text);
            Assert.Equal("W0031", wordBank.GetWordCodeByLanguageText(text));

            Assert.Equal("", wordBank.GetLanguageTextByWordCode("W9999"));
            Assert.Equal("", wordBank.GetWordCodeByLanguageText("no such text"));
        }

        [Fact]
        public void WordCodeLists_GiveEveryCodeOnceAndEachGroupWithItsCodes()
        {
            // Every code appears once. The group sizes add up to the same count, so each code sits
            // in exactly one group.
            var codes = wordBank.GetWordCodeDetail().Select(w => w.Code).ToList();
            Assert.Equal(codes.Distinct().Count(), codes.Count);
            Assert.Contains("W1238", codes);

            var groups = wordBank.GetWordCodeGroupDetail();
            Assert.Equal(codes.Count, groups.Sum(g => g.ListWordCodeModels.Count));
            Assert.Equal(new[] { "W5001", "W5002", "W5003" }, groups.Single(g => g.GroupName == "Alarm").ListWordCodeModels.Select(w => w.Code));
        }

        [Fact]
        public void ConfigItemsAndProcessConfig_ComeFromTheWordBank()
        {
            DataTable items = wordBank.GetConfigItems("Scale");
            Assert.Equal("秤数量", items.Select("ConfigItem = 'ScaleCount'")[0]["LanguageText"]);

            // The process config from the word bank has as many rows as the one from the formula
            // class.
            Assert.Equal(wordBank.GetProcessConfig().Rows.Count, new B_Formula(Db.ConnectionString).GetProcessConfig().Rows.Count);
            DataTable tree = new B_Formula(Db.ConnectionString).GetProcessWordCode("1");
            // Process 1's words come back as ids 101 to 105 in order, the first with the Chinese
            // text checked.
            Assert.Equal(new[] { 101, 102, 103, 104, 105 }, tree.Rows.Cast<DataRow>().Select(r => (int)r["ID"]));
            Assert.Equal("加胶", tree.Rows[0]["LanguageText"]);
        }

        [Fact]
        public void GetAlarmLog_GivesTheRangesAlarmsOfTheGroupWithTheirTexts()
        {
            string group = Db.Unique("G");
            DateTime t = new DateTime(2026, 3, 1, 8, 0, 0);
            FormSystem.BLL.B_MainForm main = new FormSystem.BLL.B_MainForm();
            // Of the three alarms, the second falls two days later, outside the window, and the
            // third is in another group. Only the first is returned, with its text taken from the
            // word bank and its work order.
            main.AddAlarmLog(new AlarmModel { AlarmGroup = group, AlarmCode = "W5001", AlarmTime = t, WorkOrderNo = "WO1", Batch = 2 });
            main.AddAlarmLog(new AlarmModel { AlarmGroup = group, AlarmCode = "W5002", AlarmTime = t.AddDays(2) });
            main.AddAlarmLog(new AlarmModel { AlarmGroup = "Other", AlarmCode = "W5003", AlarmTime = t });

            DataTable dt = wordBank.GetAlarmLog(t.AddHours(-1), t.AddDays(1), group);

            DataRow alarm = dt.Rows.Cast<DataRow>().Single();
            Assert.Equal("超差", alarm["AlarmText"]);
            Assert.Equal("WO1", alarm["WorkOrderNo"]);
        }
    }
}
