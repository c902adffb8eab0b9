/*
 * Holds a result value together with two sequences, one of third-party types and one of
 * third-party sites, in public fields that have no logic.
 */
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Windows.Forms;
using DalvaTo;
using LorraVel.ManagedUtil;
using LorraVel.ManagedUtil.Settings;

namespace DalvaTo
{
	public class GetListOfThirdPartySitesData
	{
		public MqsResult result;

		public IEnumerable<MqsThirdPartyType> tpTypes;

		public IEnumerable<MqsThirdPartySite> tpSites;
	}
}
