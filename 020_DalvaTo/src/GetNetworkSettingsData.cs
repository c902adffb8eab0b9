/*
 * Pairs a result value with network settings in two public fields, and nothing here sets or checks
 * them.
 */
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Windows.Forms;
using DalvaTo;
using LorraVel.ManagedUtil;
using LorraVel.ManagedUtil.Settings;

namespace DalvaTo
{
	public class GetNetworkSettingsData
	{
		public MqsResult result;

		public MqsNetworkSettings networkSettings;
	}
}
