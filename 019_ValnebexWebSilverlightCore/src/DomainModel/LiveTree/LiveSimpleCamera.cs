/*
 * LiveCamera subtype with no members of its own, tagged with the LiveVideoTemplate and
 * SimpleControllerTemplate names and CanDragDropDevice set to true.
 */
using System.Xml.Serialization;
using Valnebex.Web.Silverlight.Core.Presentation;
using Valnebex.Web.Silverlight.Core.Behaviors;

namespace Valnebex.Web.Silverlight.Core.DomainModel.LiveTree
{
    [DataTemplate("LiveVideoTemplate")]
    [ControllerDataTemplate("SimpleControllerTemplate")]
    [CanDragDropDevice(true)]
    public class LiveSimpleCamera : LiveCamera
    {
     
    }
}
