/*
 * Contract for drop targets: switch a highlight on or off, receive the cursor position together
 * with the drag arguments, and run the drop.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Browser;
using Valnebex.Web.Silverlight.Core.Controls;

namespace Valnebex.Web.Silverlight.Core.Behaviors
{
    public interface IDropHighlight
    {
        void DoHighlight( bool makeHighlight );

        void SendMousePositionAccordingToContol( Point cursorCoordinates, DragEventArgs args );

        void DropExecute( object sender, DragDropEndEventArgs e );
    }
}
