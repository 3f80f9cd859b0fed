namespace FormSystem.Model
{
    /// <summary>
    /// A shift scheme; its entries are the shifts of a day. One scheme is the default; only
    /// schemes in effect count for the current shift.
    /// </summary>
    public class ShiftsModel
    {
        public string ShiftGuid { get; set; }
        public string ShiftNo { get; set; }
        public string ShiftName { get; set; }
        public bool IsDefault { get; set; }
        public bool IsEffect { get; set; }
    }
}
