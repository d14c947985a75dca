namespace OldDataImporter.Calvefen5XAndOlderDataImporter
{
    /// <summary>
    /// The kind of a 5.x profile.
    /// </summary>
    public enum ProfileType
    {
        None,
        Auto,
        Quick
    }

    /// <summary>
    /// Which side of a 5.x profile a folder is on, as stored.
    /// </summary>
    public enum FolderLocation
    {
        Left = 1,
        Right = 2
    }

    /// <summary>
    /// Where a 5.x folder is, as stored.
    /// </summary>
    public enum FolderType
    {
        LocalFolder = 0,
        RemoteFolder = 1
    }

    /// <summary>
    /// The transfer mode, as stored.
    /// </summary>
    public enum TransferModeFlag
    {
        Ascii = 0,
        Binary = 1,
        Pattern = 2
    }

    /// <summary>
    /// The keep-alive command, as stored.
    /// </summary>
    public enum KeepAliveCommandInCALVEFEN5X
    {
        Default = 0
    }
}
