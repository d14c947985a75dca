/*
 * Provides one shared persister factory for an embedded database file. GetInstance(path) checks
 * that the file exists, then builds a single instance whose constructor opens the shared
 * ConnectionManager connection with the default credentials. Later calls return the cached
 * instance, even for a different path. Dispose clears the cache and closes the shared connection,
 * so GetInstance() returns null until GetInstance(path) runs again.
 */
namespace OldDataImporter.Calvefen5XAndOlderDataImporter.Persisters.Fbdb
{
    using StringResources;
    using Database;

    public class FbdbFactory 
        : IPersisterFactory, System.IDisposable
    {
        /// <summary>
        /// for DisposableEmbeddedDao.
        /// </summary>
        private FbdbFactory(string userName, string password, string databaseFilePath)
        {
            // OpenConnection keeps any dao that is already open, so these arguments are used only
            // when no connection exists.
            ConnectionManager.OpenConnection(userName, password, databaseFilePath);
        }

        /// <summary>
        /// Gets a persister factory .
        /// </summary>
        /// <param name="databaseFilePath">database file path.</param>
        /// <returns>an instance of IPersisterFactory.</returns>
        public static IPersisterFactory GetInstance(string databaseFilePath)
        {
            if (!System.IO.File.Exists(databaseFilePath))
            {
                throw new System.IO.FileNotFoundException();
            }

            // The path only takes effect on the first call; afterwards it is checked for existence
            // but otherwise ignored.
            return _Instance ?? (_Instance = new FbdbFactory(Strings.DefaultFirebirdUser, Strings.DefaultFirebirdPassword, databaseFilePath));
        }

        /// <summary>
        /// Gets a persister factory instance.
        /// </summary>
        /// <returns>an instance of IPersisterFactory.</returns>
        public static IPersisterFactory GetInstance()
        {
            // Returns null before the first GetInstance(path) call and after Dispose.
            return _Instance;
        }


        public static string GetConnectionString(string databaseFileFullPath)
        {
            return string.Format(Strings.FirebirdConnectionStringTemplate,
                                 databaseFileFullPath,
                                 Strings.DefaultFirebirdUser,
                                 Strings.DefaultFirebirdPassword);
        }

        #region IDisposable Members

        /// <summary>
        /// Dispose pattern implementation
        /// </summary>
        public void Dispose()
        {
            dispose(true);
            System.GC.SuppressFinalize(this);
        }

        private void dispose(bool disposing)
        {
            if (!_IsDisposed)
            {
                // _IsDisposed ensures that clearing the cache and closing the connection happen at
                // most once per object, whether reached from Dispose or the finalizer.
                _Instance = null;
                ConnectionManager.CloseConnection();
            }
            _IsDisposed = true;
        }

        /// <summary>
        /// finalizer.
        /// </summary>
        ~FbdbFactory()
        {
            dispose(false);
        }

        #endregion IDisposable Members
        #region Member variables

        /// <summary>
        /// only one instance is allowed.
        /// </summary>
        private static IPersisterFactory _Instance;
        private bool _IsDisposed;

        #endregion Member variables
    }
}
