/*
 * Keeps the main window's state, size and location and supports writing them for serialization,
 * cloning and value comparison. The constructor only sets the window state to maximized; size and
 * location start at zero until a caller assigns them, as ApplicationSettings.SetDefaults does.
 */
using System;
using System.Drawing;
using Size = System.Drawing.Size;
using Point = System.Drawing.Point;
using System.Windows;
using System.Runtime.Serialization;
using SettingsContract;

namespace OldDataImporter.Fml1XAndOlderDataImporter
{
    [Serializable]
    internal sealed class ApplicationState : IApplicationState
    {
        #region Constructors

        internal ApplicationState()
        {
            SetDefaults();
        }

        #endregion

        #region Methods

        public void SetDefaults()
        {
            this.MainWindowState = WindowState.Maximized;
        }

        #region Properties

        public WindowState MainWindowState { get; set; }

        public Size MainWindowSize { get; set; }

        public Point MainWindowLocation { get; set; }

        #endregion

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null) throw new ArgumentNullException(nameof(info));

            info.AddValue("MainWindowState", this.MainWindowState, typeof(System.Windows.Forms.FormWindowState));
            info.AddValue("MainWindowSize", this.MainWindowSize, typeof(Size));
            info.AddValue("MainWindowLocation", this.MainWindowLocation, typeof(Point));
        }

        #endregion

        #region IClone

        /// <summary>
        /// Every value is an enum or a struct, so the copy does not share state with the original.
        /// </summary>
        public object Clone()
        {
            ApplicationState settings = new ApplicationState();

            settings.MainWindowState = this.MainWindowState;
            settings.MainWindowSize = this.MainWindowSize;
            settings.MainWindowLocation = this.MainWindowLocation;


            return settings;
        }

        #endregion

        public bool Equals(ISettings other)
        {
            // Any ISettings that is not an IApplicationState becomes null through the as cast and
            // compares unequal.
            return Equals(other as IApplicationState);
        }

        private bool Equals(IApplicationState other)
        {
            if (ReferenceEquals(null, other))
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // The static Equals boxes each value and compares by value, so any IApplicationState
            // with the same three values counts as equal, even one of another class.
            return Equals(other.MainWindowState, this.MainWindowState) && Equals(other.MainWindowSize, this.MainWindowSize)
                && Equals(other.MainWindowLocation, this.MainWindowLocation);
        }
    }
}
