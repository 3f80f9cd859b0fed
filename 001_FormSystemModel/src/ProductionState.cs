namespace FormSystem.Model
{
    /// <summary>
    /// 生产状态:0：开始，1：批次更新，2：结束
    /// </summary>
    public enum ProductionState
    {
        ProStart = 0,//开始
        ProBatchUpt = 1,//批次更新
        ProEnd = 2,//结束
    }
}
