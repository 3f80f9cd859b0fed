using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Common;
using FormSystem.Model;
using FormSystem.Model.XML;

namespace FormSystem.DAL
{
    /// <summary>
    /// The word bank in the XML files behind Mtd.filePathWordBank and Mtd.filePathMapping. Texts
    /// are given in the language in use: the "Language" setting of Mtd.AppConfigList, else zh-CN.
    /// </summary>
    public class D_WordBank_XML : DalBase
    {
        public const string DefaultLanguage = "zh-CN";

        public D_WordBank_XML()
        {
        }

        public D_WordBank_XML(string connectionString)
            : base(connectionString)
        {
        }

        public static string LanguageInUse
        {
            get
            {
                AppConfigModel setting = Mtd.AppConfigList.FirstOrDefault(c => c.ConfigItem == "Language" && !string.IsNullOrEmpty(c.ConfigValue));
                return setting == null ? DefaultLanguage : setting.ConfigValue;
            }
        }

        private static XElement WordBank()
        {
            return XDocument.Load(Mtd.filePathWordBank).Root;
        }

        private static string Text(XElement word, string language)
        {
            return word.Elements("Text").Where(t => (string)t.Attribute("Lang") == language).Select(t => t.Value).FirstOrDefault() ?? "";
        }

        /// <summary>
        /// Every word code with its text in that language.
        /// </summary>
        public static Dictionary<string, string> Texts(string language)
        {
            Dictionary<string, string> texts = new Dictionary<string, string>();
            foreach (XElement word in WordBank().Descendants("Word"))
                texts[(string)word.Attribute("Code")] = Text(word, language);
            return texts;
        }

        /// <summary>
        /// The text of each entry of the process configuration (by its ID) in that language.
        /// </summary>
        public static Dictionary<int, string> ProcessTexts(string language)
        {
            Dictionary<string, string> texts = Texts(language);
            return WordBank().Elements("ProcessConfig").Elements("Process").ToDictionary(p => (int)p.Attribute("ID"), p => TextOf(texts, (string)p.Attribute("WordCode")));
        }

        private static string TextOf(Dictionary<string, string> texts, string code)
        {
            string text;
            return code != null && texts.TryGetValue(code, out text) ? text : "";
        }

        /// <summary>
        /// The alarms of that time range and group (every group when it is empty), each with its
        /// text from the word bank.
        /// </summary>
        public DataTable GetAlarmLog(DateTime DateFrom, DateTime DateTo, string AlarmGroup)
        {
            DataTable dt = Query("SELECT id, WorkOrderNo, Batch, AlarmGroup, AlarmCode, AlarmTime FROM AlarmLog " +
                "WHERE AlarmTime BETWEEN @DateFrom AND @DateTo AND (@AlarmGroup = '' OR AlarmGroup = @AlarmGroup) ORDER BY AlarmTime, id",
                P("@DateFrom", DateFrom), P("@DateTo", DateTo), P("@AlarmGroup", AlarmGroup ?? ""));
            return AddAlarmTexts(dt);
        }

        /// <summary>
        /// Adds to alarm rows the column AlarmText: each AlarmCode's text in the language in use.
        /// </summary>
        internal static DataTable AddAlarmTexts(DataTable dt)
        {
            Dictionary<string, string> texts = Texts(LanguageInUse);
            dt.Columns.Add("AlarmText");
            foreach (DataRow dr in dt.Rows)
                dr["AlarmText"] = TextOf(texts, dr["AlarmCode"].ToString());
            return dt;
        }

        /// <summary>
        /// The configuration items of the IOGroup, each with its text.
        /// </summary>
        public DataTable GetConfigItems(string IOGroup)
        {
            Dictionary<string, string> texts = Texts(LanguageInUse);
            DataTable dt = new DataTable("ConfigItems");
            dt.Columns.Add("IOGroup");
            dt.Columns.Add("ConfigItem");
            dt.Columns.Add("WordCode");
            dt.Columns.Add("LanguageText");
            foreach (XElement item in WordBank().Elements("ConfigItems").Elements("Item").Where(i => (string)i.Attribute("IOGroup") == IOGroup))
                dt.Rows.Add(IOGroup, (string)item.Attribute("ConfigItem"), (string)item.Attribute("WordCode"), TextOf(texts, (string)item.Attribute("WordCode")));
            return dt;
        }

        /// <summary>
        /// The text of the code in the language in use; empty for an unknown code.
        /// </summary>
        public string GetLanguageTextByWordCode(string pWordCode)
        {
            return TextOf(Texts(LanguageInUse), pWordCode);
        }

        /// <summary>
        /// Each mapped control of the form with its text in the language in use.
        /// </summary>
        public DataTable GetMultiLanguageWords(string FormName)
        {
            Dictionary<string, string> texts = Texts(LanguageInUse);
            DataTable dt = new DataTable("Words");
            dt.Columns.Add("FormName");
            dt.Columns.Add("ControlName");
            dt.Columns.Add("WordCode");
            dt.Columns.Add("LanguageText");
            foreach (XElement m in XDocument.Load(Mtd.filePathMapping).Root.Elements("Mapping").Where(m => (string)m.Attribute("FormName") == FormName))
                dt.Rows.Add(FormName, (string)m.Attribute("ControlName"), (string)m.Attribute("WordCode"), TextOf(texts, (string)m.Attribute("WordCode")));
            return dt;
        }

        /// <summary>
        /// The process library: every entry, with its parent and its text.
        /// </summary>
        public DataTable GetProcessConfig()
        {
            return ProcessConfig(p => true);
        }

        /// <summary>
        /// The process tree under one configuration: the entries whose parent is that id.
        /// </summary>
        public DataTable GetProcessWordCode(string id)
        {
            return ProcessConfig(p => (string)p.Attribute("ParentID") == id);
        }

        private DataTable ProcessConfig(Func<XElement, bool> filter)
        {
            Dictionary<string, string> texts = Texts(LanguageInUse);
            DataTable dt = new DataTable("ProcessConfig");
            dt.Columns.Add("ID", typeof(int));
            dt.Columns.Add("ParentID", typeof(int));
            dt.Columns.Add("SN", typeof(int));
            dt.Columns.Add("WordCode");
            dt.Columns.Add("LanguageText");
            foreach (XElement p in WordBank().Elements("ProcessConfig").Elements("Process").Where(filter))
                dt.Rows.Add((int)p.Attribute("ID"), (int)p.Attribute("ParentID"), (int)p.Attribute("SN"), (string)p.Attribute("WordCode"), TextOf(texts, (string)p.Attribute("WordCode")));
            return dt;
        }

        /// <summary>
        /// The code whose text in the language in use is that text; empty when none is.
        /// </summary>
        public string GetWordCodeByLanguageText(string LanguageText)
        {
            return Texts(LanguageInUse).Where(t => t.Value == LanguageText).Select(t => t.Key).FirstOrDefault() ?? "";
        }

        /// <summary>
        /// Every code once, with its text in the language in use.
        /// </summary>
        public List<WordCodeModel> GetWordCodeDetail()
        {
            return WordBank().Descendants("Word").Select(w => Model(w, LanguageInUse)).ToList();
        }

        private static WordCodeModel Model(XElement word, string language)
        {
            return new WordCodeModel { Code = (string)word.Attribute("Code"), LanguageCode = language, LanguageText = Text(word, language) };
        }

        /// <summary>
        /// Each group with its codes.
        /// </summary>
        public List<WordCodeGroupModel> GetWordCodeGroupDetail()
        {
            string language = LanguageInUse;
            return WordBank().Elements("Group").Select(g => new WordCodeGroupModel
            {
                GroupName = (string)g.Attribute("Name"),
                ListWordCodeModels = g.Elements("Word").Select(w => Model(w, language)).ToList()
            }).ToList();
        }

        /// <summary>
        /// The words of the class and type, with their texts; str, when given, keeps only the
        /// texts that hold it.
        /// </summary>
        public DataTable GetWordsXml(string WordClassCode, int TypeCode, string str)
        {
            string language = LanguageInUse;
            DataTable dt = new DataTable("Words");
            dt.Columns.Add("WordCode");
            dt.Columns.Add("LanguageText");
            foreach (XElement w in WordBank().Descendants("Word").Where(w => (string)w.Attribute("Class") == WordClassCode && (int)w.Attribute("Type") == TypeCode))
            {
                string text = Text(w, language);
                if (string.IsNullOrEmpty(str) || text.Contains(str))
                    dt.Rows.Add((string)w.Attribute("Code"), text);
            }
            return dt;
        }

        /// <summary>
        /// Whether the word-bank file is there.
        /// </summary>
        public bool IfUseXmlWordBank()
        {
            return File.Exists(Mtd.filePathWordBank);
        }
    }
}
