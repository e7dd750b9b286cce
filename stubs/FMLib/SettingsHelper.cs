// Stand-in for the maker's FMLib library, which can't be had: a small working replacement
// written from what this program calls.
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

namespace FMLib.FormsStuff
{
    /// <summary>
    /// Keeps a form's place and size in the settings' WindowBounds setting (a Rectangle).
    /// </summary>
    public static class SettingsHelper
    {
        public static void LoadSettings(Form form, ApplicationSettingsBase settings)
        {
            // An empty rectangle, the default, leaves the form where it opens by itself.
            Rectangle bounds = (Rectangle)settings["WindowBounds"];
            if (bounds.Width <= 0 || bounds.Height <= 0)
                return;
            form.StartPosition = FormStartPosition.Manual;
            form.Bounds = bounds;
        }

        /// <summary>
        /// Stores the form's place and size, then saves all the settings to disk.
        /// </summary>
        public static void SaveSettings(Form form, ApplicationSettingsBase settings)
        {
            settings["WindowBounds"] = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
            settings.Save();
        }
    }
}
