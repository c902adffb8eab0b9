using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Valnebex.Web.Silverlight.Core.Controls;

namespace Valnebex.Web.Silverlight.Core.Actions.Utilities
{
    /// <summary>
    /// Static helpers that search the visual tree, upward for a video matrix or downward for a
    /// named element.
    /// </summary>
    public class VisualHelpers
    {
        /// <summary>
        /// Crawl up the visual tree starting at the specified element and return the first occurrence of a Video Matrix.
        /// </summary>
        public static VideoMatrix FindVideoMatrix(FrameworkElement element)
        {
            // Return if this is a Video Matrix.
            if (element is VideoMatrix)
                return element as VideoMatrix;

            // Get the Parent Element.
            if ((element = VisualTreeHelper.GetParent(element) as FrameworkElement) == null)
                return null;

            // Recurse.
            return FindVideoMatrix(element);
        }

        /// <summary>
        /// Crawl up the visual tree starting at the specified element and return the first occurrence of a Video Matrix with the given name.
        /// </summary> 
        /// <param name="sVideoMatrixName">The name of the videomatrix to find.</param>
        public static VideoMatrix FindVideoMatrix(FrameworkElement element, string sVideoMatrixName)
        {
            // Return if this is a Video Matrix.
            if (element.Name == sVideoMatrixName)
                return element as VideoMatrix;

            // Get the Parent Element.
            if ((element = VisualTreeHelper.GetParent(element) as FrameworkElement) == null)
                return null;

            // Once on the parent, its namescope is searched for the name. A named element that is
            // not a VideoMatrix ends the search with null instead of climbing further.
            object oReturnedObject = element.FindName(sVideoMatrixName);
            if (oReturnedObject != null)
                return oReturnedObject as VideoMatrix;

            // Recurse.
            return FindVideoMatrix(element, sVideoMatrixName);
        }

        /// <summary>
        /// Depth-first search. Each level's namescope is tried before its children, and children
        /// are visited in index order. Only a Control counts as a match; a null element gives null.
        /// </summary>
        public static Control FindControlByName(FrameworkElement element, string name)
        {
            if (element == null)
                return null;

            Control control = element.FindName(name) as Control;
            if (control != null)
                return control;

            int children = VisualTreeHelper.GetChildrenCount(element);
            for (int i = 0; i < children; i++)
            {
                // Children that are not FrameworkElements are skipped along with everything
                // beneath them.
                FrameworkElement child = VisualTreeHelper.GetChild(element, i) as FrameworkElement;
                if (child != null)
                {
                    control = FindControlByName(child, name);
                    if (control != null)
                        return control;
                }
            }
            return null;
        }

        /// <summary>
        /// Like FindControlByName, but any FrameworkElement matches and the element's own Name is
        /// checked before its namescope.
        /// </summary>
        public static FrameworkElement FindElementByName(FrameworkElement element, string name)
        {
            if (element == null)
                return null;

            if (element.Name == name)
                return element;

            FrameworkElement child = element.FindName(name) as FrameworkElement;
            if (child != null)
                return child;

            int children = VisualTreeHelper.GetChildrenCount(element);
            for (int i = 0; i < children; i++)
            {
                child = VisualTreeHelper.GetChild(element, i) as FrameworkElement;
                if (child != null)
                {
                    child = FindElementByName(child, name);
                    if (child != null)
                        return child;
                }
            }
            return null;
        }
    }
}
