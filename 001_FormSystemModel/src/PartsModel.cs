namespace FormSystem.Model
{
    public class PartsModel
    {
    }
}
