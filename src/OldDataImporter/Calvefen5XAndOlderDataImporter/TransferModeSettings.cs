/*
 * Holds a transfer mode and a list of file extensions to send in ASCII; a new instance starts in
 * binary mode with an empty list.
 */
using System.Collections.Generic;
using FtpTransferCore.ClientSettings;

namespace OldDataImporter.Calvefen5XAndOlderDataImporter
{
    public class TransferModeSettings
    {
        #region Properties

        public TransferModes TransferMode { get; set; }

        public List<string> FileExtensionsToTransferInAscii { get; set; }

        #endregion

        #region Methods

        public TransferModeSettings()
        {
            TransferMode = TransferModes.Binary;
            // The list is never null after construction, so callers can add to it directly.
            FileExtensionsToTransferInAscii = new List<string>();
        }

        #endregion
    }
}
