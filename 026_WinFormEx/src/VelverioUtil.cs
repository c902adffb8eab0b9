using System;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;

namespace WinFormEx
{
    /// <summary>
    /// Helpers shared by the controls: the attributes of the nearest styled container, and the XML
    /// form of a control (an element named after its type, with its name, text and bounds).
    /// </summary>
    public static class VelverioUtil
    {
        /// <summary>
        /// Walks up from the control's parent to the first VelverioUserControl or VelverioWinForm that
        /// has attributes; null when none has.
        /// </summary>
        public static VelverioAttributes FindAttributes(Control control)
        {
            for (Control parent = control.Parent; parent != null; parent = parent.Parent)
            {
                VelverioAttributes hAttributes = null;
                VelverioUserControl userControl = parent as VelverioUserControl;
                VelverioWinForm form = parent as VelverioWinForm;

                if (userControl != null)
                    hAttributes = userControl.GetAttributes();
                else if (form != null)
                    hAttributes = form.GetAttributes();

                if (hAttributes != null)
                    return hAttributes;
            }
            return null;
        }

        public static XmlNode ControlToXml(XmlDocument xDoc, Control control)
        {
            XmlNode xNode = xDoc.CreateElement(control.GetType().Name);

            xNode.Attributes.Append(ValueToAttribute(control.Name, "Name", xDoc));
            xNode.Attributes.Append(ValueToAttribute(control.Text, "Text", xDoc));
            xNode.Attributes.Append(ValueToAttribute(control.Left, "Left", xDoc));
            xNode.Attributes.Append(ValueToAttribute(control.Top, "Top", xDoc));
            xNode.Attributes.Append(ValueToAttribute(control.Width, "Width", xDoc));
            xNode.Attributes.Append(ValueToAttribute(control.Height, "Height", xDoc));
            return xNode;
        }

        /// <summary>
        /// Sets back what ControlToXml wrote; attributes the node lacks leave the control as it is.
        /// </summary>
        public static void ControlFromXml(XmlNode xNode, Control control)
        {
            XmlAttribute xAttr;

            if ((xAttr = xNode.Attributes["Name"]) != null)
                control.Name = xAttr.Value;
            if ((xAttr = xNode.Attributes["Text"]) != null)
                control.Text = xAttr.Value;
            if ((xAttr = xNode.Attributes["Left"]) != null)
                control.Left = Convert.ToInt32(xAttr.Value, CultureInfo.InvariantCulture);
            if ((xAttr = xNode.Attributes["Top"]) != null)
                control.Top = Convert.ToInt32(xAttr.Value, CultureInfo.InvariantCulture);
            if ((xAttr = xNode.Attributes["Width"]) != null)
                control.Width = Convert.ToInt32(xAttr.Value, CultureInfo.InvariantCulture);
            if ((xAttr = xNode.Attributes["Height"]) != null)
                control.Height = Convert.ToInt32(xAttr.Value, CultureInfo.InvariantCulture);
        }

        public static XmlAttribute ValueToAttribute(object value, string strName, XmlDocument xDoc)
        {
            XmlAttribute xAttr = xDoc.CreateAttribute(strName);
            xAttr.Value = Convert.ToString(value, CultureInfo.InvariantCulture);
            return xAttr;
        }
    }
}
