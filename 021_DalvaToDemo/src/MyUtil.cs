/*
 * Lets the runtime load assemblies from a configured directory when normal probing fails.
 * AssignValnebexDirectories stores the paths in static fields. PrepareResolveAssemblyEventHandler
 * hooks MyResolveEventHandler to AppDomain.AssemblyResolve. The handler reads the assembly
 * directory only when it fires, so the paths must be assigned before the first resolve, not before
 * hooking.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace DalvaToDemo
{
    public class MyUtil
    {
        private static string myValnebexMainDirectory;
        private static string myValnebexAssemblyDirectory;

        public static string GetValnebexMainDirectory() {
            return myValnebexMainDirectory;
        }

        public static void AssignValnebexDirectories(string valnebexMainDir, string valnebexAssemblyDir) {
            MyUtil.myValnebexMainDirectory = valnebexMainDir;
            MyUtil.myValnebexAssemblyDirectory = valnebexAssemblyDir;
        }

        public static void PrepareResolveAssemblyEventHandler()
        {
            AppDomain currentDomain = AppDomain.CurrentDomain;
            currentDomain.AssemblyResolve += new ResolveEventHandler(MyResolveEventHandler);
        }

        private static Assembly MyResolveEventHandler(object sender, ResolveEventArgs args)
        {
            string asbName = args.Name.Substring(0, args.Name.IndexOf(","));

            string valnebexAssemblyDir = MyUtil.myValnebexAssemblyDirectory;
            // For directory "C:\lib" and name "Foo" the probe path is "C:\lib\Foo.dll".
            string fullName = valnebexAssemblyDir + "\\" + asbName + ".dll";
            Assembly rval = null;
            if(System.IO.File.Exists(fullName))
                rval = Assembly.LoadFrom(fullName);
            // When the file is absent, the user is told, and null is returned so the runtime
            // reports the load failure itself.
            if(null==rval) {
                string info="";
                info+="Assembly '" + asbName + "' is Not Found!\n(path = '" + fullName + "')\nApplication can not be run. Completed.";
                MessageBox.Show(info, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return rval;
        }
    }
}
