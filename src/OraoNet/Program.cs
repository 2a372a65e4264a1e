/*
 * Builds the main Orao form from the command-line arguments and hooks its idle handler, so it runs
 * each time the message queue empties. It then runs the message loop on that form and unhooks the
 * handler on exit.
 */
using System;
using System.Windows.Forms;

namespace Orao.Net
{
    static class Program
    {
        private static Orao form;
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            form = new Orao(args);
            Application.Idle += new EventHandler(form.Application_Idle);
            Application.ApplicationExit += new EventHandler(Application_ApplicationExit);
            Application.Run(form);
            form.Dispose();
        }

        private static void Application_ApplicationExit(object sender, EventArgs e)
        {
            // A new delegate built from the same target and method compares equal, so this removes
            // the handler added in Main.
            Application.Idle -= new EventHandler(form.Application_Idle);            
        }
    }
}
