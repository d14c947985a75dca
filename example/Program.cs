/*
 * Runs one import job chosen by the first argument on files of the user's machine and prints its
 * result as indented JSON. Run maps the command to a single reader call. Main turns that result
 * into output and an exit code. Small helpers keep each reader's lifetime, and each WPF-dependent
 * call, in a method of its own. The report command builds a profile holding legacy report
 * settings, hands it to the settings importer and prints the new report settings that the importer
 * leaves on the profile.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using FtpTransferCore.ClientSettings;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using OldDataImporter.Calvefen5XAndOlderDataImporter;
using OldDataImporter.Calvefen6XDataImporter;
using OldDataImporter.Fml1XAndOlderDataImporter;
using TransferProfiles;

namespace OldDataImporter.Example
{
    /// <summary>
    /// Does the caller's part of each job on the user's own files, and prints the result as JSON.
    /// </summary>
    static class Program
    {
        const string Usage = @"usage: OldDataImporter.Example.exe COMMAND
  db                    profiles and settings of SystemCentre.fdb in the local application data folder
  window-state          the window state of SystemCentreSettings.xml beside it (WPF)
  backup FILE           the profiles of a 5.x database backup
  fml-profile FILE      an FML 1.x profile
  fml-profiles FILE     an FML 1.x list of profiles
  fml-settings FILE     FML 1.x application settings (WPF)
  report local PATH | report ftp HOST PATH | report email ADDRESS
                        6.x report settings of an automated profile, moved into the new ones";

        static int Main(string[] args)
        {
            try
            {
                object result = Run(args);
                // A null result always ends here with exit code 2. It can come from an unknown
                // command, a missing FILE, report arguments of the wrong shape, or a null returned
                // by the called reader.
                if (result == null)
                {
                    Console.Error.WriteLine(Usage);
                    return 2;
                }
                // StringEnumConverter writes enums by name, so ReportSaveLocation.Email is printed
                // as "Email" rather than 2.
                Console.WriteLine(JsonConvert.SerializeObject(result, Formatting.Indented, new StringEnumConverter()));
                return 0;
            }
            catch (Exception e)
            {
                // Only the message is printed, without the stack trace. Exit code 1 keeps a
                // failure apart from a usage error (2).
                Console.Error.WriteLine(e.Message);
                return 1;
            }
        }

        static object Run(string[] args)
        {
            // With no arguments the command is empty and falls to default, which prints the usage.
            // Matching is case-sensitive, so "DB" is unknown too.
            string command = args.Length > 0 ? args[0] : string.Empty;
            string file = args.Length > 1 ? args[1] : null;
            switch (command)
            {
                case "db":
                    return ReadDatabase();
                case "window-state":
                    return ReadWindowState();
                // The when guards send a file command given without its FILE to default, so it
                // prints the usage instead of passing null on.
                case "backup" when file != null:
                    return OldProfilesReader.ReadAll(file);
                case "fml-profile" when file != null:
                    return new Fml1XImporter().GetProfile(File.ReadAllBytes(file));
                case "fml-profiles" when file != null:
                    return new Fml1XImporter().GetProfiles(File.ReadAllBytes(file));
                case "fml-settings" when file != null:
                    return ReadFmlSettings(file);
                // The report command checks its own argument count, so it receives the whole
                // array.
                case "report":
                    return MigrateReportSettings(args);
                default:
                    return null;
            }
        }

        static object ReadDatabase()
        {
            var reader = new Calvefen5XDatabaseReader();
            try
            {
                // All four reads run before the finally block, so the object is complete before
                // the reader is disposed.
                return new
                {
                    Profiles = reader.ReadProfiles(),
                    GeneralAppSettings = reader.ReadGeneralAppSettings(),
                    GeneralConnectionSettings = reader.ReadGeneralConnectionSettings(),
                    TransferModeSettings = reader.GetTransferModeSettings()
                };
            }
            finally
            {
                // Disposing in finally also releases the reader when a read throws; that exception
                // then reaches Main and gives exit code 1.
                reader.Dispose();
            }
        }

        // WPF's WindowState: Mono has no PresentationFramework, so these two fail there when they are compiled.
        [MethodImpl(MethodImplOptions.NoInlining)]
        static object ReadWindowState()
        {
            var reader = new Calvefen5XDatabaseReader();
            try
            {
                return reader.ReadWindowState();
            }
            finally
            {
                reader.Dispose();
            }
        }

        /// <summary>
        /// Keeping this body out of Run lets Run be compiled without the WPF types; only a call to
        /// this method needs them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static object ReadFmlSettings(string file)
        {
            return new Fml1XImporter().GetAppSettings(File.ReadAllBytes(file));
        }

        /// <summary>
        /// An automated profile that still holds the legacy report settings, as the product hands one in.
        /// </summary>
        static object MigrateReportSettings(string[] args)
        {
            // Only the save action and the chosen destination are set; every other legacy field
            // keeps its default.
            var legacy = new TransferReportSettings { SaveReportAction = SaveReportAction.SaveTransferReportWhenTransferCompleted };
            // The counts include "report" itself: "report local PATH" is three items and "report
            // ftp HOST PATH" is four. Any other shape returns null and so prints the usage.
            if (args.Length == 3 && args[1] == "local")
            {
                legacy.ReportSaveLocation = ReportSaveLocation.LocalDrive;
                legacy.LocalPath = args[2];
            }
            else if (args.Length == 4 && args[1] == "ftp")
            {
                legacy.ReportSaveLocation = ReportSaveLocation.FtpServer;
                // The port is fixed at 21 and no credentials are set, because the command takes
                // only the host.
                legacy.FtpConnectionSettings = new FtpConnectionSettings(args[2], 21);
                legacy.FtpPath = args[3];
            }
            else if (args.Length == 3 && args[1] == "email")
            {
                legacy.ReportSaveLocation = ReportSaveLocation.Email;
                legacy.EmailSettings = new EmailSettings { EmailAddress = args[2] };
            }
            else
            {
                return null;
            }

            // Both folders are fresh LocalClientSettings with no working directory; the command
            // fills in only the legacy report settings.
            var profile = new AutomatedTransferProfile("Report", new LocalClientSettings(), new LocalClientSettings())
            {
                TransferReportSettings = legacy
            };
            TransferReportSettingsImporter.LoadSettings(profile);
            // The output is whatever LoadSettings left in TransferReportSettingsNew. If that is
            // still null, Main prints the usage, as it does for bad arguments.
            return profile.TransferReportSettingsNew;
        }
    }
}
