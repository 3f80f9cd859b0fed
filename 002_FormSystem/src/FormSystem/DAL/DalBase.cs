using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Windows.Forms;
using MySqlConnector;

namespace FormSystem.DAL
{
    /// <summary>
    /// Shared base of the data layer: the connection and the query helpers. The parameterless
    /// constructor takes the connection string named "FormSystem" from the program's config file.
    /// </summary>
    public abstract class DalBase
    {
        public const string DefaultConnectionName = "FormSystem";

        protected readonly string ConnectionString;

        protected DalBase()
            : this(ConnectionStringOf(DefaultConnectionName))
        {
        }

        protected DalBase(string connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>
        /// The connection string of that name in the config file; an error names a missing one.
        /// </summary>
        protected static string ConnectionStringOf(string name)
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[name];
            if (settings == null)
                throw new ConfigurationErrorsException("No connection string named '" + name + "' in the config file.");
            return settings.ConnectionString;
        }

        protected MySqlConnection Open()
        {
            MySqlConnection conn = new MySqlConnection(ConnectionString);
            conn.Open();
            return conn;
        }

        /// <summary>
        /// A parameter; null becomes DBNull.
        /// </summary>
        protected static MySqlParameter P(string name, object value)
        {
            return new MySqlParameter(name, value ?? DBNull.Value);
        }

        /// <summary>
        /// "@name0, @name1, ..." for an IN (...) list, each value added to ps; "NULL" for no value,
        /// so that the list matches nothing.
        /// </summary>
        protected static string InList(string name, IEnumerable<object> values, List<MySqlParameter> ps)
        {
            List<string> names = new List<string>();
            foreach (object value in values)
            {
                names.Add("@" + name + names.Count);
                ps.Add(P(names[names.Count - 1], value));
            }
            return names.Count == 0 ? "NULL" : string.Join(", ", names);
        }

        private static MySqlCommand Command(MySqlConnection conn, MySqlTransaction tran, string sql, MySqlParameter[] ps)
        {
            MySqlCommand cmd = new MySqlCommand(sql, conn, tran);
            cmd.Parameters.AddRange(ps);
            return cmd;
        }

        protected DataTable Query(string sql, params MySqlParameter[] ps)
        {
            using (MySqlConnection conn = Open())
            using (MySqlDataAdapter da = new MySqlDataAdapter(Command(conn, null, sql, ps)))
            {
                DataTable dt = new DataTable();
                da.Fill(dt);
                return dt;
            }
        }

        protected DataSet QuerySet(string sql, params MySqlParameter[] ps)
        {
            using (MySqlConnection conn = Open())
            using (MySqlDataAdapter da = new MySqlDataAdapter(Command(conn, null, sql, ps)))
            {
                DataSet ds = new DataSet();
                da.Fill(ds);
                return ds;
            }
        }

        protected int Execute(string sql, params MySqlParameter[] ps)
        {
            using (MySqlConnection conn = Open())
            using (MySqlCommand cmd = Command(conn, null, sql, ps))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        protected object Scalar(string sql, params MySqlParameter[] ps)
        {
            using (MySqlConnection conn = Open())
            using (MySqlCommand cmd = Command(conn, null, sql, ps))
            {
                object o = cmd.ExecuteScalar();
                return o == DBNull.Value ? null : o;
            }
        }

        protected bool Exists(string sql, params MySqlParameter[] ps)
        {
            return Scalar(sql, ps) != null;
        }

        /// <summary>
        /// Runs the work in one transaction: committed when it returns, rolled back when it throws.
        /// The work runs its statements through the Execute function it is handed.
        /// </summary>
        protected void InTransaction(Action<Func<string, MySqlParameter[], int>> work)
        {
            using (MySqlConnection conn = Open())
            using (MySqlTransaction tran = conn.BeginTransaction())
            {
                work((sql, ps) =>
                {
                    using (MySqlCommand cmd = Command(conn, tran, sql, ps))
                        return cmd.ExecuteNonQuery();
                });
                tran.Commit();
            }
        }

        /// <summary>
        /// Ends the grid's edit, so that the table it shows holds what was typed.
        /// </summary>
        protected static void EndEdit(DataGridView dgv)
        {
            if (dgv == null)
                return;
            dgv.EndEdit();
            if (dgv.BindingContext != null && dgv.DataSource != null)
                ((CurrencyManager)dgv.BindingContext[dgv.DataSource, dgv.DataMember]).EndCurrentEdit();
        }

        /// <summary>
        /// Ends the grid's edit and writes the table's changes back to the table that selectSql
        /// reads (its key must be among the columns).
        /// </summary>
        protected void SaveTable(DataTable dt, DataGridView dgv, string selectSql)
        {
            EndEdit(dgv);
            using (MySqlConnection conn = Open())
            using (MySqlDataAdapter da = new MySqlDataAdapter(selectSql, conn))
            using (MySqlCommandBuilder cb = new MySqlCommandBuilder(da))
            {
                da.Update(dt);
            }
        }
    }
}
