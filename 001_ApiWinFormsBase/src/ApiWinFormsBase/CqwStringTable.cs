/*
 * Looks up named strings from the StringTable resource of this assembly's namespace in the calling
 * thread's current UI culture, and can fill up to three format placeholders in them. Each public
 * method goes through one private lookup, which returns null for a null or empty name or a missing
 * entry. The formatting overloads return that null unchanged instead of formatting it.
 */
using System;
using System.Text;

using System.Resources;
using System.Reflection;
using System.Globalization;
using System.Threading;

namespace ApiWinFormsBase 
{
    public class CqwStringTable : IDisposable
    {
        public static String LoadString(String strName)
        {
            String sResource = null;

            sResource = LoadResourceString(strName);

            if (sResource == null)
                return null;

            return sResource;
        }

        public static string LoadFormattedString(string strName, 
                                                 object arg0, 
                                                 object arg1, 
                                                 object arg2)
        {
            String sResource = null;
            String sFormatted = null;

            sResource = LoadResourceString(strName);

            if (sResource == null)
                return null;

            // String.Format throws if the resource refers to a placeholder index above 2, such as
            // "{3}"; a resource "{0} of {1}" with 3, 7, "x" gives "3 of 7".
            sFormatted = String.Format(sResource, arg0, arg1, arg2);

            return sFormatted;
        }

        public static String LoadFormattedString(String strName, 
                                                 object arg0, 
                                                 object arg1)
        {
            String sResource = null;
            String sFormatted = null;

            sResource = LoadResourceString(strName);

            if (sResource == null)
                return null;

            // Only indexes 0 and 1 are valid here, so a resource written for the three-argument
            // overload throws.
            sFormatted = String.Format(sResource, arg0, arg1);

            return sFormatted;
        }

        public static String LoadFormattedString(String strName, 
                                                 object arg0)
        {
            String sResource = null;
            String sFormatted = null;

            sResource = LoadResourceString(strName);

            if (sResource == null)
                return null;

            sFormatted = String.Format(sResource, arg0);

            return sFormatted;
        }

        private CqwStringTable()
        {
        }

        private static String LoadResourceString(string sName)
        {
            ResourceManager       rm             = null;
            string                sResourceString = null;
            CultureInfo           currentCulture = null;

            sResourceString = null;
            if (String.IsNullOrEmpty(sName))
                return null;

            // The base name is the namespace plus ".StringTable", for example
            // "ApiWinFormsBase.StringTable", and a new manager is built on every call.
            rm = new ResourceManager(typeof(CqwStringTable).Namespace + ".StringTable",
                                     Assembly.GetExecutingAssembly());

            if (rm == null)
                return null;

            // The culture is read on each call, so changing the thread's UI culture affects the
            // next lookup without any reset.
            currentCulture = Thread.CurrentThread.CurrentUICulture;
    
            sResourceString = rm.GetString(sName,currentCulture);

            if (sResourceString == null)
            {
                return null;
            }
            else
            {
                // Cached resource sets are released only after a successful lookup.
                rm.ReleaseAllResources();
                return sResourceString;
            }
        }

	    /// <summary>
	    /// Called with true from Dispose.
	    /// </summary>
	    protected virtual void Dispose(bool disposing)
	    {				
		    if (disposing)
		    {
			    // Release all CLR resources.

                ReleaseNativeResources();
		    }
	    }

	    private void ReleaseNativeResources()
	    {
	    }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            // Tells the garbage collector not to run a finalizer for this instance.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
