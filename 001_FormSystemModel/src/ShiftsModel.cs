namespace FormSystem.Model
{
    public class ShiftsModel
    {
    }
}
