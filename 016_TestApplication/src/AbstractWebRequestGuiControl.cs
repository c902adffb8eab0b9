using System.Drawing;
using System.Windows.Forms;

namespace TestApplication
{
    // One row of the tester: a request, its parameters and its result.
    abstract class AbstractWebRequestGuiControl : UserControl
    {
        public Point TLLocation
        {
            get { return Location; }
            set { Location = value; }
        }
        public string[] Params { get; set; }
        public virtual SessionContext GlobalSessionContext { get; set; }

        public abstract void Initialize();
        public abstract void StopActivity(bool bWaitForEnd);
    }
}
