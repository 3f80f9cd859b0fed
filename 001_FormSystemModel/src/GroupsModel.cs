namespace FormSystem.Model
{
    /// <summary>
    /// A crew: its number and name.
    /// </summary>
    public class GroupsModel
    {
        public string GroupNo { get; set; }
        public string GroupName { get; set; }
    }
}
