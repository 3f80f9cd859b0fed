namespace FormSystem.Model
{
    public class AlarmModel
    {
    }
}
