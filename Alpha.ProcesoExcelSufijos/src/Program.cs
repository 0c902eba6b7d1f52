/*
 * Starts the desktop program: log4net is configured from the application configuration, visual
 * styles are enabled and Form1 runs on this STA thread until it closes. ConnectionString has a
 * public setter, so it can be pointed at another database, as the tests do.
 */
using log4net;
using System;
using System.Configuration;
using System.Windows.Forms;

namespace Alpha.ProcesoExcelSufijos
{
    public static class Program
    {
        public static readonly ILog log = LogManager.GetLogger(typeof(Program));

        /// <summary>
        /// The SINTIA database, from the connection string "Sintia" of App.config.
        /// </summary>
        public static string ConnectionString { get; set; } = ConfigurationManager.ConnectionStrings["Sintia"]?.ConnectionString;

        [STAThread]
        static void Main()
        {
            log4net.Config.XmlConfigurator.Configure();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
