using System;

namespace OldDataImporter.Fml1XAndOlderDataImporter.Settings
{
    [Serializable]
    public class FtpConnectionSettings : IFtpConnectionSettings, ICloneable, IEquatable<FtpConnectionSettings>
    {
        int _retryCount;
        TimeSpan _retryInterval;

        /// <summary>
        /// SetDefaults runs first so the retry values pass their range checks before the caller's
        /// values are assigned.
        /// </summary>
        public FtpConnectionSettings(string host, int port, string userName, string password)
        {
            SetDefaults();
            Host = host;
            Port = port;
            UserName = userName;
            Password = password;
        }

        #region IFtpConnectionSettings Members

        /// <summary>
        /// Gets or sets the host.
        /// </summary>
        /// <value>The host.</value>
        public string Host { get; set; }

        /// <summary>
        /// Gets or sets the name of the user.
        /// </summary>
        /// <value>The name of the user.</value>
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>The password.</value>
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        /// <value>The port.</value>
        public int Port { get; set; }

        /// <summary>
        /// Gets or sets the mode.
        /// </summary>
        /// <value>The mode.</value>
        public FtpMode Mode { get; set; }

        /// <summary>
        /// Gets or sets the protocol.
        /// </summary>
        /// <value>The protocol.</value>
        public TransferProtocol Protocol { get; set; }

        /// <summary>
        /// Gets or sets the type of the SSL.
        /// </summary>
        /// <value>The type of the SSL.</value>
        public SslType SslType { get; set; }

        /// <summary>
        /// Gets or sets the proxy setting.
        /// </summary>
        /// <value>The proxy setting.</value>
        public FtpProxySetting ProxySetting { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [use anonymous].
        /// </summary>
        /// <value><c>true</c> if [use anonymous]; otherwise, <c>false</c>.</value>
        public bool UseAnonymous { get; set; }

        /// <summary>
        /// Gets or sets the keep alive time.
        /// </summary>
        /// <value>The keep alive time.</value>
        public int KeepAliveTime { get; set; }

        /// <summary>
        /// Gets or sets the count of times to retry Ftp connections on connection fail.
        /// </summary>
        /// <value>The retry count.</value>
        public int RetryCount
        {
            get { return _retryCount; }

            set
            {
                // Accepts 0 to 99 inclusive. For example, 100 or -1 throws ArgumentException.
                if (value < 0 || value > 99)
                {
                    throw new ArgumentException("The value of retry count should be > 0 and > 99");
                }

                _retryCount = value;
            }
        }

        /// <summary>
        /// Gets or sets the duration between successive retries.
        /// </summary>
        /// <value>The retry interval.</value>
        public TimeSpan RetryInterval
        {
            get { return _retryInterval; }

            set
            {
                // Accepts 0 ms to 59 s inclusive. For example, 59.5 s throws because TotalSeconds
                // is 59.5, which is greater than 59.
                if (value.TotalMilliseconds < 0 || value.TotalSeconds > 59)
                {
                    throw new ArgumentException("Retry interval should be >= 0 ms and <= 59 s");
                }

                _retryInterval = value;
            }
        }
        #endregion

        /// <summary>
        /// sets the default values.
        /// </summary>
        public void SetDefaults()
        {
            // The default retry interval of 30 s lies inside the 0 to 59 s range that the setter
            // enforces.
            RetryCount = 3;
            RetryInterval = new TimeSpan(0, 0, 0, 30);
            KeepAliveTime = 25000;
        }

        /// <summary>
        /// Validates this instance.
        /// </summary>
        public void Validate()
        {
            // Host is always required. When UseAnonymous is set, the user name is not checked, and
            // the password is never checked.
            if (String.IsNullOrEmpty(Host))
            {
                throw new ArgumentNullException("Host", Constants.FtpSettings.HostCannotBeEmpty);
            }

            if (UseAnonymous)
            {
                return;
            }

            if (String.IsNullOrEmpty(UserName))
            {
                throw new ArgumentNullException("UserName", Constants.FtpSettings.UsernameCannotBeEmpty);
            }
        }

        /// <summary>
        /// Determines whether the specified System.Object is equal to the current System.Object.
        /// </summary>
        /// <param name="obj">The System.Object to compare with the current System.Object.</param>
        /// <returns>
        /// true if the specified System.Object is equal to the current System.Object; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (Object.ReferenceEquals(null, obj))
            {
                return false;
            }

            if (Object.ReferenceEquals(this, obj))
            {
                return true;
            }

            // The runtime types must match exactly, so a subclass instance never equals a base
            // instance.
            return obj.GetType() == GetType() && Equals((FtpConnectionSettings)obj);
        }

        /// <summary>
        /// Determines whether the specified <see cref="FtpConnectionSettings"/> is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="FtpConnectionSettings"/> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="FtpConnectionSettings"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(FtpConnectionSettings other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // ProxySetting is compared with FtpProxySetting's == operator, which uses value
            // equality and is true when both are null. KeepAliveTime is not compared.
            return Host == other.Host && UserName == other.UserName && Password == other.Password && Port == other.Port
                   && Mode == other.Mode && Protocol == other.Protocol && SslType == other.SslType
                   && this.ProxySetting == other.ProxySetting && this.UseAnonymous == other.UseAnonymous
                   && this.RetryInterval.Equals(other.RetryInterval) && this.RetryCount == other.RetryCount;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // Hashes only fields that Equals also compares, so equal instances get equal hashes.
            // For example, with Port 21 the step is hash = (hash * 397) ^ 21.
            int hash = (Host != null ? Host.GetHashCode() : 0);
            hash = (hash * 397) ^ (UserName != null ? UserName.GetHashCode() : 0);
            hash = (hash * 397) ^ (Password != null ? Password.GetHashCode() : 0);
            hash = (hash * 397) ^ Port;
            hash = (hash * 397) ^ Mode.GetHashCode();
            hash = (hash * 397) ^ Protocol.GetHashCode();
            hash = (hash * 397) ^ SslType.GetHashCode();
            hash = (hash * 397) ^ (ProxySetting != null ? ProxySetting.GetHashCode() : 0);
            hash = (hash * 397) ^ UseAnonymous.GetHashCode();
            return hash;
        }

        public static bool operator ==(FtpConnectionSettings left, FtpConnectionSettings right)
        {
            // Object.Equals returns true when both sides are null, false when exactly one is null,
            // and otherwise calls the virtual Equals.
            return Object.Equals(left, right);
        }

        public static bool operator !=(FtpConnectionSettings left, FtpConnectionSettings right)
        {
            return !Object.Equals(left, right);
        }

        public object Clone()
        {
            // RetryCount and RetryInterval go back through their setters, so the range checks run
            // again. KeepAliveTime is copied, even though Equals ignores it.
            var clone = new FtpConnectionSettings(Host, Port, UserName, Password)
                             {
                                 UseAnonymous = this.UseAnonymous,
                                 Protocol = this.Protocol,
                                 Mode = this.Mode,
                                 RetryCount = this.RetryCount,
                                 RetryInterval = this.RetryInterval,
                                 SslType = this.SslType,
                                 KeepAliveTime = this.KeepAliveTime
                             };

            // A null ProxySetting stays null in the clone; otherwise the clone gets its own copy.
            if (ProxySetting != null)
            {
                clone.ProxySetting = (FtpProxySetting)ProxySetting.Clone();
            }

            return clone;
        }
    }
}
