using System;
using System.Windows.Forms;

namespace BelleVio
{
    static class Program
    {
        /// <summary>
        ///  The main entry point for the application. A first argument, when given, replaces
        ///  ENDPOINTURL.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            frmBelleVio form = new frmBelleVio();
            if (args.Length > 0) form.ENDPOINTURL = args[0];
            Application.Run(form);
        }
    }
}
