/*
 * Extends the library ProxySettings type with empty defaults, value equality and copying. A new
 * instance runs the base constructor, then resets eight proxy properties to empty, false, zero or
 * ProxyProtocol.None. A deserialized instance skips that reset and takes only what the base
 * restores. Equals compares all eight properties and requires the exact runtime type. GetHashCode
 * mixes six of them, and Clone copies all eight into a new instance.
 */
using System;
using System.Runtime.Serialization;

namespace OldDataImporter.Fml1XAndOlderDataImporter.Settings
{
    [Serializable]
    public class FtpProxySetting : DSUtilities.Controls.ProxySettings, IEquatable<FtpProxySetting>, ICloneable
    {
        /// <summary>
        /// SetDefaults is not called here, so every value comes from the base type's restore.
        /// </summary>
        private FtpProxySetting(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }

        public FtpProxySetting()
            : base() 
        {
            // SetDefaults runs after the base constructor, so these values replace whatever the
            // base assigned.
            SetDefaults();
        }


        private void SetDefaults()
        {
            Host = String.Empty;
            AuthenticationRequired = false;
            AutoDetect = false;
            Enabled = false;
            Password = String.Empty;
            Port = 0;
            ProxyProtocol = DSUtilities.Controls.ProxyProtocol.None;
            UserName = String.Empty;
        }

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

            // If obj's runtime type is a subclass, the result is false even when every property
            // matches.
            return obj.GetType() == typeof(FtpProxySetting) && Equals((FtpProxySetting)obj);
        }

        public bool Equals(FtpProxySetting other)
        {
            if (Object.ReferenceEquals(null, other))
            {
                return false;
            }

            if (Object.ReferenceEquals(this, other))
            {
                return true;
            }

            // Object.Equals on strings treats two nulls as equal, so a null Host matches a null
            // Host without throwing.
            return Object.Equals(other.Host, Host) && other.Port == Port && other.AuthenticationRequired.Equals(AuthenticationRequired) && Object.Equals(other.UserName, UserName) && Object.Equals(other.Password, Password) && Object.Equals(other.ProxyProtocol, ProxyProtocol) && other.Enabled == Enabled && other.AutoDetect == AutoDetect;
        }

        public override int GetHashCode()
        {
            // The unchecked block lets the multiplications by 397 wrap on overflow instead of
            // throwing in a checked build.
            unchecked
            {
                // Enabled and AutoDetect are left out of the hash. Equal instances still hash
                // alike, because Equals checks every field used here.
                int result = Port.GetHashCode();
                result = (result * 397) ^ (Host != null ? Host.GetHashCode() : 0);
                result = (result * 397) ^ AuthenticationRequired.GetHashCode();
                result = (result * 397) ^ (UserName != null ? UserName.GetHashCode() : 0);
                result = (result * 397) ^ (Password != null ? Password.GetHashCode() : 0);
                result = (result * 397) ^ ProxyProtocol.GetHashCode();
                return result;
            }
        }

        /// <summary>
        /// Object.Equals returns true for two nulls and false for one null, then defers to the
        /// virtual Equals.
        /// </summary>
        public static bool operator ==(FtpProxySetting lvalue, FtpProxySetting rvalue)
        {
            return Object.Equals(lvalue, rvalue);
        }

        public static bool operator !=(FtpProxySetting lvalue, FtpProxySetting rvalue)
        {
            return !Object.Equals(lvalue, rvalue);
        }

        public object Clone()
        {
            // The new instance first runs SetDefaults, and the initializer then overwrites all
            // eight properties. The clone therefore compares equal to its source.
            return new FtpProxySetting
                       {
                           Host = this.Host,
                           Port = this.Port,
                           AuthenticationRequired = this.AuthenticationRequired,
                           UserName = this.UserName,
                           Password = this.Password,
                           ProxyProtocol = this.ProxyProtocol,
                           Enabled = this.Enabled,
                           AutoDetect = this.AutoDetect
                       };
        }
    }
}
