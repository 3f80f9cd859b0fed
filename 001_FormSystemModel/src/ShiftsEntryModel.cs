namespace FormSystem.Model
{
    public class ShiftsEntryModel
    {
    }
}
