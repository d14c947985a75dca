namespace OldDataImporter.Calvefen5XAndOlderDataImporter.Persisters.Fbdb
{
    using System;
    using System.Security.Permissions;

    using StringResources;
    using System.Runtime.Serialization;

    [Serializable]
    public class ConnectionNotOpenedException
        : Exception, System.Runtime.Serialization.ISerializable
    {
        #region .ctors

        /// <summary>
        /// Initializes a new instance of the ConnectionNotOpenedException class.
        /// </summary>
        public ConnectionNotOpenedException()
        {
            // Message is overridden to return this field, so the parameterless constructor reports
            // the resource text even though base receives no message.
            this._message = Strings.ConnectionIsNotOpened;
        }

        /// <summary>
        /// Initializes a new instance of the ConnectionNotOpenedException class.
        /// </summary>
        /// <param name="message">message.</param>
        public ConnectionNotOpenedException(string message)
            : base(message)
        {
            this._message = message;
        }

        /// <summary>
        /// Initializes a new instance of the ConnectionNotOpenedException class.
        /// </summary>
        /// <param name="message">message.</param>
        /// <param name="innerException">innerException.</param>
        public ConnectionNotOpenedException(string message, Exception innerException)
            : base(message, innerException)
        {
            this._message = message;
            this.InnerException = innerException;
        }

        /// <summary>
        /// Initializes a new instance of the ConnectionNotOpenedException class.
        /// </summary>
        /// <param name="serializationInfo">serializationInfo.</param>
        /// <param name="streamingContext">streamingContext.</param>
        protected ConnectionNotOpenedException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
            // The base class writes its own message under "Message". That is null after the
            // parameterless constructor, so deserialization falls back to the resource text.
            this._message = serializationInfo.GetString("Message") ?? Strings.ConnectionIsNotOpened;
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// ISerializable member.
        /// </summary>
        /// <param name="info">info.</param>
        /// <param name="context">context.</param>
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Adds nothing beyond base; _message is rebuilt from the base "Message" entry.
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// The explicit interface path rejects a null info before delegating to the public
        /// override.
        /// </summary>
        void System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            this.GetObjectData(info, context);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the Message property that represents exception message.
        /// </summary>
        public override string Message
        {
            get { return this._message; }
        }

        /// <summary>
        /// Gets or sets the InnerException property that represents exception.
        /// </summary>
        public Exception InnerException { get; private set; }

        #endregion

        #region Members

        private readonly string _message;

        #endregion
    }
}
