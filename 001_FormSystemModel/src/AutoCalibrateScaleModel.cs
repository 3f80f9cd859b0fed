using System;

namespace FormSystem.Model
{
    /// <summary>
    /// One scale calibration: the standard weight put on the scale, what it read, and its state.
    /// </summary>
    public class AutoCalibrateScaleModel
    {
        public int ScaleNo { get; set; }
        public string CalibrateType { get; set; }
        public decimal StandardWeight { get; set; }
        public decimal ActualWeight { get; set; }
        public CalibrateStateEnum CalibrateState { get; set; } = CalibrateStateEnum.UnCalibrate;
        public DateTime CalibrateTime { get; set; } = DateTime.Now;
    }
}
