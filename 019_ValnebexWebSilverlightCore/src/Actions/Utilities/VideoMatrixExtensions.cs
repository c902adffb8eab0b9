using System.Windows;
using Valnebex.Web.Silverlight.Core.Controls;

namespace Valnebex.Web.Silverlight.Core.Actions.Utilities
{
    public static class VideoMatrixExtensions
    {
        /// <summary>
        /// The video matrix that holds the element (the element itself or a visual parent).
        /// </summary>
        public static VideoMatrix FindVideoMatrix(this FrameworkElement element)
        {
            return VisualHelpers.FindVideoMatrix(element);
        }
    }
}
