/*
 * Opens and closes ADO.NET connections that arrive as an object, a DbConnection or a DbCommand;
 * the extension overloads all pass through to the object-based methods. Opening returns false for
 * null and true when the connection is already open or opens without error. A failure whose
 * message mentions a full connection pool on a Firebird connection clears every Firebird pool and
 * retries once; any other failure is thrown again. TestConnection turns the same open/close into a
 * returned exception under a time limit, and GetSafeConnectionStringForDisplay trims credentials
 * from a connection string for showing.
 */
using FirebirdSql.Data.FirebirdClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace ControlLibrary2015.Extensions.Database
{
    /// <summary>
    /// Custom extensions that can be used on DB Connection
    /// </summary>
    public static class DatabaseExtensions
    {
        public static bool OpenConnection(object conn, bool retryIfConnectionPoolIsFull = true)
        {
            if (conn == null) return false;
            DbConnection dbCon = conn as DbConnection;
            try
            {
                if (dbCon.State == ConnectionState.Open) return true;
                dbCon.Open();
            }
            catch (Exception ex)
            {
                // The full-pool case is recognised only by matching the exception's message text,
                // not by the exception type.
                if (ex.Message.Contains("Connection pool is full"))
                {
                    if (retryIfConnectionPoolIsFull && conn is FbConnection)
                    {
                        FbConnection.ClearAllPools();
                        // The retry passes false, so a second full-pool failure is thrown instead
                        // of clearing the pools again; this caps the attempts at two.
                        return OpenConnection(conn, false);
                    }
                }
                throw ex;
            }
            return true;
        }

        /// <summary>
        /// Asynchronously opens a database connection.
        /// </summary>
        /// <param name="conn">The connection object to open.</param>
        /// <param name="retryIfConnectionPoolIsFull">A flag indicating whether to retry opening the connection if the connection pool is full.</param>
        /// <returns>A task that represents the asynchronous operation. The task result contains a bool indicating whether the connection was successfully opened.</returns>
        public static async Task<bool> OpenConnectionAsync(object conn, bool retryIfConnectionPoolIsFull = true)
        {
            if (conn == null) return false;
            DbConnection dbCon = conn as DbConnection;
            try
            {
                if (dbCon.State == ConnectionState.Open) return true;
                await dbCon.OpenAsync();
            }
            catch (Exception ex)
            {
                if (ex.Message.Contains("Connection pool is full"))
                {
                    if (retryIfConnectionPoolIsFull && conn is FbConnection)
                    {
                        FbConnection.ClearAllPools();
                        // Same single retry as the synchronous version: the flag is false on the
                        // second attempt, so the recursion stops after one retry.
                        return await OpenConnectionAsync(conn, false);
                    }
                }
                throw ex;
            }
            return true;
        }

        public static void CloseConnection(object conn)
        {
            if (conn == null) return;
            DbConnection dbCon = conn as DbConnection;
            // An already closed connection is left alone, so calling this twice is harmless.
            if (dbCon.State == ConnectionState.Closed) return;
            dbCon.Close();
        }

        /// <summary>
        /// The bool result of the object-based overload is discarded; failures still surface as
        /// exceptions.
        /// </summary>
        public static void OpenConnection(this DbConnection conn)
        {
            OpenConnection(conn, true);
        }     

        public static async Task<bool> OpenConnectionAsync(this DbConnection conn)
        {
            return await OpenConnectionAsync(conn, true);
        }

        public static void CloseConnection(this DbConnection conn)
        {
            CloseConnection((object)conn);
        }

        public static void OpenConnection(this DbCommand dbCommand)
        {
            if (dbCommand == null || dbCommand.Connection == null) return;
            OpenConnection(dbCommand.Connection, true);
        }


        public static void CloseConnection(this DbCommand dbCommand)
        {
            if (dbCommand == null || dbCommand.Connection == null) return;
            // A connection that belongs to the command's active transaction stays open, since
            // closing it would end the work the transaction still needs.
            if (dbCommand.Transaction != null && dbCommand.Transaction.Connection != null) return;
            CloseConnection((object)dbCommand.Connection);
        }

        public static List<DbConnection> OpenedConnections { get; set; } = new List<DbConnection>();
        static object lockOpenedConnectionsList = new object();

        public static Exception TestConnection(this DbConnection dbConn)
        {
            try
            {
                // The wait uses the connection's own timeout, or 5 seconds when that is zero or
                // less; for example, ConnectionTimeout 15 waits up to 15 seconds.
                var connectionTimeOutInSeconds = (dbConn.ConnectionTimeout > 0 ? dbConn.ConnectionTimeout : 5);
                var connectionTestTask = Task.Run(() =>
                {
                    dbConn.OpenConnection();
                    dbConn.CloseConnection();
                });

                // When Wait times out, the worker is not cancelled and may still open and close
                // the connection later. An error inside the worker makes Wait throw an
                // AggregateException, which is returned as it is.
                if (connectionTestTask.Wait(TimeSpan.FromSeconds(connectionTimeOutInSeconds)))
                    return null;
                else
                    throw new Exception("Conexiune esuata!");
            }
            catch (Exception ex)
            {
                return ex;
            }
        }

        /// <summary>
        /// Drops every semicolon-separated segment mentioning "password" or keyed "pwd", in any case, e.g.
        /// "Server=a;Password=x;User=b" becomes "Server=a;User=b".
        /// </summary>
        public static string GetSafeConnectionStringForDisplay(this DbConnection dbConn)
        {
            if (dbConn == null) return "";
            var connStr = dbConn.ConnectionString.Split(';');
            // Whole segments are tested, so any segment containing the word "password" in its
            // value as well as its key is dropped; a segment without '=' is compared as a key by
            // its full trimmed text.
            return string.Join(";", connStr.Where(a => a.IndexOf("password", StringComparison.OrdinalIgnoreCase) < 0
                && !a.Split('=')[0].Trim().Equals("pwd", StringComparison.OrdinalIgnoreCase)));
        }
    }
}
