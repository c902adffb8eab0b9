/*
 * Trigger action that sends one PTZ command for a camera to PtzCameraManagementService. The camera
 * is a dependency property so it can be bound, while the command and its two parameters are plain
 * properties set once. On invoke nothing is sent unless the bound camera is a LivePtzCamera;
 * otherwise its ContextId, the command and both parameters go to the service.
 */
using System.Windows;
using Valnebex.Web.Silverlight.Core.DomainModel.LiveTree;
using Valnebex.Web.Silverlight.Core.DomainModel.PTZ;
using Valnebex.Web.Silverlight.Core.Interactivity;
using Valnebex.Web.Silverlight.Core.Services.PtzCameraManagement;

namespace Valnebex.Web.Silverlight.Core.Actions
{
    public class PerformPtzAction : TriggerAction<FrameworkElement>
    {
        public PtzCommandEnum PtzCommand { get; set; }
        public int Param1 { get; set; }
        public int Param2 { get; set; }

        public object PtzCamera
        {
            set { SetValue(PtzCameraProperty, value); }
            get { return GetValue(PtzCameraProperty); }
        }

        private static global::System.Type s_thisType = typeof(PerformPtzAction);
        public static readonly DependencyProperty PtzCameraProperty =
            DependencyProperty.Register("PtzCamera", typeof(object), s_thisType, null);

        protected override void Invoke(object parameter)
        {
            if (!(PtzCamera is LivePtzCamera))
                return;

            var livePtzCamera = PtzCamera as LivePtzCamera;
            // The int parameters are cast to ulong, so a negative value does not stay negative: in
            // an unchecked context -1 becomes 18446744073709551615.
            PtzCameraManagementService.Instance.RequestPerformPtzAction(livePtzCamera.ContextId, PtzCommand, (ulong)Param1, (ulong)Param2);
        }
    }
}
