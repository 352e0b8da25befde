using System;
using System.Windows.Forms;

namespace IsoIntegrator
{
    static class Program
    {
        /// <summary>
        /// Windows Forms and its common dialogs need a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new IsoIntegratorForm());
        }
    }
}
