/*
 * Holds one proxy configuration and writes it to, and reads it back from, .NET serialization by
 * hand through ISerializable. GetObjectData stores each of the eight properties under its own
 * name, and the protected constructor reads the same names back. Both sides must therefore use
 * identical keys.
 */
using System;
using System.Runtime.Serialization;

namespace DSUtilities.Controls
{
    /// <summary>
    /// The proxy settings of the older products, as they were saved.
    /// </summary>
    [Serializable]
    public class ProxySettings : ISerializable
    {
        public ProxySettings()
        {
        }

        /// <summary>
        /// The formatter calls this constructor. A key missing from the stream makes
        /// SerializationInfo throw, so all eight have to be present.
        /// </summary>
        protected ProxySettings(SerializationInfo info, StreamingContext context)
        {
            Host = info.GetString("Host");
            Port = info.GetInt32("Port");
            UserName = info.GetString("UserName");
            Password = info.GetString("Password");
            AuthenticationRequired = info.GetBoolean("AuthenticationRequired");
            AutoDetect = info.GetBoolean("AutoDetect");
            Enabled = info.GetBoolean("Enabled");
            // The enum is read as a value of its own type, matching the boxed value that
            // GetObjectData adds.
            ProxyProtocol = (ProxyProtocol)info.GetValue("ProxyProtocol", typeof(ProxyProtocol));
        }

        public string Host { get; set; }

        public int Port { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public bool AuthenticationRequired { get; set; }

        public bool AutoDetect { get; set; }

        public bool Enabled { get; set; }

        public ProxyProtocol ProxyProtocol { get; set; }

        /// <summary>
        /// This is virtual, so a derived class can add its own values after calling this one.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Host", Host);
            info.AddValue("Port", Port);
            info.AddValue("UserName", UserName);
            info.AddValue("Password", Password);
            info.AddValue("AuthenticationRequired", AuthenticationRequired);
            info.AddValue("AutoDetect", AutoDetect);
            info.AddValue("Enabled", Enabled);
            info.AddValue("ProxyProtocol", ProxyProtocol);
        }
    }

    /// <summary>
    /// The members have no explicit numbers, so their order fixes the stored value (None is 0);
    /// reordering them changes what a saved number means.
    /// </summary>
    public enum ProxyProtocol
    {
        None,
        System,
        Ftp,
        Https,
        Socks5,
        Http11
    }
}
