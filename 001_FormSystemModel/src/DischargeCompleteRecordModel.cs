namespace FormSystem.Model
{
    public class DischargeCompleteRecordModel
    {
    }
}
