/*
 * Looks up localized text by name in the assembly's embedded StringTable resources and can fill
 * its placeholders with arguments. Each static method creates its own ResourceManager and reads
 * the string for the calling thread's current UI culture. It then releases the manager's cached
 * sets before returning the text. The LoadFormattedString overloads differ only in how the
 * arguments reach String.Format. A private enum lists sensor alarm kinds, and the private
 * constructor leaves the class usable only through its static methods.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using System.Globalization;
using System.Threading;

namespace VirtualMatrixWinFormsLibrary
{
    public class StringTable : IDisposable
    {
        static public string LoadString( string strName )
        {
            if (String.IsNullOrEmpty(strName)) 
            return null;
            
            ResourceManager rm = new ResourceManager( "VirtualMatrixWinFormsLibrary.StringTable", Assembly.GetExecutingAssembly() );
            
            if ( rm == null )
            return null;
            
            string csStringRet = null;
            // Because the UI culture comes from the current thread, each thread can get text in
            // its own language. ResourceManager falls back to the neutral resources when there is
            // no culture-specific entry.
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            // The result is null when no resource has this name.
            csStringRet = rm.GetString( strName, culture );
            rm.ReleaseAllResources();
            return csStringRet;
        }

        /// <summary>
        /// The params array accepts any number of arguments; for a resource "{0} of {1}" with args
        /// 3 and 5, the result is "3 of 5".
        /// </summary>
        static public string LoadFormattedString( string strName, params Object[] args )
        {
            if (String.IsNullOrEmpty(strName))
            return null;

            ResourceManager rm = new ResourceManager( "VirtualMatrixWinFormsLibrary.StringTable", Assembly.GetExecutingAssembly() );
            
            if ( rm == null )
            return null;
            
            string csStringRet = null;
            string strFormat = null;
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            csStringRet = rm.GetString( strName, culture );
            // A missing name returns null here, without formatting.
            if ( csStringRet == null )
             return (null);
            
            // String.Format throws FormatException when the text has a placeholder such as {2} but
            // fewer args are given, or when its braces are malformed.
            strFormat = String.Format( csStringRet, args );
            rm.ReleaseAllResources();
            return strFormat;
         }

        /// <summary>
        /// This fixed three-argument form fills {0}, {1} and {2} from arg0, arg1 and arg2, in that
        /// order.
        /// </summary>
        static public string LoadFormattedString( string strName, Object arg0, Object arg1, Object arg2 )
        {
            if (String.IsNullOrEmpty(strName))
                return null;

            ResourceManager rm = new ResourceManager( "VirtualMatrixWinFormsLibrary.StringTable", Assembly.GetExecutingAssembly() );
            
            if ( rm == null )
                return null;
            
            string csStringRet = null;
            string strFormat = null;
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            csStringRet = rm.GetString( strName, culture );
            if ( csStringRet == null )
                return (null);
            strFormat = String.Format( csStringRet, arg0, arg1, arg2 );
            rm.ReleaseAllResources();
            return strFormat;
        }

        /// <summary>
        /// In this two-argument form, a placeholder of {2} or higher in the text makes
        /// String.Format throw.
        /// </summary>
        static public string LoadFormattedString( string strName, Object arg0, Object arg1 )
        {
            if (String.IsNullOrEmpty(strName))
            return null;

            ResourceManager rm = new ResourceManager( "VirtualMatrixWinFormsLibrary.StringTable", Assembly.GetExecutingAssembly() );
            
            if ( rm == null )
               return null;
           
            string csStringRet = null;
            string strFormat = null;
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            csStringRet = rm.GetString( strName, culture );
            if ( csStringRet == null )
              return (null);
            strFormat = String.Format( csStringRet, arg0, arg1 );
            rm.ReleaseAllResources();
            return strFormat;
        }

        /// <summary>
        /// In this one-argument form, only {0} can be filled.
        /// </summary>
        static public string LoadFormattedString( string strName, Object arg0 )
        {
            if (String.IsNullOrEmpty(strName))
            return null;

            ResourceManager rm = new ResourceManager( "VirtualMatrixWinFormsLibrary.StringTable", Assembly.GetExecutingAssembly() );
            
            if ( rm == null )
            return null;
            
            string csStringRet = null;
            string strFormat = null;
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            csStringRet = rm.GetString( strName, culture );
            if ( csStringRet == null )
            return (null);
            strFormat = String.Format( csStringRet, arg0 );
            rm.ReleaseAllResources();
            return strFormat;
        }

        private StringTable()
        {
        }

        #region Nested Types
        /// <summary>
        /// Implicit numbering makes the members 0 to 5 in order, so SENSOR_ALARM_TYPES_COUNT equals
        /// 6, the number of alarm kinds listed before it.
        /// </summary>
        private enum SensorAlarmTypes
        {
            SAT_INTRUSION = 0,
            SAT_MOTION_DETECTOR,
            SAT_SMOKE_DETECTOR,
            SAT_PERIMETER,
            SAT_FIRE_DETECTOR,
            SAT_OTHER,
            SENSOR_ALARM_TYPES_COUNT
        };
        #endregion // Nested Types
        // This code added to correctly implement the disposable pattern.
        protected virtual void Dispose(bool disposing)
        {
        }
        #region IDisposable Members
        public void Dispose()
        {
            // Do not change this code.  Put cleanup code in Dispose(bool disposing) above.
            Dispose( true );
            GC.SuppressFinalize( this );
        }
        #endregion
    }
}
