/*
 * Pairs a result value with a motion-based recording configuration in two public fields, with no
 * behavior of its own.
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
	public class GetMotionRecordingSettingsData
	{
		public MqsResult result;

		public MotionBasedRecordingConfig cfg;
	}
}
