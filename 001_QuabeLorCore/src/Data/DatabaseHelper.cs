/*
 * Wraps one SQL Server connection and one reusable command object so callers can run text or
 * stored-procedure commands and get back a row count, a scalar, a reader or a filled DataSet. Each
 * Execute method writes the query and command type onto the shared command, opens the connection
 * if it is closed, runs, then clears the command's parameters and, for CloseOnExit, closes the
 * connection. Parameters are added through Command before a call and last for that call only.
 * Transactions go through BeginTransaction, then calls that keep the connection open, then
 * CommitTransaction or RollbackTransaction. Failures go to HandleExceptions, which logs, records
 * or rethrows them depending on two flags.
 */
using System;
using System.Data;
using System.Data.Common;

using System.Data.SqlClient;
using NLog;


namespace QuabeLor.Core.Data
{
    public class DatabaseHelper : IDisposable
    {
        private string connectionString;
        private DbConnection objConnection;
        /// <summary>
        /// One command is reused by every call, so its text, type, parameters and transaction carry
        /// state from call to call, and calls on one instance have to run one at a time.
        /// </summary>
        private DbCommand objCommand;
        private bool handleErrors;
        private string lastError;
        private bool logError;
        /// <summary>
        /// Set to the SQL Server client factory in the constructor; ExecuteDataSet also uses it to
        /// make its adapter, so every object here comes from the same provider.
        /// </summary>
        private DbProviderFactory objFactory = null;
        Logger Log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Only builds and links the connection and command; nothing is opened until a transaction
        /// or an Execute call needs it.
        /// </summary>
        public DatabaseHelper(string connectionstring)
        {
            connectionString = connectionstring;
            objFactory = SqlClientFactory.Instance;
            objConnection = objFactory.CreateConnection();
            objCommand = objFactory.CreateCommand();
            objConnection.ConnectionString = connectionString;
            objCommand.Connection = objConnection;
        }
        /// <summary>
        /// When true, a failed Execute call swallows the exception, stores its message in LastError
        /// and returns that method's default (-1, null, or the DataSet as it stands); when false,
        /// the exception is thrown again.
        /// </summary>
        public bool HandleErrors
        {
            get
            {
                return handleErrors;
            }
            set
            {
                handleErrors = value;
            }
        }
        /// <summary>
        /// Holds the message of the most recent failure caught while HandleErrors was true; later
        /// successful calls leave it unchanged.
        /// </summary>
        public string LastError
        {
            get
            {
                return lastError;
            }
        }
        /// <summary>
        /// Independent of HandleErrors: with both flags off a failure is thrown without being
        /// logged.
        /// </summary>
        public bool LogErrors
        {
            get
            {
                return logError;
            }
            set
            {
                logError = value;
            }
        }
        /// <summary>
        /// Exposed so callers can add parameters before an Execute call; every Execute method
        /// clears them again in its finally block.
        /// </summary>
        public DbCommand Command
        {
            get
            {
                return objCommand;
            }
        }
        /// <summary>
        /// Opens the connection if needed and attaches the new transaction to the shared command,
        /// so every later Execute call runs inside it. Those calls have to use KeepOpen (or
        /// closeOnExit false), because CloseOnExit closes the connection the transaction runs on.
        /// </summary>
        public void BeginTransaction()
        {
            if (objConnection.State == System.Data.ConnectionState.Closed)
            {
                objConnection.Open();
            }
            objCommand.Transaction = objConnection.BeginTransaction();
        }
        /// <summary>
        /// Commits through the command's transaction and then closes the connection; it needs a
        /// prior BeginTransaction, since the command has no transaction otherwise.
        /// </summary>
        public void CommitTransaction()
        {
            objCommand.Transaction.Commit();
            objConnection.Close();
        }
        public void RollbackTransaction()
        {
            objCommand.Transaction.Rollback();
            objConnection.Close();
        }
        public int ExecuteNonQuery(string query)
        {
            return ExecuteNonQuery(query,
                                    CommandType.Text,
                                    CloseConnection.CloseOnExit);
        }

        /// <summary>
        /// Passing false keeps the connection open, which is the form to use between
        /// BeginTransaction and the commit or rollback.
        /// </summary>
        public int ExecuteNonQuery(string query, bool closeOnExit)
        {
            if (closeOnExit)
                return ExecuteNonQuery(query,
                                    CommandType.Text,
                                    CloseConnection.CloseOnExit);
            else
                return ExecuteNonQuery(query,
                                    CommandType.Text,
                                    CloseConnection.KeepOpen);
        }

        public object ExecuteScalar(string query)
        {
            return ExecuteScalar(query,
                                    CommandType.Text,
                                    CloseConnection.CloseOnExit);
        }
        public DbDataReader ExecuteReader(string query)
        {
            return ExecuteReader(query,
                                    CommandType.Text,
                                    CloseConnection.CloseOnExit);
        }
        public DataSet ExecuteDataSet(string query)
        {
            return ExecuteDataSet(query,
                                    CommandType.Text,
                                    CloseConnection.CloseOnExit);
        }
        public int ExecuteNonQuery(string query,
                                        CommandType commandtype,
                                        CloseConnection connectionstate)
        {

            // An empty query returns 0 at once, without touching the connection or clearing
            // parameters.
            if (query.ToString() == "") return 0;
            objCommand.CommandText = query;
            objCommand.CommandType = commandtype;
            // The caller gets -1 back when HandleErrors swallows an exception; SQL Server also
            // reports -1 for statements with no counted rows, such as a SELECT.
            int rowsaffected = -1;
            try
            {
                if (objConnection.State == ConnectionState.Closed)
                {
                    objConnection.Open();
                }
                rowsaffected = objCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                HandleExceptions(ex);
            }
            finally
            {
                // Runs even on failure, so parameters from this call never carry over into the
                // next one.
                objCommand.Parameters.Clear();
                if (connectionstate == CloseConnection.CloseOnExit)
                {
                    objConnection.Close();
                }
            }
            return rowsaffected;
        }
        public object ExecuteScalar(string query,
                                    CommandType commandtype,
                                    CloseConnection connectionstate)
        {
            objCommand.CommandText = query;
            objCommand.CommandType = commandtype;
            // Stays null on a swallowed failure; a query that returns no rows also gives null,
            // while a database NULL comes back as DBNull.Value.
            object returnvalue = null;
            try
            {
                if (objConnection.State == ConnectionState.Closed)
                {
                    objConnection.Open();
                }
                returnvalue = objCommand.ExecuteScalar();
            }
            catch (Exception ex)
            {
                HandleExceptions(ex);
            }
            finally
            {
                objCommand.Parameters.Clear();
                if (connectionstate == CloseConnection.CloseOnExit)
                {
                    objConnection.Close();
                }
            }
            return returnvalue;
        }

        public DbDataReader ExecuteReader(string query,
                                        CommandType commandtype,
                                        CloseConnection connectionstate)
        {
            objCommand.CommandText = query;
            objCommand.CommandType = commandtype;
            DbDataReader sqldatareader = null;
            try
            {
                if (objConnection.State == ConnectionState.Closed)
                {
                    objConnection.Open();
                }
                // With CloseOnExit the connection closes when the caller closes the returned
                // reader, not here, so the caller owns the reader and has to close it; with
                // KeepOpen the connection stays open after the reader closes.
                if (connectionstate == CloseConnection.CloseOnExit)
                {
                    sqldatareader = objCommand.ExecuteReader(CommandBehavior.CloseConnection);
                }
                else
                {
                    sqldatareader = objCommand.ExecuteReader();
                }
            }
            catch (Exception ex)
            {
                // A swallowed failure leaves the reader null, so callers with HandleErrors on have
                // to check for it.
                HandleExceptions(ex);
            }
            finally
            {
                // Unlike the other methods there is no close here, because the returned reader
                // still needs the open connection.
                objCommand.Parameters.Clear();
            }
            return sqldatareader;
        }

        public DataSet ExecuteDataSet(string query,
                                        CommandType commandtype,
                                        CloseConnection connectionstate)
        {
            DbDataAdapter objDataAdapter = objFactory.CreateDataAdapter();
            objCommand.CommandText = query;
            objCommand.CommandType = commandtype;
            objDataAdapter.SelectCommand = objCommand;
            DataSet dataset = new DataSet();
            try
            {
                // Fill opens a closed connection itself and closes it again when done, so a closed
                // connection ends closed; an already open one, as in a transaction, is left open.
                objDataAdapter.Fill(dataset);
            }
            catch (Exception ex)
            {
                HandleExceptions(ex);
            }
            finally
            {
                objCommand.Parameters.Clear();
                if (connectionstate == CloseConnection.CloseOnExit)
                {
                    // The State check skips Close when Fill has already left the connection
                    // closed.
                    if (objConnection.State == ConnectionState.Open)
                    {
                        objConnection.Close();
                    }
                }
            }
            return dataset;
        }


        private void HandleExceptions(Exception ex)
        {
            if (LogErrors)
            {
                // Only the message is logged, not the exception's type or stack trace.
                Log.Error(ex.Message);
            }
            if (HandleErrors)
            {
                lastError = ex.Message; //put message in lastError property
            }
            else
            {
                throw ex;
            }
        }

        /// <summary>
        /// Closes and releases the connection and command; a transaction still open at this point
        /// is not committed here.
        /// </summary>
        public void Dispose()
        {
            objConnection.Close();
            objConnection.Dispose();
            objCommand.Dispose();
        }
    }
}
