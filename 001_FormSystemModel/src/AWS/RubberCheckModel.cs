/*
 * Three boolean flags, all false by default. ExpirationDate here is a bool, not a date.
 */
namespace FormSystem.Model.AWS
{
    public class RubberCheckModel
    {
        public bool ExpirationDate { get; set; }

        public bool Rescan { get; set; }

        public bool BuckleWeight { get; set; }
    }
}
