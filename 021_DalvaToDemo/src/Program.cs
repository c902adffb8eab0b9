using System;
using System.Windows.Forms;

namespace DalvaToDemo
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Both directories come from the program's settings, relative to its own directory.
            string valnebexMainDir = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, System.Configuration.ConfigurationManager.AppSettings["ValnebexMainDirectory"]);
            string valnebexAssemblyDir = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, System.Configuration.ConfigurationManager.AppSettings["ValnebexAssemblyDirectory"]);
            // The handler must be hooked before the form is built, since constructing it is what
            // first loads the Valnebex assemblies.
            MyUtil.PrepareResolveAssemblyEventHandler();
            MyUtil.AssignValnebexDirectories(valnebexMainDir, valnebexAssemblyDir);

            PrivenexDemoForm form;
            try {
                form = new PrivenexDemoForm();
            }
            catch (System.IO.FileNotFoundException) {
                // A missing assembly has already been reported by the resolver, so the program
                // just ends without a form.
                return;
            }
            Application.Run(form); ;
        }
    }
}
