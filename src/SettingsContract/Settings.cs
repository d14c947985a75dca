/*
 * Declares the saved main-window state. It uses WPF's WindowState together with System.Drawing's
 * Size and Point, aliased so they don't clash with the Size and Point of System.Windows.
 */
using System.Windows;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;

namespace SettingsContract
{
    public interface ISettings
    {
    }

    public interface IApplicationState : ISettings
    {
        WindowState MainWindowState { get; set; }

        Size MainWindowSize { get; set; }

        Point MainWindowLocation { get; set; }
    }
}
