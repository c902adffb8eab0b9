using System.Windows.Forms;
using System.Drawing.Printing;

namespace WinFormEx
{
	// Wrapper around the .Net PrintDocument.
	public class VelverioPrinter : PrintDocument
	{
		// Attributes
		private int m_nCurrentPage;
		private bool bFirstPageToPrint;

		// Methods
        public VelverioPrinter(string sPrinterName)
        {
            // Stays true if setting the printer name throws, so the finally block disposes the
            // half-built object before the exception leaves the constructor.
            bool bFailed = true;
            try
            {
                PrinterSettings.PrinterName = sPrinterName;
                // note that the following call will not fail if the printer doesn't exist, 
                // it will print to default printer
                bFailed = false;
            }
            finally
            {
                if(bFailed)
                    // if a program needs to be secured against exceptions, then they should be in the finally block
                    Dispose(true);
            }
        }
		public VelverioPrinter()
		{

		}
		public bool SelectPrinter()
		{
            PrintDialog printDialog = null;
            printDialog = new PrintDialog();
            printDialog.Document = this;
            if (printDialog.ShowDialog() == DialogResult.OK)
            {
                return true;
            }

            return false;
		}
		public int GetCurrentPage()
		{
			return m_nCurrentPage;
		}
        private void Destroy()
        {
        }

		// PrintDocument overrides
		protected override void OnBeginPrint(PrintEventArgs e)
		{
			base.OnBeginPrint (e);
			// Page numbering restarts at the configured minimum page for each print job.
			m_nCurrentPage = PrinterSettings.MinimumPage;
		}



		/// <summary>
		/// The counter goes up only while more pages follow, so after the last page it still holds
		/// that page's number.
		/// </summary>
		protected override void OnPrintPage(PrintPageEventArgs e)
		{
			base.OnPrintPage (e);
			// increment the current page afterwards because some clients may query this info in their overriden OnPrintPage
			if (e.HasMorePages)
				m_nCurrentPage++;
		}

		/// <summary>
		/// Destroy runs only for explicit disposal, and base.Dispose runs even if Destroy throws.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
            {
                try
                {
                    Destroy();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
            {
                base.Dispose(disposing);
            }
		}

	}
}
