namespace FormSystem.Model
{
    public class TRS_StepData
    {
    }
}
