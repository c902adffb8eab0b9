using System;

namespace Valnebex.Web.Silverlight.Core.Presentation
{
    /// <summary>
    /// Names the application resource (a DataTemplate) that shows objects of the class it marks.
    /// </summary>
    public class DataTemplateAttribute : Attribute
    {
        public DataTemplateAttribute() : this(string.Empty)
        {
        }

        public DataTemplateAttribute(string template)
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
