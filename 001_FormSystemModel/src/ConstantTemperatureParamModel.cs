namespace FormSystem.Model
{
    public class ConstantTemperatureParamModel
    {
    }
}
