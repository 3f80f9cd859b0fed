/*
 * Fetches multilingual words, alarm-log entries, configuration items, program variable definitions
 * and word-code lists for the UI. Every query method shown reads through d_WordBank_XML. Where a
 * method first tests Mtd.MultiLanguageUseXml, file existence or IfUseXmlWordBank, every branch
 * makes the same call, so the result does not depend on those tests. The constructors build six
 * data-access objects; with the dictionary constructor they all share one connection string and
 * one database IP.
 */
using System;
using System.Data;
using AutoScale.DAL;
using Common;
using System.IO;
using System.Collections.Generic;

namespace AutoScale.BLL
{
    public class B_WordBank
    {
        AutoScale.DAL.D_WordBank d_WordBank;
        AutoScale.DAL.D_WordBank_XML d_WordBank_XML;
        AutoScale.DAL.AWS.D_Reports d_Reports;
        AutoScale.DAL.AWS.D_Config d_Config;
        AutoScale.DAL.AWS.D_Formula d_Formula;
        AutoScale.DAL.D_MainForm d_MainForm;

        public B_WordBank()
        {
            d_WordBank = new D_WordBank();
            d_WordBank_XML = new D_WordBank_XML();
            d_Reports = new AutoScale.DAL.AWS.D_Reports();
            d_Config = new AutoScale.DAL.AWS.D_Config();
            d_Formula = new AutoScale.DAL.AWS.D_Formula();
            d_MainForm = new D_MainForm();
        }
        public B_WordBank(System.Collections.Generic.Dictionary<string, string> dicConfig)
        {
            // None of the six fields is created unless both keys are present. If either key is
            // missing, all six stay null.
            if (dicConfig.ContainsKey("connstring") && dicConfig.ContainsKey("DBIP"))
            {
                d_WordBank = new D_WordBank(dicConfig["connstring"], dicConfig["DBIP"]);
                d_WordBank_XML = new D_WordBank_XML(dicConfig["connstring"], dicConfig["DBIP"]);
                d_Reports = new AutoScale.DAL.AWS.D_Reports(dicConfig["connstring"], dicConfig["DBIP"]);
                d_Config = new AutoScale.DAL.AWS.D_Config(dicConfig["connstring"], dicConfig["DBIP"]);
                d_Formula = new AutoScale.DAL.AWS.D_Formula(dicConfig["connstring"], dicConfig["DBIP"]);
                d_MainForm = new D_MainForm(dicConfig["connstring"], dicConfig["DBIP"]);
            }
        }

        #region 访问Xml文件
        /// <summary>
        /// 按类别取多语言词汇
        /// </summary>
        public DataTable GetWords(string WordClassCode, int TypeCode, string str = null)
        {
            try
            {
                if (Common.Mtd.MultiLanguageUseXml)
                {
                    if (File.Exists(Common.Mtd.filePathWordBank))
                    {
                        // str defaults to null and is passed on unchanged together with
                        // WordClassCode and TypeCode. Any filtering they cause happens in
                        // GetWordsXml.
                        return d_WordBank_XML.GetWordsXml(WordClassCode, TypeCode, str);
                    }
                    else
                    {
                        return d_WordBank_XML.GetWordsXml(WordClassCode, TypeCode, str);
                    }
                }
                else
                {
                    return d_WordBank_XML.GetWordsXml(WordClassCode, TypeCode, str);
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 按窗体名字取多语言词汇
        /// </summary>
        public DataTable GetMultiLanguageWords(string FormName)
        {
            try
            {
                if (Common.Mtd.MultiLanguageUseXml)
                {
                    // This test requires both the mapping file and the word-bank file, whereas
                    // GetWords checks only the word-bank file. In every case
                    // GetMultiLanguageWords(FormName) is called.
                    if (File.Exists(Common.Mtd.filePathMapping) && File.Exists(Common.Mtd.filePathWordBank))
                    {
                        return d_WordBank_XML.GetMultiLanguageWords(FormName);
                    }
                    else
                    {
                        return d_WordBank_XML.GetMultiLanguageWords(FormName);
                    }
                }
                else
                {
                    return d_WordBank_XML.GetMultiLanguageWords(FormName);
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 从Xml中获取报警信息
        /// </summary>
        /// <param name="DateFrom"></param>
        /// <param name="DateTo"></param>
        /// <param name="AlarmGroup"></param>
        /// <returns></returns>
        public DataTable GetAlarmLog(DateTime DateFrom, DateTime DateTo, string AlarmGroup)
        {
            try
            {
                if (Common.Mtd.MultiLanguageUseXml)
                {
                    if (File.Exists(Common.Mtd.filePathWordBank))
                    {
                        // DateFrom, DateTo and AlarmGroup are forwarded unchanged. Whether the
                        // date bounds are inclusive is decided in D_WordBank_XML.
                        return d_WordBank_XML.GetAlarmLog(DateFrom, DateTo, AlarmGroup);
                    }
                    else
                    {
                        return d_WordBank_XML.GetAlarmLog(DateFrom, DateTo, AlarmGroup);
                    }
                }
                else
                {
                    return d_WordBank_XML.GetAlarmLog(DateFrom, DateTo, AlarmGroup);
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 从Xml中获取配置信息
        /// </summary>
        /// <param name="IOGroup"></param>
        /// <returns></returns>
        public DataTable GetConfigItems(string IOGroup)
        {
            try
            {
                // IfUseXmlWordBank is still called before the shared call, so any effect it has
                // happens on every request.
                if (d_WordBank_XML.IfUseXmlWordBank())
                {
                    return d_WordBank_XML.GetConfigItems(IOGroup);
                }
                else
                {
                    return d_WordBank_XML.GetConfigItems(IOGroup);
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 程序中代码变量定义
        /// </summary>
        public DataTable GetProcessConfig()
        {
            try
            {
                if (d_WordBank_XML.IfUseXmlWordBank())
                {
                    return d_WordBank_XML.GetProcessConfig();
                }
                else
                {
                    return d_WordBank_XML.GetProcessConfig();
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 程序中代码变量定义  根据id查询
        /// </summary>
        public DataTable GetProcessWordCode(string id)
        {
            try
            {
                // The id is passed on as text; it is not parsed or checked here.
                return d_WordBank_XML.GetProcessWordCode(id);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 词汇编码明细
        /// </summary>
        public System.Collections.Generic.List<Model.XML.WordCodeModel> GetWordCodeDetail()
        {
            try
            {
                // Unlike the other queries in this class, this returns a typed list of
                // WordCodeModel rather than a DataTable.
                return d_WordBank_XML.GetWordCodeDetail();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 词汇编码组
        /// </summary>
        public System.Collections.Generic.List<Model.XML.WordCodeGroupModel> GetWordCodeGroupDetail()
        {
            try
            {
                // This also returns a typed list, here of WordCodeGroupModel, straight from
                // D_WordBank_XML.
                return d_WordBank_XML.GetWordCodeGroupDetail();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 通过词汇编码查询词汇
        /// </summary>
        /// <param name="pWordCode"></param>
        /// <returns></returns>
        public string GetLanguageTextByWordCode(string pWordCode)
        {
            try
            {
                // Maps a word code to its text. GetWordCodeByLanguageText below does the reverse
                // lookup, and both directions go to D_WordBank_XML.
                return d_WordBank_XML.GetLanguageTextByWordCode(pWordCode);
            }
            catch
            {
                throw;
            }
        }
        public void test()
        {
           
        }
        /// <summary>
        /// 通过词汇行来查词汇编码
        /// </summary>
        /// <param name="LanguageText"></param>
        /// <returns></returns>
        public string GetWordCodeByLanguageText(string LanguageText)
        {
            try
            {
                // If several codes share the same text, D_WordBank_XML decides which code comes
                // back.
                return d_WordBank_XML.GetWordCodeByLanguageText(LanguageText);
            }
            catch
            {
                throw;
            }
        }
        #endregion
    }
}
