// Stand-in for a SQL Server connection (no SQL Server runs here): it records the text of every
// command and answers readers with the table in Answer and scalars with ScalarAnswer.
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace QuabeLor.Tests.Helpers.Data
{
    /// <summary>
    /// A database connection that runs nothing. Every command it creates records its text in
    /// Commands and answers from the Answer or ScalarAnswer fields, so tests assert on the SQL text
    /// sent and choose the rows returned.
    /// </summary>
    public class RecordingConnection : DbConnection
    {
        /// <summary>
        /// The command text is appended in call order by all three execute paths: non-query, scalar
        /// and reader.
        /// </summary>
        public readonly List<string> Commands = new List<string>();
        /// <summary>
        /// Each reader call creates a new reader over whichever table is here at that moment. The
        /// default empty table yields a reader with no rows.
        /// </summary>
        public DataTable Answer = new DataTable();
        /// <summary>
        /// Every ExecuteScalar call returns this one boxed long, whatever the command text.
        /// </summary>
        public object ScalarAnswer = 42L;

        public override string ConnectionString { get; set; }
        public override string Database { get { return "none"; } }
        public override string DataSource { get { return "none"; } }
        public override string ServerVersion { get { return "0"; } }
        /// <summary>
        /// The state always reads Open, and Open and Close do nothing, so the connection can be
        /// reused any number of times.
        /// </summary>
        public override ConnectionState State { get { return ConnectionState.Open; } }
        public override void ChangeDatabase(string databaseName) { }
        public override void Close() { }
        public override void Open() { }
        /// <summary>
        /// Beginning a transaction throws NotSupportedException, so code that opens one cannot run
        /// against this connection.
        /// </summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel il) { throw new NotSupportedException(); }
        protected override DbCommand CreateDbCommand() { return new RecordingCommand(this); }

        class RecordingCommand : DbCommand
        {
            readonly RecordingConnection conn;
            /// <summary>
            /// This command exists only for its SqlParameterCollection. That collection accepts
            /// SqlParameter objects, which is why CreateDbParameter returns that type.
            /// </summary>
            readonly SqlCommand parameters = new SqlCommand();

            public RecordingCommand(RecordingConnection conn) { this.conn = conn; }

            public override string CommandText { get; set; }
            public override int CommandTimeout { get; set; }
            public override CommandType CommandType { get; set; }
            public override bool DesignTimeVisible { get; set; }
            public override UpdateRowSource UpdatedRowSource { get; set; }
            /// <summary>
            /// This is a plain property, unrelated to conn. Recording always goes through the conn
            /// given to the constructor.
            /// </summary>
            protected override DbConnection DbConnection { get; set; }
            protected override DbParameterCollection DbParameterCollection { get { return parameters.Parameters; } }
            protected override DbTransaction DbTransaction { get; set; }
            public override void Cancel() { }
            public override void Prepare() { }
            protected override DbParameter CreateDbParameter() { return new SqlParameter(); }
            /// <summary>
            /// The command is recorded and reports one affected row, whatever the text.
            /// </summary>
            public override int ExecuteNonQuery() { conn.Commands.Add(CommandText); return 1; }
            public override object ExecuteScalar() { conn.Commands.Add(CommandText); return conn.ScalarAnswer; }
            /// <summary>
            /// The behavior flags are ignored.
            /// </summary>
            protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { conn.Commands.Add(CommandText); return conn.Answer.CreateDataReader(); }
        }
    }

    /// <summary>An application's SQL Server context over the recording connection.</summary>
    public class SqlTextContext : ObjectContext
    {
        /// <summary>
        /// The connection factory returns the same RecordingConnection on every call, so all of the
        /// context's commands collect in one Commands list.
        /// </summary>
        public SqlTextContext(RecordingConnection conn) : base("Server=none", DefaultLogger.Instance, () => conn) { }

        /// <summary>
        /// The overrides return fixed numbers, 7 here and 3 below.
        /// </summary>
        protected override long GetUSR() { return 7; }
        protected override long GetPC() { return 3; }
        /// <summary>
        /// All soft-delete overloads throw NotSupportedException.
        /// </summary>
        public override Result SoftDelete<T>(T iten) { throw new NotSupportedException(); }
        public override Result SoftDelete<T>(string where, object parameters = null) { throw new NotSupportedException(); }
        public override Result SoftDelete<T>(long id) { throw new NotSupportedException(); }
        public override Result SoftDeleteRange<T>(IEnumerable<T> range) { throw new NotSupportedException(); }
        public override Result SoftDeleteRange<T>(List<long> ids) { throw new NotSupportedException(); }
    }
}
