namespace Database
{
    using System.Data.Common;
    using System.Data;
    using EmbeddedDao;
    using OldDataImporter.Calvefen5XAndOlderDataImporter.Persisters.Fbdb;

    /// <summary>
    /// Singleton class manages single embedded dao.
    /// </summary>
    internal static class ConnectionManager
    { 
        #region APIs

        #region Wrapper methods
        /// <summary>
        /// Executes a SQL statement against a connection object.
        /// </summary>
        /// <param name="dbCommand">DbCommand</param>
        /// <returns>The number of rows affected if known; -1 otherwise.</returns>
        internal static int ExecuteNonQuery(DbCommand dbCommand)
        {
            // Throws ConnectionNotOpenedException unless OpenConnection has run and
            // CloseConnection has not run since.
            checkIsOpenedOrNot();
            // All callers share one dao, so statements run against the database file of the first
            // OpenConnection.
            return _EmbeddedDao.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Returns a DataSet filled with the dbCommand.
        /// </summary>
        internal static DataSet FillDataSet(DbCommand dbCommand)
        {
            checkIsOpenedOrNot();
            return _EmbeddedDao.FillDataSet(dbCommand);
        }
        #endregion

        #region Operation methods

        /// <summary>
        /// Getter. Returnes a provider factory instance. 
        /// </summary>
        public static DbProviderFactory GetProviderFactory()
        {
            checkIsOpenedOrNot();
            // Parameter and command creation go through here, so they also require an open
            // connection.
            return _EmbeddedDao.DbProviderFactory;
        }

        /// <summary>
        /// Creates an embedded dao instance.
        /// </summary>
        /// <param name="userName">user name.</param>
        /// <param name="password">password. </param>
        /// <param name="databaseFilePath">database file path.</param>
        public static void OpenConnection(string userName, string password, string databaseFilePath)
        {
            // keep the existing dao if one already exists.
            if (_EmbeddedDao != null)
            {
                return;
            }
            _EmbeddedDao = DisposableEmbeddedDaoFactory.Instance
                .CreateNewDisposableEmbeddedDao(userName, password, databaseFilePath);
        }

        /// <summary>
        /// Disposes the dao.
        /// checks for multiple disposing.
        /// </summary>
        public static void CloseConnection()
        {
            // Safe to call repeatedly or before any open; the field ends up null either way.
            if (_EmbeddedDao != null)
            {
                _EmbeddedDao.Dispose();
            }
            // Clearing the field lets the next OpenConnection create a new dao, possibly for
            // another file.
            _EmbeddedDao = null;
        }

        /// <summary>
        /// checks the connection is closed or not.
        /// </summary>
        private static void checkIsOpenedOrNot()
        {
            if (_EmbeddedDao == null)
            {
                throw new ConnectionNotOpenedException();
            }
        }
        #endregion

        #region Utility methods


        /// <summary>
        /// Fill parameter array.
        /// </summary>
        /// <param name="command">command.</param>
        /// <param name="commandType">command type.</param>
        /// <param name="commandText">command text.</param>
        /// <param name="parameterArray">a parameter array.</param>
        public static void SetCommandParameters(DbCommand command, CommandType commandType, string commandText, System.Array parameterArray)
        {
            // The command's existing parameters are kept and the array is appended, so a reused
            // command would carry both sets.
            command.CommandType = commandType;
            command.CommandText = commandText;
            command.Parameters.AddRange(parameterArray);
        }

        /// <summary>
        /// fill properties into command object.
        /// </summary>
        /// <param name="command">command.</param>
        /// <param name="commandType">command type.</param>
        /// <param name="commandText">command text.</param>
        /// <param name="parameter">an instance of DbParameter.</param>
        public static void SetCommandParameter(DbCommand command, CommandType commandType, string commandText, DbParameter parameter)
        {
            command.CommandType = commandType;
            command.CommandText = commandText;
            // Appends one parameter; earlier parameters on the command remain.
            command.Parameters.Add(parameter);
        }

        /// <summary>
        /// creates DbParameter with the specified properties.
        /// </summary>
        /// <param name="name">parameter name.</param>
        /// <param name="type">parameter type.</param>
        /// <param name="value">parameter value.</param>
        /// <returns>created instance.</returns>
        public static DbParameter CreateValueParameter(string name, DbType type, object value)
        {
            // Requires an open connection, since the factory comes from the dao.
            DbParameter p = GetProviderFactory().CreateParameter();
            p.ParameterName = name;
            p.DbType = type;
            p.Value = value;
            return p;
        }

        /// <summary>
        /// creates DbParameter, by specifying name parameter, type parameter and parameter direction. 
        /// </summary>
        /// <param name="name">parameter name.</param>
        /// <param name="type">parameter type.</param>
        /// <param name="parameterDirection">parameter direction.</param>
        /// <returns>created instance.</returns>
        public static DbParameter CreateOutputParameter(string name, DbType type, ParameterDirection parameterDirection)
        {
            // No value is set. The provider fills it in after execution for output directions.
            DbParameter p = GetProviderFactory().CreateParameter();
            p.ParameterName = name;
            p.DbType = type;
            p.Direction = parameterDirection;
            return p;
        }


        #endregion

        #endregion

        #region Member variables

        /// <summary>
        /// Interface to DisposableEmbeddedDao.
        /// </summary>
        private static IDisposableEmbeddedDao _EmbeddedDao;

        #endregion
    }
}
