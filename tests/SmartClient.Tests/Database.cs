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
            Execute(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../Mivenix.Mappings/Database/SampleData.sql")));
        }

        /// <summary>
        /// Leaves nothing pending: no flagged configuration node, shipment or status.
        /// </summary>
        public static void MarkAllUploaded()
        {
            Execute("UPDATE ConfigTree SET ctr_doUpload = 0; UPDATE Shipment SET shi_dateUploaded = shi_dateModified; UPDATE ShipmentStatus SET shs_doUpload = 0");
        }

        /// <summary>
        /// Adds pending shipment 5 of actor 3, which has no location, so cloning it for upload throws.
        /// </summary>
        public static void AddShipmentThatFailsToUpload()
        {
            Execute("INSERT INTO Actor (act_ID, act_fk_loc) VALUES (3, NULL); INSERT INTO Stack (sta_ID, sta_fk_act) VALUES (3, 3); " +
                "INSERT INTO Shipment (shi_ID, shi_fk_sta, shi_fk_pro, shi_dateModified, shi_doUpload) VALUES (5, 3, 1, '2026-12-04 10:00:00', 1)");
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
