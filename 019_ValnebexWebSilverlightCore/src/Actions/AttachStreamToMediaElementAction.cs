/*
 * Three trigger actions that, when invoked, ask the StreamsManager singleton for a
 * MediaStreamSource that matches the attached MediaElement's DataContext and set it as that
 * element's source. They differ only in which lookup they call: GetStreamSource,
 * GetVideoStreamSource or GetAudioStreamSource. The DataContext is read at invoke time, so the
 * element must already have its context when the trigger fires.
 */
using System.Windows.Controls;
using System.Windows.Media;
using Valnebex.Web.Silverlight.Core.Interactivity;
using Valnebex.Web.Silverlight.Core.Streams;

namespace Valnebex.Web.Silverlight.Core.Actions
{
    public class AttachStreamToMediaElementAction : TriggerAction<MediaElement>
    {
        protected override void Invoke(object parameter)
        {
            var control = AssociatedObject as MediaElement;
            object dataContext = AssociatedObject.DataContext;
            MediaStreamSource source = StreamsManager.Instance.GetStreamSource(dataContext);
            // A null result means the manager returned no source for this data context, and the
            // element keeps whatever source it already had.
            if (source != null)
            {
                control.SetSource(source);
            }
        }
    }

    public class AttachVideoStreamToMediaElementAction : TriggerAction<MediaElement>
    {
        protected override void Invoke(object parameter)
        {
            var control = AssociatedObject as MediaElement;
            object dataContext = AssociatedObject.DataContext;
            MediaStreamSource source = StreamsManager.Instance.GetVideoStreamSource(dataContext);
            if (source != null)
            {
                control.SetSource(source);
            }
        }
    }

    public class AttachAudioStreamToMediaElementAction : TriggerAction<MediaElement>
    {
        protected override void Invoke(object parameter)
        {
            var control = AssociatedObject as MediaElement;
            object dataContext = AssociatedObject.DataContext;
            MediaStreamSource source = StreamsManager.Instance.GetAudioStreamSource(dataContext);
            if (source != null)
            {
                control.SetSource(source);
            }
        }
    }
}
