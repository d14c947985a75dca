/*
 * Holds one folder of an FML 1.x profile: an id, a location, a path, a folder type and optional
 * FTP connection settings. The class is marked serializable so the binary format can rebuild it.
 * Equality and hashing both use all five fields, and Clone makes a copy with its own FTP settings.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace OldDataImporter.Fml1XAndOlderDataImporter.Profile
{
	[Serializable]
	public class FolderSettings : IFolderSettings, ICloneable, IEquatable<IFolderSettings>
	{
		private long _id;

		private Location _location;

		private string _path;

		private FolderType _type;

		private Settings.IFtpConnectionSettings _ftpSettings;

		public long Id { get => _id; set => _id = value; }

		public Location Location { get => _location; set => _location = value; }

		public string Path { get => _path; set => _path = value; }

		public FolderType Type { get => _type; set => _type = value; }

		public Settings.IFtpConnectionSettings FtpSettings { get => _ftpSettings; set => _ftpSettings = value; }

		public bool Equals(FolderSettings other)
		{
			if (ReferenceEquals(null, other))
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			// Two folders are equal only when all five fields match; FTP settings go through
			// AreFtpSettingsEqual, where two nulls count as equal.
			return Id == other.Id
				&& Location == other.Location
				&& Path == other.Path
				&& Type == other.Type
				&& AreFtpSettingsEqual(other);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SuppressMessage("ReSharper", "NonReadonlyMemberInGetHashCode")]
		[SuppressMessage("ReSharper", "BaseObjectGetHashCodeCallInGetHashCode")]
		public override int GetHashCode()
		{
			// The unchecked block lets the multiply by 397 wrap on overflow instead of throwing; a
			// null Path or FtpSettings adds 0 to the hash.
			unchecked
			{
				int hashCode = Id.GetHashCode();
				hashCode = (hashCode * 397) ^ Location.GetHashCode();
				hashCode = (hashCode * 397) ^ (Path != null ? Path.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ Type.GetHashCode();
				hashCode = (hashCode * 397) ^ (FtpSettings != null ? FtpSettings.GetHashCode() : 0);

				return hashCode;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public object Clone()
		{
			// Id is not set here, so the copy keeps the default id 0; FtpSettings is cloned when
			// present and left null otherwise.
			return new FolderSettings
				   {
					   Path = Path,
					   Location = Location,
					   Type = Type,
					   FtpSettings = (Settings.IFtpConnectionSettings)FtpSettings?.Clone()
				   };
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Equals(IFolderSettings other)
		{
			if (ReferenceEquals(null, other))
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			return Id == other.Id
				&& Location == other.Location
				&& Path == other.Path
				&& Type == other.Type
				&& AreFtpSettingsEqual(other);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Equals(object obj)
		{
			// This check requires the exact same runtime type, so a subclass instance never equals
			// a FolderSettings through this overload, while Equals(IFolderSettings) accepts any
			// implementation.
			if (obj is null || GetType() != obj.GetType())
			{
				return false;
			}

			return Equals((FolderSettings)obj);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool AreFtpSettingsEqual(IFolderSettings other)
		{
			// When both are null they count as equal; if only this side is null the result is
			// false, and otherwise the comparison is left to this side's Equals.
			if (FtpSettings == null && other.FtpSettings == null)
			{
				return true;
			}

			return FtpSettings != null && FtpSettings.Equals(other.FtpSettings);
		}
	}
}
