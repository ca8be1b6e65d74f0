/*
 * Starts the Windows Forms app with visual styles and runs MainWindow until that window closes.
 */
using System;
using System.Windows.Forms;

namespace WebHistorian
{
    static class WebHistorian
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainWindow());
        }
    }
}
