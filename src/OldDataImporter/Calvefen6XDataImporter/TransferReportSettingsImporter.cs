using System;
using TransferProfiles;

namespace OldDataImporter.Calvefen6XDataImporter
{
    public static class TransferReportSettingsImporter
    {
        #region Methods

        /// <summary>
        /// Moves the legacy transfer report settings of an CALVEFEN 6.x profile into the new report settings.
        /// </summary>
        /// <param name="atp">AutomatedTransferProfile instance in which we need to load missing property settings</param>
        public static void LoadSettings(IAutomatedTransferProfile atp)
        {
            if (atp.TransferReportSettingsNew != null)
            {
                atp.TransferReportSettings = null;
                return;
            }

            atp.TransferReportSettingsNew = new TransferReportSettingsNew();

            var xTransferReportSettings = atp.TransferReportSettings;

            LoadSaveReportSettings(atp);

            switch (xTransferReportSettings.ReportSaveLocation)
            {
                case ReportSaveLocation.LocalDrive:
                    LoadLocalDriveSettings(atp);
                    break;

                case ReportSaveLocation.FtpServer:
                    LoadFtpServerLocationSettings(atp);
                    break;

                case ReportSaveLocation.Email:
                    LoadEmailSettings(atp);
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            atp.TransferReportSettings = null;
        }

        private static void LoadSaveReportSettings(IAutomatedTransferProfile atp)
        {
            atp.TransferReportSettingsNew.SaveReportAction = atp.TransferReportSettings.SaveReportAction;

            if (atp.TransferReportSettings.SaveReportAction == SaveReportAction.DontSaveTransferReport ||
                atp.TransferReportSettings.SaveReportAction == SaveReportAction.SaveTransferReportWhenTransferCompleted ||
                atp.TransferReportSettings.SaveReportAction == SaveReportAction.SaveTransferReportWhenTransferCompletedWithErrors)
                return;

            atp.TransferReportSettingsNew.IsToSaveReportWhenNoFilesToTransfer = true;
            atp.TransferReportSettingsNew.IsToSaveReportWhenTransferFailedToStart = true;
            atp.TransferReportSettingsNew.IsToSaveReportWhenTransferManuallyStopped = true;
        }

        private static void LoadLocalDriveSettings(IAutomatedTransferProfile o)
        {
            o.TransferReportSettingsNew.IsToSaveReportOnPcLocaton = true;

            o.TransferReportSettingsNew.LocalSettings.LocalPath = o.TransferReportSettings.LocalPath;
            o.TransferReportSettingsNew.LocalSettings.IsToOverwriteReports = o.TransferReportSettings.IsToOverwriteReports;
        }

        private static void LoadFtpServerLocationSettings(IAutomatedTransferProfile o)
        {
            o.TransferReportSettingsNew.IsToSaveReportOnPcLocaton = false;
            o.TransferReportSettingsNew.IsToUploadReportOnFtpServer = true;

            o.TransferReportSettingsNew.FtpConnectionSettingsEx.FtpPath = o.TransferReportSettings.FtpPath;
            o.TransferReportSettingsNew.FtpConnectionSettingsEx.IsToOverwriteReports = o.TransferReportSettings.IsToOverwriteReports;
            o.TransferReportSettingsNew.FtpConnectionSettingsEx.FtpConnectionSettings = o.TransferReportSettings.FtpConnectionSettings;
        }

        private static void LoadEmailSettings(IAutomatedTransferProfile o)
        {
            o.TransferReportSettingsNew.IsToSaveReportOnPcLocaton = false;
            o.TransferReportSettingsNew.IsToSendReportAsEmail = true;

            o.TransferReportSettingsNew.EmailSettings = o.TransferReportSettings.EmailSettings;
        }

        #endregion
    }
}
