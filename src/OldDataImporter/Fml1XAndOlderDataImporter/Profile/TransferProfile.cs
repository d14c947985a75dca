/*
 * Holds one named transfer pairing of source and destination folder settings, plus speed limits, a
 * text identifier, a last-connected time and a file manager factory reference. The public
 * constructor gives each new profile a fresh GUID string. The private constructor rebuilds a
 * profile from named SerializationInfo entries, including its stored identifier. Clone deep-copies
 * both folder settings through their own Clone and copies the name and both speed limits. The copy
 * goes through the public constructor, so it gets a new identifier and leaves LastConnectedTime
 * and FileManagerFactory null.
 */
using System;
using System.Runtime.Serialization;


namespace OldDataImporter.Fml1XAndOlderDataImporter.Profile
{
    [Serializable]
    public sealed class TransferProfile : ITransferProfile, ICloneable
    {
        int _uploadSpeedLimit;
        int _downloadSpeedLimit;
        IFolderSettings _destinationFolder;
        IFolderSettings _sourceFolder;

        public TransferProfile(string profileName, IFolderSettings sourceFolder, IFolderSettings destinationFolder)
        {
            // The identifier is generated here, so Clone also yields a profile whose ProfileGuid
            // differs from its source.
            ProfileGuid = Guid.NewGuid().ToString();
            Name = profileName;
            SourceFolder = sourceFolder;
            DestinationFolder = destinationFolder;
        }

        // ReSharper disable once UnusedMember.Local
        private TransferProfile(SerializationInfo serializationInfo, StreamingContext context)
        {
            // The formatter reaches this constructor when reading a stored profile. Each key must
            // match a name written when the profile was stored, because GetValue throws
            // SerializationException for a missing name.
            if (serializationInfo == null)
            {
                throw new ArgumentNullException("serializationInfo");
            }

            Name = (string)serializationInfo.GetValue("Name", typeof(string));
            ProfileGuid = (string)serializationInfo.GetValue("ProfileGuid", typeof(string));
            SourceFolder = (IFolderSettings)serializationInfo.GetValue("SourceFolder", typeof(IFolderSettings));
            DestinationFolder = (IFolderSettings)serializationInfo.GetValue("DestinationFolder", typeof(IFolderSettings));
            DownloadSpeedLimit = (int)serializationInfo.GetValue("DownloadSpeedLimit", typeof(int));
            UploadSpeedLimit = (int)serializationInfo.GetValue("UploadSpeedLimit", typeof(int));
            // A stored profile keeps its last-connected time, unlike a clone.
            LastConnectedTime = (string)serializationInfo.GetValue("LastConnectedTime", typeof(string));
        }

        #region ITransferProfile Members

        public string Name { get; set; }

        /// <summary>
        /// With a private setter, only the constructors can change the identifier.
        /// </summary>
        public string ProfileGuid { get; private set; }

        public int DownloadSpeedLimit
        {
            get { return _downloadSpeedLimit; }
            set { _downloadSpeedLimit = value; }
        }

        public int UploadSpeedLimit
        {
            get { return _uploadSpeedLimit; }
            set { _uploadSpeedLimit = value; }
        }

        public IFolderSettings SourceFolder
        {
            get { return _sourceFolder; }
            private set
            { 
                _sourceFolder = value; 
            }
        }

        public IFolderSettings DestinationFolder
        {
            get { return _destinationFolder; }
            private set
            {
                _destinationFolder = value;
            }
        }


        public string LastConnectedTime { get; set; }

        private IFileManagerFactory fileManagerFactory;
        public IFileManagerFactory FileManagerFactory
        {
            get
            {
                return fileManagerFactory;
            }
            set
            {
                fileManagerFactory = value;
            }
        }

        public void UpdateSourceFolder(IFolderSettings sourceFolderSettings)
        {
            throw new NotImplementedException();
        }

        public void UpdateDestinationFolder(IFolderSettings destinationFolderSettings)
        {
            throw new NotImplementedException();
        }

        public bool AreFolderSettingsEqual(ITransferProfile transferProfile)
        {
            throw new NotImplementedException();
        }

        #endregion

        public object Clone()
        {
            // Both folders must be non-null, because Clone is called on each. Cloning them keeps
            // the copy's folders independent of this profile's folders.
            var sourceSettingsClone = (IFolderSettings)SourceFolder.Clone();
            var destinationSettingsClone = (IFolderSettings)DestinationFolder.Clone();

            // The object initializer runs after the constructor, so these two limits are set on
            // top of the new profile. Other settable state is not carried over.
            return new TransferProfile(Name, sourceSettingsClone, destinationSettingsClone)
            {
                UploadSpeedLimit = UploadSpeedLimit,
                DownloadSpeedLimit = DownloadSpeedLimit
            };
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
         
        }
    }
}
