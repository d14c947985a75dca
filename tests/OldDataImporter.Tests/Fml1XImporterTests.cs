/*
 * Checks that Fml1XImporter turns binary streams laid out as FML 1.x wrote them into current
 * profiles. WriteAsFml1X builds such a stream with a BinaryFormatter whose binder renames types to
 * the old assembly names and whose surrogate writes a profile as named values. Fml1XProfile and
 * Ftp supply a profile with a local source and an FTP destination, and ConvertedFtp pulls the FTP
 * connection back out of the result. The tests cover one profile, a list, the mapping of SSL type,
 * mode and protocol, proxy cloning, and refusal of a stream of another type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using FtpTransferCore.ClientSettings;
using OldDataImporter.Fml1XAndOlderDataImporter;
using OldDataImporter.Fml1XAndOlderDataImporter.Profile;
using OldDataImporter.Fml1XAndOlderDataImporter.Settings;
using TransferProfiles;
using Xunit;
using Enums = FtpTransferCore.FtpComponentContract.Enums;
using Fml1XFtpConnectionSettings = OldDataImporter.Fml1XAndOlderDataImporter.Settings.FtpConnectionSettings;
using Fml1XTransferProfile = OldDataImporter.Fml1XAndOlderDataImporter.Profile.TransferProfile;

namespace OldDataImporter.Tests
{
    public class Fml1XImporterTests
    {
        /// <summary>
        /// Writes a stream the way FML 1.x did: under its assembly and type names, with a profile's
        /// values under the keys that TransferProfile's serialization constructor reads.
        /// </summary>
        static byte[] WriteAsFml1X(object graph)
        {
            // The surrogate applies only to the FML 1.x profile type, in every streaming context,
            // so other objects in the graph, such as folder and FTP settings, are written by the
            // formatter's usual rules.
            var surrogates = new SurrogateSelector();
            surrogates.AddSurrogate(typeof(Fml1XTransferProfile), new StreamingContext(StreamingContextStates.All), new TransferProfileSurrogate());
            var formatter = new BinaryFormatter { Binder = new Fml1XNamesBinder(), SurrogateSelector = surrogates };
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, graph);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Renames only on the way out; where both outputs stay null, the formatter keeps the
        /// type's real assembly and type name.
        /// </summary>
        sealed class Fml1XNamesBinder : SerializationBinder
        {
            public override void BindToName(Type serializedType, out string assemblyName, out string typeName)
            {
                assemblyName = null;
                typeName = null;
                // A list of profiles is written under the bare generic list name, without its type
                // argument, and under its default assembly.
                if (serializedType == typeof(List<Fml1XTransferProfile>))
                    typeName = "System.Collections.Generic.List`1";
                else if (serializedType.Namespace.StartsWith("OldDataImporter.Fml1XAndOlderDataImporter"))
                    assemblyName = "TransferProfiles";
                else if (serializedType.Namespace.StartsWith("DSUtilities"))
                    assemblyName = "DSUtilities";
            }

            /// <summary>
            /// Nothing is read through this binder; returning null would leave any lookup to the
            /// formatter's default binding.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                return null;
            }
        }

        /// <summary>
        /// Used for writing only: these seven values are all the stream holds for a profile, and
        /// SetObjectData throws because nothing is deserialized through it.
        /// </summary>
        sealed class TransferProfileSurrogate : ISerializationSurrogate
        {
            public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
            {
                var profile = (Fml1XTransferProfile)obj;
                info.AddValue("Name", profile.Name);
                info.AddValue("ProfileGuid", profile.ProfileGuid);
                info.AddValue("SourceFolder", profile.SourceFolder);
                info.AddValue("DestinationFolder", profile.DestinationFolder);
                info.AddValue("DownloadSpeedLimit", profile.DownloadSpeedLimit);
                info.AddValue("UploadSpeedLimit", profile.UploadSpeedLimit);
                info.AddValue("LastConnectedTime", profile.LastConnectedTime);
            }

            public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// The source is a plain system folder and the destination an FTP folder carrying the given
        /// connection, which the first test reads back as LocalClientSettings on the left and FTP
        /// settings on the right.
        /// </summary>
        static Fml1XTransferProfile Fml1XProfile(string name, Fml1XFtpConnectionSettings ftp)
        {
            var source = new FolderSettings { Type = FolderType.System, Path = @"C:\Data" };
            var destination = new FolderSettings { Type = FolderType.Ftp, Path = "/upload", FtpSettings = ftp };
            return new Fml1XTransferProfile(name, source, destination);
        }

        /// <summary>
        /// Host, port, user, password and proxy are fixed so the tests can compare against them;
        /// only SSL type, mode and protocol vary, defaulting to none, active and plain FTP.
        /// </summary>
        static Fml1XFtpConnectionSettings Ftp(SslType sslType = SslType.None, FtpMode mode = FtpMode.Active,
            OldDataImporter.Fml1XAndOlderDataImporter.Settings.TransferProtocol protocol = OldDataImporter.Fml1XAndOlderDataImporter.Settings.TransferProtocol.Ftp)
        {
            return new Fml1XFtpConnectionSettings("ftp.example.org", 2121, "me", "secret")
            {
                SslType = sslType,
                Mode = mode,
                Protocol = protocol,
                ProxySetting = new FtpProxySetting { Host = "proxy.example.org", Port = 3128 }
            };
        }

        /// <summary>
        /// Fails the test unless the right side came out as FtpClientSettings, then returns its
        /// connection settings for comparison.
        /// </summary>
        static FtpTransferCore.ClientSettings.FtpConnectionSettings ConvertedFtp(TransferProfiles.ITransferProfile profile)
        {
            return Assert.IsType<FtpClientSettings>(profile.RightFileManagerSettings).FtpConnectionSettings;
        }

        [Fact]
        public void GetProfile_ConvertsALocalSourceAndAnFtpDestination()
        {
            var ftp = Ftp(SslType.Explicit, FtpMode.Passive, OldDataImporter.Fml1XAndOlderDataImporter.Settings.TransferProtocol.Ftps);
            ftp.UseAnonymous = true;

            var profile = Assert.IsType<QuickConnectProfile>(new Fml1XImporter().GetProfile(WriteAsFml1X(Fml1XProfile("Upload", ftp))));

            Assert.Equal("Upload", profile.Name);
            Assert.Equal(@"C:\Data", Assert.IsType<LocalClientSettings>(profile.LeftFileManagerSettings).CurrentWorkingDirectory);
            Assert.Equal("/upload", profile.RightFileManagerSettings.CurrentWorkingDirectory);
            var connection = ConvertedFtp(profile);
            Assert.Equal(("ftp.example.org", 2121, "me", "secret", true),
                (connection.Host, connection.Port, connection.UserName, connection.Password, connection.UseAnonymousCredential));
            Assert.Equal((Enums.SslMode.Explicit, Enums.FtpMode.Passive, Enums.TransferProtocol.Ftps),
                (connection.SslMode, connection.Mode, connection.Protocol));
            // Only the proxy's type is checked: the FML 1.x FtpProxySetting has to come out as
            // ProxySettings.
            Assert.IsType<ProxySettings>(connection.ProxySetting);
        }

        [Fact]
        public void GetProfiles_ConvertsEachProfileOfTheList()
        {
            var list = new List<Fml1XTransferProfile> { Fml1XProfile("First", Ftp()), Fml1XProfile("Second", Ftp()) };

            var profiles = new Fml1XImporter().GetProfiles(WriteAsFml1X(list));

            // Names in input order show that the list is converted element by element, without
            // reordering.
            Assert.Equal(new[] { "First", "Second" }, profiles.Select(p => p.Name));
            Assert.All(profiles, p => Assert.Equal("ftp.example.org", ConvertedFtp(p).Host));
        }

        [Theory]
        [InlineData(SslType.Implicit, FtpMode.Active, 2, Enums.SslMode.Implicit, Enums.FtpMode.Active, Enums.TransferProtocol.Sftp)]
        [InlineData(SslType.None, FtpMode.Active, 0, Enums.SslMode.None, Enums.FtpMode.Active, Enums.TransferProtocol.Ftp)]
        [InlineData(SslType.None, FtpMode.Passive, 7, Enums.SslMode.None, Enums.FtpMode.Passive, Enums.TransferProtocol.Ftp)]
        public void GetProfile_MapsSslTypeModeAndProtocol(SslType sslType, FtpMode mode, int protocol,
            Enums.SslMode expectedSslMode, Enums.FtpMode expectedMode, Enums.TransferProtocol expectedProtocol)
        {
            // The protocol arrives as an int and is cast, so a row can give any number; the third
            // row expects 7 to end up as plain Ftp, like 0.
            var ftp = Ftp(sslType, mode, (OldDataImporter.Fml1XAndOlderDataImporter.Settings.TransferProtocol)protocol);

            var connection = ConvertedFtp(new Fml1XImporter().GetProfile(WriteAsFml1X(Fml1XProfile("Mapped", ftp))));

            Assert.Equal((expectedSslMode, expectedMode, expectedProtocol), (connection.SslMode, connection.Mode, connection.Protocol));
        }

        [Fact]
        public void FtpProxySettingClone_KeepsEnabledAndAutoDetect()
        {
            // Clone returns object, hence the cast; both flags start true, so a clone that dropped
            // either one would show false.
            var clone = (FtpProxySetting)new FtpProxySetting { Enabled = true, AutoDetect = true }.Clone();

            Assert.Equal((true, true), (clone.Enabled, clone.AutoDetect));
        }

        [Fact]
        public void GetProfile_StreamOfATypeThatFml1XNeverSaved_IsRefused()
        {
            // A Version keeps its own System names, since the binder renames none of them, so the
            // importer must reject the stream with a SerializationException rather than return a
            // profile.
            Assert.Throws<SerializationException>(() => new Fml1XImporter().GetProfile(WriteAsFml1X(new Version(1, 2))));
        }
    }
}
