using System;
using DSUtilities.Controls;

namespace OldDataImporter.Calvefen5XAndOlderDataImporter.Persisters
{
    /// <summary>
    /// Opens a 5.x database for the persisters, and closes it when disposed.
    /// </summary>
    public interface IPersisterFactory : IDisposable
    {
    }

    internal interface IFolderSettingsPersister
    {
        FolderSettingsData Read(int clientId);
    }

    internal interface IProxySettingsPersister
    {
        ProxySettings Read(int hostId);
    }
}
