/*
 * Gives callers access to one Firebird database file through a single connection. The connection
 * opens when the object is made and closes when the object is disposed. Callers get an instance
 * from the singleton factory, build commands through DbProviderFactory, and pass them to
 * ExecuteNonQuery or FillDataSet. Each of those binds the command to the held connection before
 * running it. The instance owns the connection, so the caller must dispose it when done.
 */
using System;
using System.Data;
using System.Data.Common;
using FirebirdSql.Data.FirebirdClient;
using OldDataImporter.StringResources;

namespace EmbeddedDao
{
    /// <summary>
    /// Data access to one Firebird database file, through one open connection.
    /// </summary>
    public interface IDisposableEmbeddedDao : IDisposable
    {
        DbProviderFactory DbProviderFactory { get; }

        int ExecuteNonQuery(DbCommand dbCommand);

        DataSet FillDataSet(DbCommand dbCommand);
    }

    public sealed class DisposableEmbeddedDaoFactory
    {
        /// <summary>
        /// The factory has no state, and its private constructor leaves this field as the only
        /// instance.
        /// </summary>
        public static readonly DisposableEmbeddedDaoFactory Instance = new DisposableEmbeddedDaoFactory();

        DisposableEmbeddedDaoFactory()
        {
        }

        public IDisposableEmbeddedDao CreateNewDisposableEmbeddedDao(string userName, string password, string databaseFilePath)
        {
            return new DisposableEmbeddedDao(userName, password, databaseFilePath);
        }
    }

    internal sealed class DisposableEmbeddedDao : IDisposableEmbeddedDao
    {
        readonly FbConnection connection;

        internal DisposableEmbeddedDao(string userName, string password, string databaseFilePath)
        {
            // string.Format fills {0} with the file path, {1} with the user name and {2} with the
            // password. Open runs here, so a bad path or login throws from the factory call
            // itself.
            connection = new FbConnection(string.Format(Strings.FirebirdConnectionStringTemplate, databaseFilePath, userName, password));
            connection.Open();
        }

        public DbProviderFactory DbProviderFactory
        {
            get { return FirebirdClientFactory.Instance; }
        }

        public int ExecuteNonQuery(DbCommand dbCommand)
        {
            dbCommand.Connection = connection;
            return dbCommand.ExecuteNonQuery();
        }

        public DataSet FillDataSet(DbCommand dbCommand)
        {
            dbCommand.Connection = connection;
            var dataSet = new DataSet();
            // The connection is already open, so the adapter runs the query on it without opening
            // or closing it. Only the adapter is disposed; the filled DataSet is returned.
            using (DbDataAdapter adapter = DbProviderFactory.CreateDataAdapter())
            {
                adapter.SelectCommand = dbCommand;
                adapter.Fill(dataSet);
            }
            return dataSet;
        }

        public void Dispose()
        {
            connection.Dispose();
        }
    }
}
