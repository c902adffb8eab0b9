/*
 * State shared by CqwPrinter and its callback: the page range the callback sets, and the current
 * page and event args CqwPrinter fills in.
 */
using System.Drawing.Printing;

namespace VirtualMatrixWinFormsLibrary
{
  public class PrintInfo
  {
    public PrintPageEventArgs e;
    public int nMinPage;
    public int nMaxPage;
    public int nCurrentPage;

    public void SetMinPage(int MinPage) => this.nMinPage = MinPage;

    public void SetMaxPage(int MaxPage) => this.nMaxPage = MaxPage;

    public PrintInfo()
    {
    }
  }
}
