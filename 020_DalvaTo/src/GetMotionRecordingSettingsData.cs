using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Windows.Forms;
using DalvaTo;
using LorraVel.Capture.Tracker.Lib.PlayBack;
using LorraVel.ManagedUtil;
using LorraVel.ManagedUtil.Diagnostics;
using LorraVel.ManagedUtil.FileIO;
using LorraVel.ManagedUtil.GridMonitoring.V2;
using LorraVel.ManagedUtil.GridMonitoring.V2.Native;
using LorraVel.ManagedUtil.GridMonitoring.V2.TaskType;
using LorraVel.ManagedUtil.Network;
using LorraVel.ManagedUtil.Platform;
using LorraVel.ManagedUtil.PortableExecutableFile;
using LorraVel.ManagedUtil.Profile;
using LorraVel.ManagedUtil.Profile.Tree;
using LorraVel.ManagedUtil.Settings;

namespace DalvaTo
{
	/// <summary>
	/// Holds the outcome of a motion-based recording settings request: a status and the
	/// configuration.
	/// </summary>
	public class GetMotionRecordingSettingsData
	{
		public MqsResult result;

		/// <summary>
		/// Read this config only after checking result.
		/// </summary>
		public MotionBasedRecordingConfig cfg;
	}
}
