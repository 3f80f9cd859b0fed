namespace FormSystem.DAL
{
    /// <summary>
    /// The database word bank. B_WordBank builds it, but every lookup goes through D_WordBank_XML.
    /// </summary>
    public class D_WordBank : DalBase
    {
        public D_WordBank()
        {
        }

        public D_WordBank(string connectionString)
            : base(connectionString)
        {
        }
    }
}
