namespace FormSystem.Model
{
    /// <summary>
    /// 校验状态:1：未校验，2：校验中，3：校验完成
    /// </summary>
    public enum CalibrateStateEnum
    {
        UnCalibrate = 1,//未校验
        Calibrateing = 2,//校验中
        CalibrateComplete = 3,//校验完成
    }
}
