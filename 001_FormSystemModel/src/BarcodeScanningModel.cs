using System;

namespace FormSystem.Model
{
    /// <summary>
    /// A scanned barcode with its material, and one bucket that holds that material (none when no
    /// bucket does).
    /// </summary>
    public class BarcodeScanningModel
    {
        public string Barcode { get; set; }
        public string MaterialNo { get; set; }
        public string PartName { get; set; }
        public decimal? Weight { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public int? BucketID { get; set; }
        public int? AreaNo { get; set; }
        public string BucketNo { get; set; }
    }
}
