/*
 * Backs the main view, owning the alarm list and three root collections for live, playback and
 * groups. Each collection holds a single item named "Root", which the tree loaders fill. The
 * constructor starts those loads and registers the model with the events manager for new-alarm and
 * server-down notices. It also marks the groups root as busy until the groups request succeeds or
 * fails. Notices that change bound state are posted to the dispatcher first.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using Valnebex.Web.Silverlight.Core.Presentation;

using Valnebex.Web.Silverlight.Core.Actions;
using Valnebex.Web.Silverlight.Core.Actions.Utilities;

using Valnebex.Web.Silverlight.Core.Events;

using Valnebex.Web.Silverlight.Core.DomainModel;
using Valnebex.Web.Silverlight.Core.DomainModel.Alarms;
using Valnebex.Web.Silverlight.Core.DomainModel.LiveTree;
using Valnebex.Web.Silverlight.Core.DomainModel.Playback;
using Valnebex.Web.Silverlight.Core.DomainModel.Groups;
using Valnebex.Web.Silverlight.Core.DomainModel.Video;

using Valnebex.Web.Silverlight.Core.Services;
using Valnebex.Web.Silverlight.Core.Services.Alarms;
using Valnebex.Web.Silverlight.Core.Services.GroupsTree;
using Valnebex.Web.Silverlight.Core.Resources;

using Valnebex.Web.Silverlight.Core.Services.Ack;

using Valnebex.Web.Silverlight.Core.Services.ServiceModel;

using Valnebex.Web.Silverlight.Core.Streams;
using Valnebex.Web.Silverlight.Core.Utilities.Activators;

namespace Valnebex.Web.Silverlight.Core.AppModel
{
    /// <summary>
    /// DataTemplateConverter looks up this key in the application resources to pick the view for
    /// this model.
    /// </summary>
    [DataTemplate("MainViewTemplate")]
    public class MainViewModel : MasterViewModel, IEventHandler
    {
        #region Constructor
        public MainViewModel()
        {
            _alarms = new AlarmCollection();
			_loggedInUser = string.Empty;
			_sessionStartTime = DateTime.Now;

			LiveRootCollection lr = new LiveRootCollection();
			lr.Add(new LiveRoot() { Name = "Root"});
			_liveRoot = lr;

			PlaybackRootCollection pr = new PlaybackRootCollection();
			pr.Add(new PlaybackRoot() { Name = "Root" });
			_playbackRoot = pr;

			ClusterCollection gr = new ClusterCollection();
			gr.Add(new Cluster() { Name = "Root" });
			_clusterRoot = gr;
			
			// Initialize singletons:
			StreamsAckManagementService asi = StreamsAckManagementService.Instance;
			
			// Initialize the events manager:
			EventsManager.Instance.Initialize();
			EventsManager.Instance.Register(this);

			// Fetch list of sites into the LiveRoot object
			ExpandCollapseLiveRootAction ecla = new ExpandCollapseLiveRootAction();
			// Sites load into the single live root item, and the playback root is then filled
			// through its activator.
			ecla.LoadListOfSitesForRootItem(_liveRoot[0]);

			// Fetch list of playback sites into the PlaybackRoot object
			new PlaybackSitesActivator() { PlaybackRoot = _playbackRoot[0] }.Activate();

			// Fetch list of groups into the groups root
			GroupsTreeService.RequestGroupsCompleted += GroupsTreeService_RequestGroupsCompleted;
			// Both handlers are attached before the request is sent, so a reply raised during the
			// call is still caught.
			GroupsTreeService.RequestFailed += GroupsTreeService_RequestGroupsFailed;
			GroupsTreeService.RequestGetListOfGroups();
			// The groups root is flagged as loading until whichever handler runs removes the flag.
			AddOperation(_clusterRoot, OperationsStringTable.LoadingGroups);
        }

		~MainViewModel()
		{
		}
		#endregion

        #region Properties
        public AlarmCollection Alarms { get { return _alarms; } }

		public LiveRootCollection LiveRoot { get { return _liveRoot; } }

		public PlaybackRootCollection PlaybackRoot { get { return _playbackRoot; } }

		public ClusterCollection GroupsRoot { get { return _clusterRoot; } }

		public VideoSettings VideoSettings { get { return VideoSettings.Intance; } }

		public string LoggedInUserName
		{
			get { return _loggedInUser; }

			set
			{
				_loggedInUser = value;
				OnPropertyChanged("LoggedInUserName");
			}
		}

		public DateTime SessionStartTime { get { return _sessionStartTime; } }

		/// <summary>
		/// The setter acts only on a real change. Switching to true tears down the session
		/// singletons, while a later false only raises the notification and recreates nothing.
		/// </summary>
		public bool IsServerDown 
		{
			get { return _bIsServerDown; }

			set 
			{
				if (_bIsServerDown != value)
				{
					_bIsServerDown = value;

					// Destroy all session related manager objects:
					if (_bIsServerDown)
					{
						// Clear singletons (before logout / after redirect to login)
						EventsManager.Destroy();
						StreamsManager.Destroy();
						StreamsAckManagementService.Destroy();
					}
					OnPropertyChanged("IsServerDown");
				}
			}
		}
		
		public bool EnableDebugging { get { return false; } }

		public bool IsAlarmsListOpen
		{
			get { return _bIsAlarmsListOpen; }
			set 
			{
				_bIsAlarmsListOpen = value;
				OnPropertyChanged("IsAlarmsListOpen");
			}
		}

        #endregion

        #region Virtual Methods [MasterViewModel]
		private static DispatcherSynchronizationContext _dispatcherContext = new DispatcherSynchronizationContext();
	
		/// <summary>
		/// Each alarm is inserted at the front, which reverses the reply's order: alarms A, B, C
		/// end up as C, B, A, ahead of any older entries.
		/// </summary>
		private void AlarmService_RequestAlarmsCompleted(object sender, RequestAlarmsAsyncEventArgs e)
		{
			_dispatcherContext.Post(delegate
			{
				foreach (Alarm alarm in e.Alarms)
				{
					_alarms.Insert(0, alarm);
				}
			}, null);
		}


		#endregion

        #region IEventHandler Members
		public void HandleNewAlarm(Alarm alarm)
		{
			// Posted to the dispatcher so the bound collection changes on the UI thread. The
			// newest alarm goes first.
			_dispatcherContext.Post(delegate
			{
				Alarms.Insert(0, alarm); // Add new alarm to alarm collection
				
				// While the list is closed, the visual tree is searched from the root visual for a
				// control named alarmsToggle, which is set to Highlighted. Nothing happens if no
				// such control is found.
				if (!IsAlarmsListOpen)
				{
					Control ctrl = VisualHelpers.FindControlByName(Application.Current.RootVisual as FrameworkElement, "alarmsToggle") as Control;
					if (null != ctrl)
					{
						VisualStateManager.GoToState(ctrl, "Highlighted", true);
					}
				}
			}, null);
		}

		/// <summary>
		/// The groups of the reply go under the groups root. The service raises its events on the
		/// dispatcher.
		/// </summary>
		private void GroupsTreeService_RequestGroupsCompleted(object sender, RequestGroupsEventArgs e)
		{
			// Both handlers detach on either outcome, so each subscription serves a single
			// request.
			GroupsTreeService.RequestGroupsCompleted -= GroupsTreeService_RequestGroupsCompleted;
			GroupsTreeService.RequestFailed -= GroupsTreeService_RequestGroupsFailed;
			RemoveOperation(_clusterRoot);
			foreach (Group group in e.Cluster.Groups)
			{
				// Groups go under the single cluster item created in the constructor.
				_clusterRoot[0].Groups.Add(group);
			}
		}

		private void GroupsTreeService_RequestGroupsFailed(object sender, RequestFailedEventArgs e)
		{
			// This is the same one-shot cleanup as the success path, after which the failure
			// description is reported as an error.
			GroupsTreeService.RequestGroupsCompleted -= GroupsTreeService_RequestGroupsCompleted;
			GroupsTreeService.RequestFailed -= GroupsTreeService_RequestGroupsFailed;
			RemoveOperation(_clusterRoot);
			AddError(e.Description);
		}

		public void HandleServerDown() // Show server down animation
		{
			// Posting makes the setter, its singleton teardown and the change notification all run
			// on the UI thread.
			_dispatcherContext.Post(delegate
			{
				IsServerDown = true;
			}, null);
		}
		#endregion


		#region Private Members
		private bool _bIsServerDown;
		private AlarmCollection _alarms;
		private string _loggedInUser;
		private DateTime _sessionStartTime;
		
		private LiveRootCollection _liveRoot;
		private PlaybackRootCollection _playbackRoot;
		private ClusterCollection _clusterRoot;

		private bool _bIsAlarmsListOpen;

        #endregion
    }
}
