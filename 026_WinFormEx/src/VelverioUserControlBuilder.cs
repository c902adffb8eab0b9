using System;
using System.Windows.Forms;
using System.Xml;

namespace WinFormEx
{
    /// <summary>
    /// User-control container holding VelverioInputControl children, loaded from and saved to XML, with
    /// custom scroll bars refreshed as children move or resize.
    /// </summary>
    public class VelverioUserControlBuilder : VelverioUserControl
    {
        // constructor / destructor
        public VelverioUserControlBuilder(VelverioAttributes hAttributes) : base(hAttributes) { }

        public VelverioUserControlBuilder() { }

        // public
        public void FromXml(XmlNode xNode)
        {
            if(xNode.Name == typeof(VelverioUserControlBuilder).Name)
            {
                // control has to be already created, now only set proper values
                VelverioUtil.ControlFromXml(xNode, this);

                // load content from xml without checking name (because it can be protected field)
                ContentFromXml(xNode);
            }
        }

        /// <summary>
        /// Appends one new input control per matching child node; existing children are kept, so
        /// loading twice duplicates them.
        /// </summary>
        public void ContentFromXml(XmlNode xNode)
        {
            // load child controls
            if(xNode.Name == typeof(VelverioUserControlBuilder).Name)
            {
                // get all input control nodes under this usercontrolbuilder node
                XmlNodeList xList = xNode.SelectNodes(typeof(VelverioInputControl).Name);

                // enumerate through that group of nodes
                foreach(XmlNode xChild in xList)
                {
                    // create new input control
                    VelverioInputControl pIC = new VelverioInputControl(m_hAttributes);

                    // load content
                    pIC.FromXml(xChild);

                    // add to control's collection
                    Controls.Add(pIC);
                }
            }
        }

        public XmlNode ToXml(XmlDocument xDoc)
        {
            // create standard xml file
            XmlNode xNode = VelverioUtil.ControlToXml(xDoc, this);

            // input
            foreach(VelverioInputControl pIC in Controls)
            {
                xNode.AppendChild(pIC.ToXml(xDoc));
            }

            // return
            return xNode;
        }

        // override main message handling function
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // Unlike the tree view, the scroll-bar manager sees each message before the base
            // handler.
            if(m_pScrollBarManager != null && this.IsHandleCreated)
                m_pScrollBarManager.ProcessMessage(ref m);

            base.WndProc(ref m);
        }

        // event handlers
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // init autoscroll
            AutoScroll = true;
        }

        /// <summary>
        /// Each added child is watched for size or position changes so the custom scroll bars are
        /// redrawn to match.
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);

            // subscribe on childs change event
            e.Control.SizeChanged += new EventHandler(OnChildControlChanged);
            e.Control.LocationChanged += new EventHandler(OnChildControlChanged);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
        }

        private void OnChildControlChanged(object sender, System.EventArgs e)
        {
            if(m_pScrollBarManager != null)
                m_pScrollBarManager.RedrawScrolls();
        }
    }
}
