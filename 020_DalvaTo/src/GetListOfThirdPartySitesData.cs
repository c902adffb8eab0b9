using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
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
	/// Holds the outcome of a third-party site list request: a status plus two sequences, one of
	/// types and one of sites.
	/// </summary>
	public class GetListOfThirdPartySitesData
	{
		public MqsResult result;

		/// <summary>
		/// Sequences are kept as IEnumerable, so enumerating them twice may repeat work unless the
		/// caller copies them first.
		/// </summary>
		public IEnumerable<MqsThirdPartyType> tpTypes;

		public IEnumerable<MqsThirdPartySite> tpSites;
	}
}
