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

namespace DalvaTo
{
	/// <summary>
	/// Holds the outcome of saving a third-party site: a status and the id the server assigned.
	/// </summary>
	public class SetThirdPartySiteData
	{
		public MqsResult result;

		/// <summary>
		/// Meaningful only when result reports success; it is an unsigned 32-bit id.
		/// </summary>
		public uint newTPSiteUniqueID;
	}
}
