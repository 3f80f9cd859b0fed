namespace FormSystem.Model
{
    public class TRS_Parameter
    {
    }
}
