/*
 * The shared fixture of the "db" test collection, with helpers for unique tags and direct scalar
 * queries.
 */
using System;
using System.Configuration;
using FormSystem.BLL;
using MySqlConnector;
using Xunit;

namespace FormSystem.Tests
{
    /// <summary>
    /// The test database: created once, through B_Common.CreateProcessDataBase, from the
    /// connection string that App.config names. Scalar reads back what no BLL call returns.
    /// </summary>
    public class Db
    {
        public static readonly string ConnectionString = ConfigurationManager.ConnectionStrings["FormSystem"].ConnectionString;

        /// <summary>
        /// Lazy runs the creation once, on first use, and caches the result, so later fixtures see
        /// the same true or false.
        /// </summary>
        private static readonly Lazy<bool> created = new Lazy<bool>(() =>
            new B_Common(ConnectionString).CreateProcessDataBase(new MySqlConnectionStringBuilder(ConnectionString).Database));

        public Db()
        {
            // A failed creation makes every test in the collection fail here.
            Assert.True(created.Value);
        }

        public static string Unique(string prefix)
        {
            // Ten hex digits of a new GUID; format "N" drops the hyphens.
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        public static object Scalar(string sql, params MySqlParameter[] ps)
        {
            using (MySqlConnection conn = new MySqlConnection(ConnectionString))
            using (MySqlCommand cmd = new MySqlCommand(sql, conn))
            {
                conn.Open();
                cmd.Parameters.AddRange(ps);
                // Each call opens its own connection and returns the first column of the first
                // row.
                return cmd.ExecuteScalar();
            }
        }
    }

    [CollectionDefinition("db")]
    public class DbCollection : ICollectionFixture<Db>
    {
    }
}
