/*
 * Creates one shared ApplicationDataManager on first access to Instance, using double-checked
 * locking on the type object. The first creation also builds an ApplicationModel whose current
 * master view model starts as a LoginViewModel. Callers reach that model only through
 * Instance.ApplicationModel.
 */
using Valnebex.Web.Silverlight.Core.AppModel;

namespace Valnebex.Web.Silverlight.Core.Data
{
	public class ApplicationDataManager
	{
		#region Public properties
		public static ApplicationDataManager Instance
		{
			get
			{
				if (s_instance == null)
				{
					lock (typeof (ApplicationDataManager))
					{
						if (s_instance == null)
						{
							s_instance = new ApplicationDataManager();
							// Initialize runs once, inside the lock, right after the private
							// constructor.
							s_instance.Initialize();
						}
					}
				}

				return s_instance;
			}
		}

		public ApplicationModel ApplicationModel
		{
			get { return _applicationModel; }
		}

		#endregion


		#region Initialization

		private void Initialize()
		{
			InitializeApplicationModel();
		}

		private void InitializeApplicationModel()
		{
			_applicationModel = new ApplicationModel();
			_applicationModel.CurrentMasterViewModel = new LoginViewModel();
		}

		#endregion

		#region Constructors and Destructors

		private ApplicationDataManager()
		{
		}

		#endregion

		#region Private data

		private static ApplicationDataManager s_instance;

		private ApplicationModel _applicationModel;
		#endregion
	}
}
