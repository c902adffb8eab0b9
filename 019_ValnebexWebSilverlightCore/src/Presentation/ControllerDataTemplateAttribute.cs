using System;

namespace Valnebex.Web.Silverlight.Core.Presentation
{
    /// <summary>
    /// Attribute to declare that a controller has a data template, which controls can
    /// dynamically include when they need to display things.
    /// </summary>
    public class ControllerDataTemplateAttribute : Attribute
    {
        /// <summary>
        /// With no path given, Template is an empty string rather than null.
        /// </summary>
        public ControllerDataTemplateAttribute() : this(string.Empty)
        {
        }
        /// <summary>
        /// Must point to a resource dictionary that contains the template
        /// that this type represents, most likely the path to the xaml.
        /// </summary>
        /// <param name="template"></param>
        public ControllerDataTemplateAttribute(string template)
        {
            Template = template;
        }

        public string Template
        {
            get;
            set;
        }

    }
}
