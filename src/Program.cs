using System;
using System.Windows.Forms;

namespace GearDXF
{
    static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment for clipboard, drag-and-drop and common
        /// dialogs.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
