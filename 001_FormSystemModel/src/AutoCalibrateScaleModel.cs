namespace FormSystem.Model
{
    public class AutoCalibrateScaleModel
    {
    }
}
