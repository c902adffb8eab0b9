/*
 * Loads bitmaps, icons and cursors by name from the assembly's embedded ImageResources resource
 * set. Each static loader builds a fresh ResourceManager, fetches the named object, converts it
 * with "as", and then releases the manager's cached resource sets, so no state is kept between
 * calls. The private constructor leaves the class usable only through these static methods.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows;
using System.Windows.Forms;

namespace VirtualMatrixWinFormsLibrary
{
    class ImageResources : IDisposable
    {
        public static System.Drawing.Bitmap LoadBitMap( string strName )
        {
            // A null or empty name returns null before any resource lookup.
            if (String.IsNullOrEmpty(strName))
            return null;

            ResourceManager rm = new ResourceManager( "VirtualMatrixWinFormsLibrary.ImageResources", Assembly.GetExecutingAssembly() );
            
            if ( rm == null )
               return null;
            
            Bitmap bitmap = null;
            // The "as" cast gives null both when no resource has this name and when the resource
            // holds another type, e.g. an icon asked for as a bitmap.
            bitmap = rm.GetObject( strName ) as Bitmap;
            // Releasing the cached sets after the fetch means the next call loads the resource set
            // again.
            rm.ReleaseAllResources();
            
            if ( bitmap != null )
            return bitmap;
            
            return null;
        }

        public static System.Drawing.Icon LoadIcon( string strName )
        {
            if (String.IsNullOrEmpty(strName))
            return null;
            
            ResourceManager rm = new ResourceManager( "VirtualMatrixWinFormsLibrary.ImageResources", Assembly.GetExecutingAssembly() );
            
            if ( rm == null )
            return null;
            
            Icon icon = null;
            icon = rm.GetObject( strName ) as Icon;
            rm.ReleaseAllResources();
            
            if ( icon != null )
            return icon;
            
            return null;
        }

        public static System.Windows.Forms.Cursor LoadCursor( string strname )
        {
            if (String.IsNullOrEmpty(strname))
               return null;

            ResourceManager rm = new ResourceManager("VirtualMatrixWinFormsLibrary.ImageResources", Assembly.GetExecutingAssembly());

            if (rm == null)
               return null;

            System.Windows.Forms.Cursor cursor = null;
            // Cursor lookups follow the same rule: a missing entry or one that is not a cursor
            // gives null.
            cursor = rm.GetObject(strname) as System.Windows.Forms.Cursor;
            rm.ReleaseAllResources();

            if (cursor != null)
               return cursor;

            return null;
        }

        private ImageResources()
        {
        }

        // This code added to correctly implement the disposable pattern.
        protected virtual void Dispose(bool disposing)
        {
        }
        #region IDisposable Members
        public void Dispose()
        {
            // Do not change this code.  Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
