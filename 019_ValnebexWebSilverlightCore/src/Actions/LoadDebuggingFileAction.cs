/*
 * Shows a save dialog filtered to .VNLog files when the hyperlink button is triggered. If the user
 * confirms, it opens the chosen file and passes the stream to LogService.SetStreamForLogs. Any
 * exception while opening the file ends the action silently.
 */
using System.Windows.Controls;
using System.IO;
using Microsoft.Win32;
using Valnebex.Web.Silverlight.Core.Interactivity;
using Valnebex.Web.Silverlight.Core.Services.Logs;

namespace Valnebex.Web.Silverlight.Core.Actions
{
    public class LoadDebuggingFileAction : TriggerAction<HyperlinkButton>
    {
        protected override void Invoke(object parameter)
        {
            var d = new SaveFileDialog();
            d.Filter = "VNLog files (*.VNLog)|*.VNLog";
            Stream strm;
            var dialogResult = d.ShowDialog();
            // ShowDialog returns a nullable bool, so only an explicit true (the user confirmed)
            // goes on to open the file.
            if (dialogResult != null && (dialogResult.HasValue && dialogResult.Value))
            {
                try
                {
                    strm = d.OpenFile();
                    LogService.SetStreamForLogs(strm);
                }
                catch //The file may be open or ay could not have been created by the Actual Silverlight app
                {
                    return;
                }
            }
        }
    }
}
