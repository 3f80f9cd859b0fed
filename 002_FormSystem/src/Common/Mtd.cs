using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using FormSystem.Model;

namespace Common
{
    /// <summary>
    /// The program's shared settings and small checks. The flags are plain static settings that
    /// default to off; the XML paths point into the program's folder.
    /// </summary>
    public class Mtd
    {
        public static List<AppConfigModel> AppConfigList = new List<AppConfigModel>();

        /// <summary>
        /// The operator written into operation logs.
        /// </summary>
        public static string UserName = string.Empty;

        public static bool RubberScaleExist = false;

        /// <summary>
        /// True when an MES server is there to upload to.
        /// </summary>
        public static bool MESExist = false;

        public static bool MultiLanguageUseXml = false;

        public static string filePathWordBank = AppDomain.CurrentDomain.BaseDirectory + "XML\\WordBank.xml";

        public static string filePathMapping = AppDomain.CurrentDomain.BaseDirectory + "XML\\WordMapping.xml";

        public static string FilePathSystemparameters = AppDomain.CurrentDomain.BaseDirectory + "XML\\SystemParameters.xml";

        /// <summary>
        /// A decimal number such as 12, 0.5 or -3.25.
        /// </summary>
        public bool isFloat(string str)
        {
            return str != null && Regex.IsMatch(str, @"^-?\d+(\.\d+)?$");
        }

        /// <summary>
        /// A whole number above zero.
        /// </summary>
        public bool isPosNum(string str)
        {
            return str != null && Regex.IsMatch(str, @"^0*[1-9]\d*$");
        }

        /// <summary>
        /// Letters and digits only.
        /// </summary>
        public bool isRegularWords(string str)
        {
            return str != null && Regex.IsMatch(str, @"^[A-Za-z0-9]+$");
        }
    }
}
