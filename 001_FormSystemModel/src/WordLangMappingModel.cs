namespace FormSystem.Model
{
    /// <summary>
    /// 作用：单词控件映射
    /// 使用说明：
    /// 1：窗体加载时，统一赋值
    /// 2："[" + FormName + "-" + ControlName + "]"
    /// </summary>
    public class WordLangMappingModel
    {
        /// <summary>
        /// 窗体名称
        /// </summary>
        public string FormName { get; set; }
        /// <summary>
        /// 控件名称
        /// </summary>
        public string ControlName { get; set; }
        
        /// <summary>
        /// 单词标记-对应Word_Code_Model表
        /// </summary>
        public string WordCode { get; set; }
    }
}
