namespace FormSystem.Model
{
    public class GroupsModel
    {
    }
}
