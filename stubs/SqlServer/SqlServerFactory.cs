// Stands in for the SQL Server provider of the bank's database (System.Data.SqlClient): the tests and
// the example register this factory under that name, and its connections hand every command to
// PostgreSQL through Npgsql after TSql has rewritten the T-SQL the project sends.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using Npgsql;
using NpgsqlTypes;

namespace SqlServer
{
    /// <summary>
    /// Built with the PostgreSQL connection string to use; the SQL Server connection string a
    /// caller sets on a connection is kept but not used. Dates in literals read month first, as
    /// SQL Server's us_english does, and unqualified names look in schema dbo first.
    /// </summary>
    public sealed class SqlServerFactory : DbProviderFactory
    {
        readonly string pg;

        public SqlServerFactory(string pgConnectionString)
        {
            var b = new NpgsqlConnectionStringBuilder(pgConnectionString);
            if (string.IsNullOrEmpty(b.Options)) b.Options = "-c DateStyle=ISO,MDY";
            if (string.IsNullOrEmpty(b.SearchPath)) b.SearchPath = "dbo,public";
            pg = b.ConnectionString;
        }

        public override DbConnection CreateConnection() => new SqlServerConnection(this, new NpgsqlConnection(pg));
        public override DbCommand CreateCommand() => new SqlServerCommand();
    }

    public sealed class SqlServerConnection : DbConnection
    {
        internal readonly NpgsqlConnection Inner;
        readonly DbProviderFactory factory;
        string given = "";

        internal SqlServerConnection(DbProviderFactory factory, NpgsqlConnection inner) { this.factory = factory; Inner = inner; }

        public override string ConnectionString { get => given; set => given = value ?? ""; }
        public override string Database => Inner.Database;
        public override string DataSource => Inner.DataSource;
        public override string ServerVersion => Inner.ServerVersion;
        public override ConnectionState State => Inner.State;
        public override void ChangeDatabase(string databaseName) => Inner.ChangeDatabase(databaseName);
        public override void Open() => Inner.Open();
        public override void Close() => Inner.Close();
        protected override DbProviderFactory DbProviderFactory => factory;
        protected override DbCommand CreateDbCommand() => new SqlServerCommand { Connection = this };
        protected override DbTransaction BeginDbTransaction(IsolationLevel level) => new SqlServerTransaction(this, Inner.BeginTransaction(level));
        protected override void Dispose(bool disposing) { if (disposing) Inner.Dispose(); base.Dispose(disposing); }
    }

    /// <summary>
    /// The transaction last begun on this thread stays Open till it ends: a read WITH (NOLOCK)
    /// made outside any transaction runs in it, so that it sees the rows the transaction wrote
    /// and has not committed, as SQL Server's dirty read does (PostgreSQL has none).
    /// </summary>
    public sealed class SqlServerTransaction : DbTransaction
    {
        [ThreadStatic] internal static SqlServerTransaction Open;
        internal readonly NpgsqlTransaction Inner;
        internal readonly SqlServerConnection conn;

        internal SqlServerTransaction(SqlServerConnection conn, NpgsqlTransaction inner) { this.conn = conn; Inner = inner; Open = this; }

        protected override DbConnection DbConnection => conn;
        public override IsolationLevel IsolationLevel => Inner.IsolationLevel;
        public override void Commit() { End(); Inner.Commit(); }
        public override void Rollback() { End(); Inner.Rollback(); }
        void End() { if (Open == this) Open = null; }
        protected override void Dispose(bool disposing) { if (disposing) { End(); Inner.Dispose(); } base.Dispose(disposing); }
    }

    /// <summary>Each execution builds an NpgsqlCommand from the rewritten text.</summary>
    public sealed class SqlServerCommand : DbCommand
    {
        readonly SqlServerParameterCollection parameters = new SqlServerParameterCollection();

        public override string CommandText { get; set; } = "";
        public override int CommandTimeout { get; set; } = 30;
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get; set; }
        protected override DbTransaction DbTransaction { get; set; }
        protected override DbParameterCollection DbParameterCollection => parameters;
        protected override DbParameter CreateDbParameter() => new SqlServerParameter();
        public override void Cancel() { }
        public override void Prepare() { }

        public override int ExecuteNonQuery() { using (NpgsqlCommand c = Pg()) return c.ExecuteNonQuery(); }
        public override object ExecuteScalar() { using (NpgsqlCommand c = Pg()) return c.ExecuteScalar(); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => Pg().ExecuteReader(behavior);

        NpgsqlCommand Pg()
        {
            var c = new NpgsqlCommand { Connection = ((SqlServerConnection)Connection)?.Inner, CommandTimeout = CommandTimeout };
            c.Transaction = ((SqlServerTransaction)Transaction)?.Inner;
            SqlServerTransaction open = SqlServerTransaction.Open;
            if (c.Transaction == null && open != null && open.conn != Connection && open.conn.State == ConnectionState.Open
                && CommandText.IndexOf("NOLOCK", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                c.Connection = open.conn.Inner;
                c.Transaction = open.Inner;
            }
            foreach (DbParameter p in parameters) c.Parameters.Add(SqlServerParameter.Pg(p));
            c.CommandText = TSql.Rewrite(CommandText);
            return c;
        }
    }

    /// <summary>
    /// Values are converted to the DbType the caller named, as SqlClient does (a date string for
    /// DbType.DateTime, ...); booleans go as 1/0 since the flag columns are smallint. Strings and
    /// nulls go untyped, so PostgreSQL types them from where they stand, as SQL Server converts.
    /// </summary>
    public sealed class SqlServerParameter : DbParameter
    {
        DbType? type;

        public override DbType DbType { get => type ?? DbType.String; set => type = value; }
        public override void ResetDbType() => type = null;
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; } = "";
        public override int Size { get; set; }
        public override string SourceColumn { get; set; } = "";
        public override bool SourceColumnNullMapping { get; set; }
        public override object Value { get; set; }

        internal static NpgsqlParameter Pg(DbParameter p)
        {
            object v = p.Value ?? DBNull.Value;
            if (v is bool b) v = (short)(b ? 1 : 0);
            Type clr = (p is SqlServerParameter s ? s.type : p.DbType) switch
            {
                DbType.String or DbType.AnsiString or DbType.StringFixedLength or DbType.AnsiStringFixedLength => typeof(string),
                DbType.Date or DbType.DateTime or DbType.DateTime2 => typeof(DateTime),
                DbType.Int16 or DbType.Boolean or DbType.Byte => typeof(short),
                DbType.Int32 => typeof(int),
                DbType.Int64 => typeof(long),
                DbType.Decimal or DbType.Currency => typeof(decimal),
                DbType.Double => typeof(double),
                _ => null
            };
            if (clr != null && !(v is DBNull)) v = Convert.ChangeType(v, clr, CultureInfo.InvariantCulture);
            var np = new NpgsqlParameter(p.ParameterName, v) { Direction = p.Direction };
            if (v is string || v is DBNull) np.NpgsqlDbType = NpgsqlDbType.Unknown;
            return np;
        }
    }

    public sealed class SqlServerParameterCollection : DbParameterCollection
    {
        readonly List<DbParameter> list = new List<DbParameter>();

        public override int Count => list.Count;
        public override object SyncRoot => list;
        public override int Add(object value) { list.Add((DbParameter)value); return list.Count - 1; }
        public override void AddRange(Array values) { foreach (object v in values) Add(v); }
        public override void Clear() => list.Clear();
        public override bool Contains(object value) => list.Contains(value as DbParameter);
        public override bool Contains(string value) => IndexOf(value) >= 0;
        public override void CopyTo(Array array, int index) => ((ICollection)list).CopyTo(array, index);
        public override IEnumerator GetEnumerator() => list.GetEnumerator();
        public override int IndexOf(object value) => list.IndexOf(value as DbParameter);
        public override int IndexOf(string parameterName) =>
            list.FindIndex(p => string.Equals(p.ParameterName.TrimStart('@'), parameterName.TrimStart('@'), StringComparison.OrdinalIgnoreCase));
        public override void Insert(int index, object value) => list.Insert(index, (DbParameter)value);
        public override void Remove(object value) => list.Remove(value as DbParameter);
        public override void RemoveAt(int index) => list.RemoveAt(index);
        public override void RemoveAt(string parameterName) => list.RemoveAt(IndexOf(parameterName));
        protected override DbParameter GetParameter(int index) => list[index];
        protected override DbParameter GetParameter(string parameterName) => list[IndexOf(parameterName)];
        protected override void SetParameter(int index, DbParameter value) => list[index] = value;
        protected override void SetParameter(string parameterName, DbParameter value) => list[IndexOf(parameterName)] = value;
    }
}
