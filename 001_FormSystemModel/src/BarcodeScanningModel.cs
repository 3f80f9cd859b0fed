namespace FormSystem.Model
{
    public class BarcodeScanningModel
    {
    }
}
