using System;
using System.IO;
using MySqlConnector;
using VelroVik.Framework.Business;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace SmartClient.Tests
{
    /// <summary>
    /// The MariaDB database that database.sh set up, reloaded with the sample data.
    /// </summary>
    public static class Database
    {
        public const string ConnectionString = "Server=127.0.0.1;Database=smartclient;User ID=smartclient;Password=smartclient;AllowUserVariables=true";

        public static void Reload()
        {
            Execute(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../002_MivenixMappings/Database/SampleData.sql")));
        }

        /// <summary>
        /// Leaves nothing pending: no flagged configuration node, shipment or status.
        /// </summary>
        public static void MarkAllUploaded()
        {
            Execute("UPDATE ConfigTree SET ctr_doUpload = 0; UPDATE Shipment SET shi_dateUploaded = shi_dateModified; UPDATE ShipmentStatus SET shs_doUpload = 0");
        }

        public static void Execute(string sql)
        {
            using (MySqlConnection connection = new MySqlConnection(ConnectionString))
            {
                connection.Open();
                new MySqlCommand(sql, connection).ExecuteNonQuery();
            }
        }

        public static object Scalar(string sql)
        {
            using (MySqlConnection connection = new MySqlConnection(ConnectionString))
            {
                connection.Open();
                return new MySqlCommand(sql, connection).ExecuteScalar();
            }
        }

        /// <summary>
        /// Runs the flow in a business flow of a manager on the sample database, as DataSource does.
        /// </summary>
        public static void Flow(BusinessFlowDelegate flow)
        {
            new ProcessManager(ConnectionString).ExecuteBusinessFlow(flow);
        }
    }
}
