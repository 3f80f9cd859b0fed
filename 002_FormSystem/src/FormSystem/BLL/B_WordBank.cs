/*
 * Serves multi-language word lookups, alarm logs, configuration items and process configuration
 * through the XML word-bank layer D_WordBank_XML. The constructors create six data-layer objects,
 * each with the default connection or the same given connection string, and every method here
 * reads through d_WordBank_XML. Several lookups first test Mtd.MultiLanguageUseXml, the presence
 * of the word-bank and mapping files, or IfUseXmlWordBank before making their call. Exceptions are
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Common;
using FormSystem.DAL;

namespace FormSystem.BLL
{
    public class B_WordBank
    {
        private D_WordBank d_WordBank;  
        private D_WordBank_XML d_WordBank_XML;
        private DAL.AWS.D_Reports d_Reports;
        private DAL.AWS.D_Config d_Config;
        private FormSystem.DAL.AWS.D_Formula d_Formula;
    private  D_MainForm d_MainForm;

        /// <summary>
        /// All six objects are created here with their default constructors; the other constructor
        /// gives each of them the same connection string.
        /// </summary>
        public B_WordBank()
        {
            d_WordBank = new D_WordBank();
            d_WordBank_XML = new D_WordBank_XML();
            d_Reports = new DAL.AWS.D_Reports();
            d_Config = new DAL.AWS.D_Config();
            d_Formula = new DAL.AWS.D_Formula();
            d_MainForm = new D_MainForm();
        }

        public B_WordBank(string connectionString)
        {
            d_WordBank = new D_WordBank(connectionString);
            d_WordBank_XML = new D_WordBank_XML(connectionString);
            d_Reports = new DAL.AWS.D_Reports(connectionString);
            d_Config = new DAL.AWS.D_Config(connectionString);
            d_Formula= new FormSystem.DAL.AWS.D_Formula(connectionString);
            d_MainForm = new D_MainForm(connectionString);
        }
        /// <summary>
        /// str defaults to null and, like WordClassCode and TypeCode, is passed to GetWordsXml
        /// unchanged.
        /// </summary>
        public DataTable GetWords(string WordClassCode, int TypeCode, string str=null)
        {
            try
            {
                if (Mtd.MultiLanguageUseXml)//true
                {
                    if (System.IO.File.Exists(Mtd.filePathWordBank))//判断Xml文件是否存在  存在  调用对应对象
                      return  d_WordBank_XML.GetWordsXml(WordClassCode, TypeCode, str);
                }
               
                    return d_WordBank_XML.GetWordsXml(WordClassCode, TypeCode,str);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Both the mapping file and the word-bank file are checked here, whereas the other file
        /// checks in this class look only for the word-bank file.
        /// </summary>
        public DataTable GetMultiLanguageWords(string FormName)
        {
            try
            {
                if (Mtd.MultiLanguageUseXml)//true
                {
                    if (System.IO.File.Exists(Mtd.filePathMapping)
                        && System.IO.File.Exists(Mtd.filePathWordBank))//判断Xml文件是否存在  存在  调用对应对象
                        return d_WordBank_XML.GetMultiLanguageWords(FormName);       
                }

                return d_WordBank_XML.GetMultiLanguageWords(FormName);  
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The date range and alarm group go to GetAlarmLog as given; whether the bounds are
        /// inclusive is decided there.
        /// </summary>
        public DataTable GetAlarmLog(DateTime DateFrom, DateTime DateTo, string AlarmGroup)
        {
            try
            {
                if (Mtd.MultiLanguageUseXml)//true
                {
                    if (System.IO.File.Exists(Mtd.filePathWordBank))//判断Xml文件是否存在  存在  调用对应对象
                        return d_WordBank_XML.GetAlarmLog(DateFrom, DateTo, AlarmGroup);
                }

                    return d_WordBank_XML.GetAlarmLog(DateFrom, DateTo, AlarmGroup);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// IfUseXmlWordBank is asked again on every call; its answer is not stored in this class.
        /// </summary>
        public DataTable GetConfigItems(string IOGroup)
        {
            try
            {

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
        /// The id is passed on as a string, unaltered; no parsing happens at this layer.
        /// </summary>
        public DataTable GetProcessWordCode(string id)
        {
            try
            {
                return d_WordBank_XML.GetProcessWordCode(id);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the XML layer's word codes as a typed list of WordCodeModel, whereas most other
        /// lookups here return a DataTable.
        /// </summary>
        public List<FormSystem.Model.XML.WordCodeModel> GetWordCodeDetail()
        {
            try
            {
                return d_WordBank_XML.GetWordCodeDetail();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public List<FormSystem.Model.XML.WordCodeGroupModel> GetWordCodeGroupDetail()
        {
            try
            {
                return d_WordBank_XML.GetWordCodeGroupDetail();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
      
         
        /// <summary>
        /// GetLanguageTextByWordCode and GetWordCodeByLanguageText are opposite lookups: one maps a
        /// word code to text and the other maps text back to a code, and d_WordBank_XML answers
        /// both.
        /// </summary>
        public string GetLanguageTextByWordCode(string pWordCode)
        {
            try
            {
                return d_WordBank_XML.GetLanguageTextByWordCode(pWordCode);
            }
            catch
            {
                throw;
            }
        }

        public string GetWordCodeByLanguageText(string LanguageText)
        {
            try
            {
                return d_WordBank_XML.GetWordCodeByLanguageText(LanguageText);
            }
            catch
            {
                throw;
            }
        }

    }
}
