using System.Runtime.Serialization;
using SettingsContract;

namespace OldDataImporter.Fml1XAndOlderDataImporter
{
    /// <summary>
    /// The application settings that FML 1.x saved.
    /// </summary>
    public interface IApplicationSettings : ISettings, ISerializable
    {
    }

    /// <summary>
    /// English is the only value, and it has the numeric value 0.
    /// </summary>
    public enum ApplicationLanguage
    {
        English
    }

    /// <summary>
    /// Has no members. A deserialized value keeps whatever number the stream held.
    /// </summary>
    public enum FileTransferMode
    {
    }

    public enum FolderTransferMode
    {
    }
}
