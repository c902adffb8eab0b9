/*
 * Pairs a result value with an unsigned ID for a new third-party site; both fields are public and
 * unchecked.
 */
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Windows.Forms;
using DalvaTo;
using LorraVel.ManagedUtil;

namespace DalvaTo
{
	public class SetThirdPartySiteData
	{
		public MqsResult result;

		public uint newTPSiteUniqueID;
	}
}
