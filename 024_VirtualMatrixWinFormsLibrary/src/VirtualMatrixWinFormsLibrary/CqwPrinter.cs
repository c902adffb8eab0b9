/*
 * A PrintDocument that hands each printing step to an IPrinter callback object. The PrintPage
 * handler calls OnBeginPrinting once at the start of a run, so the callback can set the page range
 * in the shared PrintInfo. It then calls OnPrinting once per page from nMinPage to nMaxPage and
 * sets HasMorePages until the range is used up. EndPrint resets the run state and calls
 * OnEndPrinting, and one PrintInfo instance is reused across runs.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VirtualMatrixWinFormsLibrary
{
  public class CqwPrinter : PrintDocument
  {
    private CqwPrinter.IPrinter m_printer;
    private int m_nCurrentPage;
    private PrintInfo m_printInfo;
    /// <summary>
    /// True before a run's first PrintPage, so OnBeginPrinting is called once per run; it is set
    /// back to true when the range ends or EndPrint fires.
    /// </summary>
    private bool bFirstPageToPrint;

    public CqwPrinter(CqwPrinter.IPrinter pInterface)
    {
      this.m_printer = pInterface;
      // If a step below throws, the finally block disposes the base document before the exception
      // leaves the constructor.
      bool flag = false;
      try
      {
        this.PrintPage += new PrintPageEventHandler(this.EventHendler_ActuallPrinting);
        this.EndPrint += new PrintEventHandler(this.EventHendler_EndPrinting);
        this.m_printInfo = new PrintInfo();
        this.bFirstPageToPrint = true;
        flag = true;
      }
      finally
      {
        if (!flag)
          base.Dispose(true);
      }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool SelectPrinter()
    {
      PrintDialog printDialog = (PrintDialog) null;
      printDialog = new PrintDialog();
      printDialog.Document = (PrintDocument) this;
      // The dialog edits this document's PrinterSettings because it is assigned as Document; only
      // OK counts as a selection.
      return printDialog.ShowDialog() == DialogResult.OK;
    }

    public void PrintDocument()
    {
      // Without a callback object nothing is printed, since the page handler calls it on every
      // page.
      if (this.m_printer == null)
        return;
      this.Print();
    }

    public void CancelSelectPrinter() => MessageBox.Show("Not finished yet, need to be continue");

    public int GetHeaderHeight()
    {
      Bitmap mybitmap = (Bitmap) null;
      string bitmapResId = (string) null;
      string str = "IDB_LORRAVELLOGO";
      bitmapResId = str;
      mybitmap = ImageResources.LoadBitMap(bitmapResId);
      return mybitmap.Height;
    }

    public void OnBeginPrint(PrintInfo printerInfo) => this.m_nCurrentPage = 0;

    public void OnPrinting(PrintInfo pPrinterInfo) => ++this.m_nCurrentPage;

    public ValueType CalcTextRect(PrintPageEventArgs e, Font font, string str) => (ValueType) e.Graphics.MeasureString(str, font);

    private void ReleaseResources()
    {
    }

    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        try
        {
          this.ReleaseResources();
        }
        finally
        {
          base.Dispose(true);
        }
      }
      else
        base.Dispose(false);
    }

    private void EventHendler_ActuallPrinting(object sender, PrintPageEventArgs e)
    {
      bool flag = true;
      this.m_printInfo.e = e;
      if (this.bFirstPageToPrint == flag)
      {
        this.bFirstPageToPrint = false;
        this.m_printer.OnBeginPrinting(this.m_printInfo);
        // The page counter starts at whatever nMinPage the callback set during OnBeginPrinting.
        this.m_nCurrentPage = this.m_printInfo.nMinPage;
      }
      // If the callback leaves an empty range, for example nMinPage 1 and nMaxPage 0, no page is
      // printed and HasMorePages keeps its default false.
      if (this.m_nCurrentPage > this.m_printInfo.nMaxPage)
      {
        this.bFirstPageToPrint = true;
        return;
      }
      // nCurrentPage is written before OnPrinting, so during the callback it holds the page
      // being printed.
      this.m_printInfo.nCurrentPage = this.m_nCurrentPage;
      this.m_printer.OnPrinting(this.m_printInfo);
      ++this.m_nCurrentPage;
      // With range 1 to 3, pages 1 and 2 set HasMorePages true; after page 3 the counter is 4, so
      // printing stops and the next run starts fresh.
      if (this.m_nCurrentPage > this.m_printInfo.nMaxPage)
      {
        this.m_printInfo.e.HasMorePages = false;
        this.bFirstPageToPrint = true;
      }
      else
        this.m_printInfo.e.HasMorePages = true;
    }

    private void EventHendler_EndPrinting(object sender, PrintEventArgs e)
    {
      // Reset here as well, so a run that ends early still starts the next one with
      // OnBeginPrinting.
      this.bFirstPageToPrint = true;
      this.m_printer.OnEndPrinting(this.m_printInfo);
    }

    public interface IPrinter
    {
      void OnBeginPrinting(PrintInfo printerInfo);

      void OnPrinting(PrintInfo printerInfo);

      void OnEndPrinting(PrintInfo printerInfo);
    }
  }
}
