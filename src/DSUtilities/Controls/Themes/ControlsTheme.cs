/*
 * Names the control themes; Blue is the only one.
 */
namespace DSUtilities.Controls.Themes
{
    public enum ControlsTheme
    {
        Blue
    }
}
