/*
 * Reads profiles and application settings that FML 1.x stored with binary serialization, and turns
 * the profiles into current transfer profiles. Each deserialize call gets a fresh Fml1XBinder,
 * which maps stored assembly and type names onto local types and throws for any name it doesn't
 * know. Deserialized profiles then pass through ConvertTransferProfile, which builds a
 * QuickConnectProfile from the source and destination folders. Each folder is converted to local
 * or FTP client settings. Application settings are returned as deserialized, with no conversion.
 */
using DSUtilities.Serializer;

using OldDataImporter.Fml1XAndOlderDataImporter.Profile;
using OldDataImporter.Fml1XAndOlderDataImporter.Settings;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using TransferProfiles;

using ITransferProfile = TransferProfiles.ITransferProfile;

namespace OldDataImporter.Fml1XAndOlderDataImporter
{
	/// <summary>
	/// Resolves each serialized type name by its assembly name first, then by the bare generic list
	/// name, then against a short list of framework types; anything else throws a
	/// SerializationException, which stops deserialization.
	/// </summary>
	public sealed class Fml1XBinder : SerializationBinder
	{
		/// <summary>
		/// The per-assembly lookups run in order; a lookup that returns null falls through to the
		/// later checks rather than failing at once.
		/// </summary>
		public override Type BindToType(string assemblyName, string typeName)
		{
			if (assemblyName == "System.Windows.Forms")
			{
				Type type = DetermineWindowsFormsType(typeName);
				if (type != null)
				{
					return type;
				}
			}

			if (assemblyName == "DSUtilities")
			{
				Type type = DetermineDSUtilitiesType(typeName);
				if (type != null)
				{
					return type;
				}
			}

			if (assemblyName == "TransferProfiles")
			{
				Type type = DetermineTransferProfilesType(typeName);
				if (type != null)
				{
					return type;
				}
			}

			if (assemblyName == "SettingsContract")
			{
				Type type = DetermineSettingsContractType(typeName);
				if (type != null)
				{
					return type;
				}
			}

			// Matched exactly and whatever the assembly, so this bare List`1 name is always read
			// as a list of FML 1.x transfer profiles.
			if (typeName == "System.Collections.Generic.List`1")
			{
				return typeof(List<OldDataImporter.Fml1XAndOlderDataImporter.Profile.TransferProfile>);
			}

			// Type.GetType returns null for a name it can't load, so an unknown type reaches the
			// exception below; a type that does load is still accepted only if its full name is
			// listed in ExpectedFrameworkTypes.
			Type frameworkType = Type.GetType($"{typeName}, {assemblyName}");
			if (frameworkType != null && ExpectedFrameworkTypes.Contains(frameworkType.FullName))
			{
				return frameworkType;
			}

			throw new SerializationException($"The type '{typeName}' of assembly '{assemblyName}' is not one that FML 1.x saved.");
		}

		/// <summary>
		/// The framework types that FML 1.x's settings hold: the profile sequence, the dialog size and the window state.
		/// </summary>
		private static readonly string[] ExpectedFrameworkTypes =
		{
			typeof(Dictionary<string, int>).FullName,
			typeof(KeyValuePair<string, int>).FullName,
			EqualityComparer<string>.Default.GetType().FullName,
			typeof(System.Drawing.Size).FullName,
			typeof(System.Drawing.Point).FullName,
			typeof(System.Windows.Forms.FormWindowState).FullName,
			"System.Windows.WindowState",
		};

		/// <summary>
		/// Maps names read under the System.Windows.Forms assembly to the DSUtilities proxy types;
		/// null lets BindToType carry on with its later checks.
		/// </summary>
		private static Type DetermineWindowsFormsType(string typeName)
		{
			if (typeName == "DSUtilities.Controls.ProxySettings")
			{
				return typeof(DSUtilities.Controls.ProxySettings);
			}

			if (typeName == "DSUtilities.Controls.ProxyProtocol")
			{
				return typeof(DSUtilities.Controls.ProxyProtocol);
			}

			return null;
		}

		private static Type DetermineDSUtilitiesType(string typeName)
		{
			if (typeName == "DSUtilities.Controls.Themes.ControlsTheme")
			{
				return typeof(DSUtilities.Controls.Themes.ControlsTheme);
			}

			if (typeName == "DSUtilities.Controls.ProxySettings")
			{
				return typeof(DSUtilities.Controls.ProxySettings);
			}

			if (typeName == "DSUtilities.Controls.ProxyProtocol")
			{
				return typeof(DSUtilities.Controls.ProxyProtocol);
			}

			return null;
		}

		/// <summary>
		/// Handles names under the TransferProfiles assembly: besides the two transfer mode enums,
		/// it maps the local copies of the FML 1.x settings and profile types by their full names.
		/// </summary>
		private static Type DetermineTransferProfilesType(string typeName)
		{
			if (typeName == "TransferProfiles.FileTransferMode")
			{
				return typeof(FileTransferMode);
			}

			if (typeName == "TransferProfiles.FolderTransferMode")
			{
				return typeof(FolderTransferMode);
			}

			if (typeName == "OldDataImporter.Fml1XAndOlderDataImporter.Settings.FtpConnectionSettings")
			{
				return typeof(FtpConnectionSettings);
			}

			if (typeName == "OldDataImporter.Fml1XAndOlderDataImporter.Settings.FtpMode")
			{
				return typeof(FtpMode);
			}

			if (typeName == "OldDataImporter.Fml1XAndOlderDataImporter.Settings.DataTransferMode")
			{
				return typeof(DataTransferMode);
			}

			if (typeName == "OldDataImporter.Fml1XAndOlderDataImporter.Settings.FtpProxySetting")
			{
				return typeof(FtpProxySetting);
			}

			if (typeName == "OldDataImporter.Fml1XAndOlderDataImporter.Settings.SslType")
			{
				return typeof(SslType);
			}

			if (typeName == "OldDataImporter.Fml1XAndOlderDataImporter.Settings.KeepAliveCommand")
			{
				return typeof(KeepAliveCommand);
			}

			if (typeName == "OldDataImporter.Fml1XAndOlderDataImporter.Settings.TransferProtocol")
			{
				return typeof(TransferProtocol);
			}

			if (typeName == "OldDataImporter.Fml1XAndOlderDataImporter.Profile.TransferProfile")
			{
				return typeof(OldDataImporter.Fml1XAndOlderDataImporter.Profile.TransferProfile);
			}

			if (typeName == "OldDataImporter.Fml1XAndOlderDataImporter.Profile.FolderSettings")
			{
				return typeof(FolderSettings);
			}

			if (typeName == "OldDataImporter.Fml1XAndOlderDataImporter.Profile.Location")
			{
				return typeof(Location);
			}

			if (typeName == "OldDataImporter.Fml1XAndOlderDataImporter.Profile.FolderType")
			{
				return typeof(FolderType);
			}

			return null;
		}

		/// <summary>
		/// Maps the SettingsContract application settings, state and language types to their local
		/// counterparts.
		/// </summary>
		private static Type DetermineSettingsContractType(string typeName)
		{
			if (typeName == "SettingsContract.ApplicationSettings")
			{
				return typeof(ApplicationSettings);
			}

			if (typeName == "SettingsContract.ApplicationState")
			{
				return typeof(ApplicationState);
			}

			if (typeName == "SettingsContract.ApplicationLanguage")
			{
				return typeof(ApplicationLanguage);
			}

			return null;
		}
	}

	public class Fml1XImporter
	{
		private readonly IBinarySerializer<OldDataImporter.Fml1XAndOlderDataImporter.Profile.TransferProfile> _transferProfileSerializer;

		private readonly IBinarySerializer<ApplicationSettings> _appSettingsSerializer;

		private readonly IBinarySerializer<List<OldDataImporter.Fml1XAndOlderDataImporter.Profile.TransferProfile>>
			_transferProfilesSerializer;

		/// <summary>
		/// Builds three serializers, for a single profile, for a profile list and for application
		/// settings; they are held in readonly fields for the life of the importer.
		/// </summary>
		public Fml1XImporter()
		{
			_transferProfileSerializer =
				SerializerFactory<OldDataImporter.Fml1XAndOlderDataImporter.Profile.TransferProfile>.Instance.
					CreateBinarySerializer();

			_transferProfilesSerializer =
				SerializerFactory<List<OldDataImporter.Fml1XAndOlderDataImporter.Profile.TransferProfile>>.Instance.
					CreateBinarySerializer();

			_appSettingsSerializer = SerializerFactory<ApplicationSettings>.Instance.CreateBinarySerializer();
		}

		/// <summary>
		/// Deserializes one stored profile and converts it; the binder throws a
		/// SerializationException for any type it doesn't know.
		/// </summary>
		public ITransferProfile GetProfile(byte[] serializedProfile)
		{
			OldDataImporter.Fml1XAndOlderDataImporter.Profile.TransferProfile profile =
				_transferProfileSerializer.Deserialize(serializedProfile, new Fml1XBinder());

			return ConvertTransferProfile(profile);
		}

		private static ITransferProfile ConvertTransferProfile(OldDataImporter.Fml1XAndOlderDataImporter.Profile.ITransferProfile profile)
		{
			// Only the name and the two folders are carried over; no other profile data is read
			// here.
			return new QuickConnectProfile(profile.Name, ConvertFolderSettings(profile.SourceFolder),
				ConvertFolderSettings(profile.DestinationFolder));
		}

		private static FtpTransferCore.ClientSettings.IClientSettings ConvertFolderSettings(IFolderSettings settings)
		{
			// A System folder becomes local settings holding just its path; every other folder
			// type is treated as an FTP folder with connection settings.
			if (settings.Type == FolderType.System)
			{
				return new FtpTransferCore.ClientSettings.LocalClientSettings
					   {
						   CurrentWorkingDirectory = settings.Path,
					   };
			}

			return new FtpTransferCore.ClientSettings.FtpClientSettings
				   {
					   CurrentWorkingDirectory = settings.Path,
					   FtpConnectionSettings = ConvertFtpConnectionSettings(settings.FtpSettings),
				   };
		}

		private static FtpTransferCore.ClientSettings.FtpConnectionSettings ConvertFtpConnectionSettings(IFtpConnectionSettings settings)
		{
			// The proxy is set to a new default ProxySettings instead of being carried over from
			// the stored settings.
			return new FtpTransferCore.ClientSettings.FtpConnectionSettings(settings.Host, settings.Port)
				   {
					   UserName = settings.UserName,
					   Password = settings.Password,
					   UseAnonymousCredential = settings.UseAnonymous,
					   SslMode = ConvertSslMode(settings),
					   Mode = ConvertMode(settings),
					   Protocol = ConvertTransferProtocol(settings),
					   ProxySetting = new FtpTransferCore.ClientSettings.ProxySettings(),
				   };
		}

		private static FtpTransferCore.FtpComponentContract.Enums.SslMode ConvertSslMode(IFtpConnectionSettings settings)
		{
			// Explicit and Implicit map one to one; any other SslType yields SslMode.None.
			if (settings.SslType == SslType.Explicit)
			{
				return FtpTransferCore.FtpComponentContract.Enums.SslMode.Explicit;
			}

			if (settings.SslType == SslType.Implicit)
			{
				return FtpTransferCore.FtpComponentContract.Enums.SslMode.Implicit;
			}

			return FtpTransferCore.FtpComponentContract.Enums.SslMode.None;
		}

		private static FtpTransferCore.FtpComponentContract.Enums.FtpMode ConvertMode(IFtpConnectionSettings settings)
		{
			// Only Active stays Active; every other stored mode becomes Passive.
			if (settings.Mode == FtpMode.Active)
			{
				return FtpTransferCore.FtpComponentContract.Enums.FtpMode.Active;
			}

			return FtpTransferCore.FtpComponentContract.Enums.FtpMode.Passive;
		}

		private static FtpTransferCore.FtpComponentContract.Enums.TransferProtocol ConvertTransferProtocol(IFtpConnectionSettings settings)
		{
			switch (settings.Protocol)
			{
				case OldDataImporter.Fml1XAndOlderDataImporter.Settings.TransferProtocol.Ftp:
					return FtpTransferCore.FtpComponentContract.Enums.TransferProtocol.Ftp;

				case OldDataImporter.Fml1XAndOlderDataImporter.Settings.TransferProtocol.Ftps:
					return FtpTransferCore.FtpComponentContract.Enums.TransferProtocol.Ftps;

				case OldDataImporter.Fml1XAndOlderDataImporter.Settings.TransferProtocol.Sftp:
					return FtpTransferCore.FtpComponentContract.Enums.TransferProtocol.Sftp;

				// An unknown stored protocol value falls back to plain FTP.
				default:
					return FtpTransferCore.FtpComponentContract.Enums.TransferProtocol.Ftp;
			}
		}

		public IApplicationSettings GetAppSettings(byte[] appSettings)
		{
			// The deserialized ApplicationSettings is returned as it is, typed as
			// IApplicationSettings.
			return _appSettingsSerializer.Deserialize(appSettings, new Fml1XBinder());
		}

		public List<ITransferProfile> GetProfiles(byte[] transferProfiles)
		{
			List<OldDataImporter.Fml1XAndOlderDataImporter.Profile.TransferProfile> deserializedProfiles =
				_transferProfilesSerializer.Deserialize(transferProfiles, new Fml1XBinder());

			// Profiles are converted one by one in stored order, so positions match the stored
			// list; an empty list gives an empty result.
			List<ITransferProfile> converted = new List<ITransferProfile>();
			foreach (OldDataImporter.Fml1XAndOlderDataImporter.Profile.TransferProfile profile in deserializedProfiles)
			{
				converted.Add(ConvertTransferProfile(profile));
			}

			return converted;
		}
	}
}
