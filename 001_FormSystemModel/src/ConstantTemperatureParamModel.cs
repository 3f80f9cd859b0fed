namespace FormSystem.Model
{
    /// <summary>
    /// A recipe's constant-temperature mixing: the temperature held, for how long (s), and the
    /// rotor speed range that holds it.
    /// </summary>
    public class ConstantTemperatureParamModel
    {
        public string FormulaGUID { get; set; }
        public decimal? ConstantTemperature { get; set; }
        public int? ConstantTime { get; set; }
        public decimal? MinRotateSpeed { get; set; }
        public decimal? MaxRotateSpeed { get; set; }
    }
}
