/*
 * Builds a playback item from the button's DataContext, a PlaybackDeviceWaitingForTimeSelection,
 * and adds it to the VideoMatrix named by VideoMatrixName. If a microphone is attached, the item
 * is a PlaybackGroup that pairs a camera with the microphone. Otherwise it is a single
 * PlaybackCamera. Both paths take the start time from StartDate's date plus StartTime's time, and
 * a non-null Assistant overrides the assistant name. Invoke returns without adding anything if the
 * DataContext has a different type, if a lone source device is of an unknown type, or if no matrix
 * is found.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Valnebex.Web.Silverlight.Core.Controls;
using Valnebex.Web.Silverlight.Core.DomainModel.LiveTree;
using Valnebex.Web.Silverlight.Core.DomainModel.Playback;
using Valnebex.Web.Silverlight.Core.Interactivity;
using Valnebex.Web.Silverlight.Core.Actions.Utilities;
using Valnebex.Web.Silverlight.Core.DomainModel;
using Media=System.Windows.Media;

namespace Valnebex.Web.Silverlight.Core.Actions
{
    public class StartPlaybackAction :
         TriggerAction<Button>
    {
        /// <summary>
        /// Owner type passed to each DependencyProperty.Register call below.
        /// </summary>
        private static Type s_thisType = typeof( StartPlaybackAction );

        /// <summary>
        /// Declared as object, but Invoke casts any non-null value to PlaybackSite.
        /// </summary>
        public static readonly DependencyProperty AssistantProperty =
            DependencyProperty.Register(
            "Assistant",
            typeof( object ),
            s_thisType,
            null );

        public object Assistant
        {
            get { return GetValue( AssistantProperty ); }
            set { SetValue( AssistantProperty, value ); }
        }

        public DateTime? StartTime
        {
            get { return ( DateTime? ) GetValue( TimeProperty ); }
            set { SetValue( TimeProperty, value ); }
        }

        /// <summary>
        /// Although this field is named TimeProperty, it backs StartTime, the source of the hour,
        /// minute and second.
        /// </summary>
        public static readonly DependencyProperty TimeProperty =
            DependencyProperty.Register(
            "StartTime",
            typeof( DateTime? ),
            s_thisType,
            null );

        public DateTime? StartDate
        {
            get { return ( DateTime? ) GetValue( DateProperty ); }
            set { SetValue( DateProperty, value ); }
        }

        public static readonly DependencyProperty DateProperty =
            DependencyProperty.Register(
            "StartDate",
            typeof( DateTime? ),
            s_thisType,
            null );

        /// <summary>
        /// A plain auto-property, not a dependency property, handed to FindVideoMatrix as the name
        /// to look up.
        /// </summary>
        public string VideoMatrixName
        {
            get;
            set;
        }

        protected override void Invoke( object parameter )
        {
            object newPlaybackCamera = null;
            string uri = string.Empty;
            DateTime initTime = DateTime.Now;
            // Both values are read with .Value before any other check, so an unset StartTime or
            // StartDate throws InvalidOperationException even when the DataContext would be
            // rejected.
            DateTime start = StartTime.Value,
                     startDate = StartDate.Value;
            string assistantName = string.Empty;
            string siteName = string.Empty;
            string cameraName = string.Empty;

            var sourceDevice = AssociatedObject.DataContext as
                Valnebex.Web.Silverlight.Core.DomainModel.Playback.PlaybackDeviceWaitingForTimeSelection;

            if ( sourceDevice == null )
                return;

            // An attached microphone selects the group path, which pairs camera and microphone.
            if ( sourceDevice.AttachedMicrophone != null )
            {
                var pg = new PlaybackGroup()
                {
                    Camera = new PlaybackCamera(),
                    Microphone = new PlaybackMicrophone()
                };

                PlaybackCamera cam = null;

                #region Image Camera
                // A live device is copied field by field into the new camera, and its SiteName
                // fills both AssistantName and SiteName.
                if ( sourceDevice.SourceDevice is LiveDevice )
                {
                    pg.Camera.AssistantName =
                        ( ( LiveDevice ) ( sourceDevice.SourceDevice ) ).SiteName;
                    pg.Camera.SiteName =
                        ( ( LiveDevice ) ( sourceDevice.SourceDevice ) ).SiteName;
                    pg.Camera.Name =
                        ( ( LiveDevice ) ( sourceDevice.SourceDevice ) ).Name;
                    pg.Camera.Uri =
                        ( ( LiveDevice ) ( sourceDevice.SourceDevice ) ).Uri;
                }
                else if ( sourceDevice.SourceDevice is PlaybackCamera )
                {
                    // This assigns the source object itself, so the Assistant override below
                    // writes to that shared instance. A source of any other type leaves the empty
                    // camera created above.
                    pg.Camera = sourceDevice.SourceDevice as PlaybackCamera;
                }
                #endregion

                #region Audio Camera
                if ( sourceDevice.AttachedMicrophone is LiveDevice )
                {
                    pg.Microphone.AssistantName =
                        ( ( LiveDevice ) ( sourceDevice.AttachedMicrophone ) ).SiteName;
                    pg.Microphone.SiteName =
                        ( ( LiveDevice ) ( sourceDevice.AttachedMicrophone ) ).SiteName;
                    pg.Microphone.Name =
                        ( ( LiveDevice ) ( sourceDevice.AttachedMicrophone ) ).Name;
                    pg.Microphone.Uri =
                        ( ( LiveDevice ) ( sourceDevice.AttachedMicrophone ) ).Uri;
                }
                else
                {
                    pg.Microphone = sourceDevice.AttachedMicrophone as PlaybackMicrophone;
                }
                #endregion

                // The assistant chosen in the UI replaces the names copied from the devices, on
                // both members of the group.
                if ( Assistant != null )
                {
                    pg.Camera.AssistantName =
                        ( ( PlaybackSite ) Assistant ).Name;
                    pg.Microphone.AssistantName =
                        ( ( PlaybackSite ) Assistant ).Name;
                }

                // Only the time-of-day parts of StartTime are used, and milliseconds are dropped.
                // For example, a StartTime of 14:30:15.750 gives 14:30:15 on StartDate's day.
                pg.InitTime =
                    new DateTime(
                        startDate.Year,
                        startDate.Month,
                        startDate.Day,
                        start.Hour,
                        start.Minute,
                        start.Second);

                newPlaybackCamera = pg;

            }
            else
            {
                #region Check Name Variables

                // The URI is resolved first. A source that is neither a LiveDevice nor a
                // PlaybackDevice ends Invoke here.
                if ( sourceDevice.SourceDevice is LiveDevice )
                {
                    uri = ( ( LiveDevice ) ( sourceDevice.SourceDevice ) ).Uri;
                }
                else if ( sourceDevice.SourceDevice is PlaybackDevice )
                {
                    uri = ( ( PlaybackDevice ) ( sourceDevice.SourceDevice ) ).Uri;
                }
                else
                {
                    return;
                }

                if ( sourceDevice.SourceDevice is LiveDevice )
                {
                    assistantName =
                        ( ( LiveDevice ) ( sourceDevice.SourceDevice ) ).SiteName;
                    siteName =
                        ( ( LiveDevice ) ( sourceDevice.SourceDevice ) ).SiteName;
                    cameraName =
                        ( ( LiveDevice ) ( sourceDevice.SourceDevice ) ).Name;
                }
                else if ( sourceDevice.SourceDevice is PlaybackDevice )
                {
                    // A PlaybackDevice carries its own AssistantName, unlike the live case, which
                    // reuses SiteName.
                    assistantName =
                        ( ( PlaybackDevice ) ( sourceDevice.SourceDevice ) ).AssistantName;
                    siteName =
                        ( ( PlaybackDevice ) ( sourceDevice.SourceDevice ) ).SiteName;
                    cameraName =
                        ( ( PlaybackDevice ) ( sourceDevice.SourceDevice ) ).Name;
                }
                else
                {
                    return;
                }

                #endregion

                if ( Assistant != null )
                {
                    assistantName = ( ( PlaybackSite ) Assistant ).Name;
                }

                // Built the same way as the group's InitTime, so both paths start playback at
                // identical times.
                initTime =
                    new DateTime(
                        startDate.Year,
                        startDate.Month,
                        startDate.Day,
                        start.Hour,
                        start.Minute,
                        start.Second );

                newPlaybackCamera =
                    new PlaybackCamera()
                    {
                        AssistantName = assistantName,
                        Uri = uri,
                        InitTime = initTime,
                        SiteName = siteName,
                        Name = cameraName
                    };
            }

            #region Aggiunta alla Matrice

            // The lookup starts from the button. When it fails, the item built above is discarded.
            VideoMatrix vm = VisualHelpers.FindVideoMatrix( AssociatedObject, VideoMatrixName );

            if ( vm == null )
                return;

            // AddItem receives either a PlaybackGroup or a PlaybackCamera, typed as object.
            vm.AddItem( newPlaybackCamera );

            #endregion
        }
    }
}
