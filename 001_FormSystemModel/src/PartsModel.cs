namespace FormSystem.Model
{
    /// <summary>
    /// A material (part): its number, name and class.
    /// </summary>
    public class PartsModel
    {
        public string PartNo { get; set; }
        public string PartName { get; set; }
        public string PartClass { get; set; }
    }
}
