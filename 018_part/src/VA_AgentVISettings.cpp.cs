/// <summary>
/// Maps Agent VI rule GUIDs, together with subtype and object-type strings, to alarm type codes. It
/// also reads a sensor-name dictionary that a wrapper structure references through a GCHandle.
/// GetAlarmType and IsPurposeBuiltRule hold the same four purpose-built GUIDs, so a change to one
/// list must be repeated in the other. Every sensor lookup goes through GetSensorNames, which
/// resolves the handle again on each call and so sees whatever dictionary the wrapper references at
/// that moment. BuildSensorRuleTable stands apart: it parses an XML rule report into rule ID to
/// GUID pairs in a table the caller owns.
/// </summary>
internal static class AgentVIHelper
{
    /// <summary>
    /// Byte offset inside the wrapper where GetSensorNames reads a 32-bit GCHandle value. It must
    /// match the wrapper's in-memory layout, or the handle read is garbage.
    /// </summary>
    private const int SensorNamesOffset = 20;

    /// <summary>
    /// Returned whenever no GUID or subtype matches, so callers can treat zero as "not a known
    /// alarm".
    /// </summary>
    private const e_QS_AlarmType AlarmNone = 0;
    private const e_QS_AlarmType AlarmPurposeBuilt = unchecked((e_QS_AlarmType)0x80000020);
    private const e_QS_AlarmType AlarmPersonArea = unchecked((e_QS_AlarmType)0x80000100);
    private const e_QS_AlarmType Alarm101 = unchecked((e_QS_AlarmType)0x80000101);
    private const e_QS_AlarmType AlarmPersonBorderCross = unchecked((e_QS_AlarmType)0x80000103);
    private const e_QS_AlarmType AlarmPersonTailgating = unchecked((e_QS_AlarmType)0x80000104);
    private const e_QS_AlarmType AlarmLoitering = unchecked((e_QS_AlarmType)0x80000105);
    private const e_QS_AlarmType AlarmDensity = unchecked((e_QS_AlarmType)0x80000106);
    private const e_QS_AlarmType Alarm107 = unchecked((e_QS_AlarmType)0x80000107);
    private const e_QS_AlarmType AlarmPerson108 = unchecked((e_QS_AlarmType)0x80000108);
    private const e_QS_AlarmType Alarm109 = unchecked((e_QS_AlarmType)0x80000109);
    private const e_QS_AlarmType AlarmObjectArea = unchecked((e_QS_AlarmType)0x80000222);
    private const e_QS_AlarmType AlarmObjectBorderCross = unchecked((e_QS_AlarmType)0x80000223);
    private const e_QS_AlarmType Alarm224 = unchecked((e_QS_AlarmType)0x80000224);
    private const e_QS_AlarmType AlarmObjectTailgating = unchecked((e_QS_AlarmType)0x80000225);
    private const e_QS_AlarmType AlarmObject226 = unchecked((e_QS_AlarmType)0x80000226);
    private const e_QS_AlarmType Alarm300 = unchecked((e_QS_AlarmType)0x80000300);
    private const e_QS_AlarmType Alarm400 = unchecked((e_QS_AlarmType)0x80000400);
    private const e_QS_AlarmType Alarm401 = unchecked((e_QS_AlarmType)0x80000401);
    private const e_QS_AlarmType Alarm402 = unchecked((e_QS_AlarmType)0x80000402);
    private const e_QS_AlarmType Alarm403 = unchecked((e_QS_AlarmType)0x80000403);

    /// <summary>
    /// Resolves an alarm code by testing the GUID against fixed rule GUIDs in a fixed order and
    /// returning on the first match. Only the zone, behavior and person/object rules also look at
    /// strSubType or strObjectType. Any GUID not listed yields AlarmNone.
    /// </summary>
    internal static unsafe e_QS_AlarmType GetAlarmType(CqaAgentVI* agentVI, System.Guid guid, string strSubType, string strObjectType)
    {
        // These GUIDs are built anew on each call. Guid equality compares values, so the mixed
        // letter case of the literals makes no difference.
        System.Guid purposeBuiltRule1 = new System.Guid("{FE4C16CA-A1BD-4382-8122-ECE3C23C8852}");
        System.Guid purposeBuiltRule2 = new System.Guid("{f0b16ab4-3302-473e-82e7-d7862dc55698}");
        System.Guid zoneRule1 = new System.Guid("{7CC6AF87-B4A8-442C-BA7C-D8BB5A91A32F}");
        System.Guid zoneRule2 = new System.Guid("{59ddeb37-b4a6-4206-8dd0-38867d6b08fa}");
        System.Guid alarm400Rule1 = new System.Guid("{8166CE3F-CCEC-4A12-97A9-31014DEF4994}");
        System.Guid personObjectRule = new System.Guid("{1248D423-5800-4B8B-AC9D-96E2DDFAF733}");
        System.Guid alarm101Rule1 = new System.Guid("{B6EF6912-93D5-417A-8DCF-BAB5A8333B14}");
        System.Guid behaviorRule = new System.Guid("{AB3817BB-B51F-450C-AECF-A71EF06D0191}");
        System.Guid alarm403Rule1 = new System.Guid("{7fa62e74-eb8e-4794-bfe9-44f63fe273fa}");
        System.Guid alarm300Rule1 = new System.Guid("{2f507f6c-1755-4018-ba31-5128a34ef59e}");
        System.Guid personAreaRule1 = new System.Guid("{5F00682D-BE5D-4AD7-B8C5-05060F2BBC54}");
        System.Guid personAreaRule2 = new System.Guid("{8145163D-C405-4D48-9162-E97D11255422}");
        System.Guid alarm107Rule = new System.Guid("{FF1EC391-9A2F-4B7E-BB9B-1DC2C3C8ADA8}");
        System.Guid alarm101Rule2 = new System.Guid("{DC4B67CB-E56B-485E-8859-21A33E58ECB7}");
        System.Guid objectAreaRule1 = new System.Guid("{DAAA0657-9291-41C3-A72D-2A7ABC6C80C8}");
        System.Guid objectAreaRule2 = new System.Guid("{BF7C63E3-5126-49ED-88BE-7A11E1C7B3BD}");
        System.Guid personBorderRule1 = new System.Guid("{2663CF00-F548-40C4-91F4-2B4957ADCA24}");
        System.Guid personBorderRule2 = new System.Guid("{14C37FDC-7C5A-4B3C-9577-7EB8E81AF20C}");
        System.Guid loiteringRule = new System.Guid("{BBA7C602-83AB-45F2-A2F1-4C631A86440C}");
        System.Guid alarm224Rule = new System.Guid("{B29BBA81-9A0C-441E-9BC2-6D728D5B7065}");
        System.Guid object226Rule = new System.Guid("{32B8C867-3AE2-4542-863B-7D960BD435C4}");
        System.Guid alarm402Rule = new System.Guid("{7693AB6D-B8CE-43F2-9E4A-A05C400A38DF}");
        System.Guid alarm300Rule2 = new System.Guid("{A4DC1E77-E264-4037-A005-A756A4DC12A2}");
        System.Guid objectTailgatingRule = new System.Guid("{20951C44-D981-47DC-84AE-AD54962036F8}");
        System.Guid alarm400Rule2 = new System.Guid("{B233819A-BD5A-4AD8-97FF-B25509F6AD04}");
        System.Guid objectBorderRule1 = new System.Guid("{A2C850C6-9984-49D6-BD99-B45505558441}");
        System.Guid objectBorderRule2 = new System.Guid("{FC69386E-0ED0-4AD5-BCC9-C217839326B3}");
        System.Guid densityRule = new System.Guid("{8762970E-AF7B-4E90-AC22-B4E0C94AFA2F}");
        System.Guid alarm403Rule2 = new System.Guid("{23CAD851-D524-4F38-92CB-BADCA71F0B61}");
        System.Guid alarm109Rule = new System.Guid("{1B263C01-749F-42BA-B9C7-BDFB50E0A0ED}");
        System.Guid alarm401Rule = new System.Guid("{1DCE5E7D-8710-40FA-8CCE-C4ABA61F6FA3}");
        System.Guid purposeBuiltRule3 = new System.Guid("{08E9C13B-89C2-4DBE-BD63-DB7352057737}");
        System.Guid purposeBuiltRule4 = new System.Guid("{2944A093-F783-4843-87F7-DCD8724D53C4}");
        System.Guid person108Rule = new System.Guid("{47A5B4A9-9C2F-4A8B-9569-E30D2ABE4F4F}");
        System.Guid personTailgatingRule = new System.Guid("{0E4E5113-873A-4C9D-87E5-EED67A85D803}");

        // Purpose-built rules are tested first and ignore both strings, so these four GUIDs always
        // give AlarmPurposeBuilt.
        if (guid.Equals(purposeBuiltRule1) || guid.Equals(purposeBuiltRule2) || guid.Equals(purposeBuiltRule3) || guid.Equals(purposeBuiltRule4))
        {
            return AlarmPurposeBuilt;
        }

        // String tests here are ordinal and case-sensitive. Any object type other than exactly
        // "Person", including null, picks the object variant. For example, zoneRule1 with
        // "BorderCross" and "Vehicle" returns AlarmObjectBorderCross.
        if (guid.Equals(zoneRule1) || guid.Equals(zoneRule2))
        {
            if (strSubType == "BorderCross")
            {
                return (strObjectType == "Person") ? AlarmPersonBorderCross : AlarmObjectBorderCross;
            }
            if (strSubType == "AreaDetect")
            {
                return (strObjectType == "Person") ? AlarmPersonArea : AlarmObjectArea;
            }
            // Only an empty subtype defaults to person-area detection. A null subtype fails this
            // test and returns AlarmNone.
            if (strSubType == "")
            {
                return AlarmPersonArea;
            }
            return AlarmNone;
        }

        if (guid.Equals(alarm400Rule1))
        {
            return Alarm400;
        }
        // This rule has no subtype test: "Person" gives AlarmPerson108, and anything else gives
        // AlarmObject226.
        if (guid.Equals(personObjectRule))
        {
            return (strObjectType == "Person") ? AlarmPerson108 : AlarmObject226;
        }
        if (guid.Equals(alarm101Rule1) || guid.Equals(alarm101Rule2))
        {
            return Alarm101;
        }
        // Only the three exact subtypes below are recognised for this rule. Loitering and density
        // ignore the object type.
        if (guid.Equals(behaviorRule))
        {
            if (strSubType == "TailgatingDetect")
            {
                return (strObjectType == "Person") ? AlarmPersonTailgating : AlarmObjectTailgating;
            }
            if (strSubType == "LoiteringDetect")
            {
                return AlarmLoitering;
            }
            if (strSubType == "DensityDetected")
            {
                return AlarmDensity;
            }
            return AlarmNone;
        }

        if (guid.Equals(personAreaRule1) || guid.Equals(personAreaRule2))
        {
            return AlarmPersonArea;
        }
        if (guid.Equals(objectAreaRule1) || guid.Equals(objectAreaRule2))
        {
            return AlarmObjectArea;
        }
        if (guid.Equals(personBorderRule1) || guid.Equals(personBorderRule2))
        {
            return AlarmPersonBorderCross;
        }
        if (guid.Equals(objectBorderRule1) || guid.Equals(objectBorderRule2))
        {
            return AlarmObjectBorderCross;
        }
        if (guid.Equals(densityRule))
        {
            return AlarmDensity;
        }
        if (guid.Equals(alarm109Rule))
        {
            return Alarm109;
        }
        if (guid.Equals(loiteringRule))
        {
            return AlarmLoitering;
        }
        if (guid.Equals(alarm107Rule))
        {
            return Alarm107;
        }
        if (guid.Equals(personTailgatingRule))
        {
            return AlarmPersonTailgating;
        }
        if (guid.Equals(objectTailgatingRule))
        {
            return AlarmObjectTailgating;
        }
        if (guid.Equals(person108Rule))
        {
            return AlarmPerson108;
        }
        if (guid.Equals(object226Rule))
        {
            return AlarmObject226;
        }
        if (guid.Equals(alarm224Rule))
        {
            return Alarm224;
        }
        if (guid.Equals(alarm402Rule))
        {
            return Alarm402;
        }
        if (guid.Equals(alarm400Rule2))
        {
            return Alarm400;
        }
        if (guid.Equals(alarm401Rule))
        {
            return Alarm401;
        }
        if (guid.Equals(alarm403Rule1) || guid.Equals(alarm403Rule2))
        {
            return Alarm403;
        }
        if (guid.Equals(alarm300Rule1) || guid.Equals(alarm300Rule2))
        {
            return Alarm300;
        }

        return AlarmNone;
    }

    /// <summary>
    /// The bool is marshalled as a single byte for native callers.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsPurposeBuiltRule(CqaAgentVIWrapper* wrapper, System.Guid ruleGuid)
    {
        // Must stay identical to the purpose-built GUIDs checked at the top of GetAlarmType, so
        // both methods agree on what counts as purpose-built.
        System.Guid purposeBuiltRule1 = new System.Guid("{FE4C16CA-A1BD-4382-8122-ECE3C23C8852}");
        System.Guid purposeBuiltRule2 = new System.Guid("{f0b16ab4-3302-473e-82e7-d7862dc55698}");
        System.Guid purposeBuiltRule3 = new System.Guid("{08E9C13B-89C2-4DBE-BD63-DB7352057737}");
        System.Guid purposeBuiltRule4 = new System.Guid("{2944A093-F783-4843-87F7-DCD8724D53C4}");
        if (ruleGuid.Equals(purposeBuiltRule1)
                || ruleGuid.Equals(purposeBuiltRule2)
                || ruleGuid.Equals(purposeBuiltRule3)
                || ruleGuid.Equals(purposeBuiltRule4))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Reverse lookup from a sensor name to its key. Returns the first matching key in the
    /// dictionary's enumeration order, or 0 when no value equals strDevice.
    /// </summary>
    internal static unsafe uint FindSensorID(CqaAgentVIWrapper* wrapper, string strDevice)
    {
        // ContainsValue scans all values, and the loop then scans again to find the key. A
        // negative key would come back wrapped by the uint cast, so -1 returns 4294967295.
        if (GetSensorNames(wrapper).ContainsValue(strDevice))
        {
            foreach (System.Collections.Generic.KeyValuePair<int, string> entry in GetSensorNames(wrapper))
            {
                if (entry.Value == strDevice)
                {
                    return (uint)entry.Key;
                }
            }
        }

        return 0;
    }

    internal static unsafe string GetSensorName(CqaAgentVIWrapper* wrapper, uint nSensorID)
    {
        // The uint is cast to int for the dictionary key. In an unchecked context 4294967295
        // becomes -1, so such IDs look up negative keys.
        if (GetSensorNames(wrapper).ContainsKey((int)nSensorID))
        {
            return GetSensorNames(wrapper)[(int)nSensorID];
        }

        return null;
    }

    internal static unsafe string[] GetSensorNameList(CqaAgentVIWrapper* wrapper)
    {
        // Stays null, not an empty array, when the dictionary has no entries, so callers must
        // check for null.
        string[] strValues = null;
        int i = 0;
        if (GetSensorNames(wrapper).Count > 0)
        {
            strValues = new string[GetSensorNames(wrapper).Count];
            // Names are copied in the dictionary's Values order, and the keys are dropped, so an
            // index into this array is not a sensor ID.
            foreach (string value in GetSensorNames(wrapper).Values)
            {
                strValues[i] = value;
                i = i + 1;
            }
        }

        return strValues;
    }

    private static unsafe System.Collections.Generic.Dictionary<int, string> GetSensorNames(CqaAgentVIWrapper* wrapper)
    {
        // Reads a 32-bit integer at the offset, turns it into a GCHandle, and casts its Target. If
        // the target is not a Dictionary<int, string>, the cast throws InvalidCastException.
        System.IntPtr handle = new System.IntPtr(*(int*)((byte*)wrapper + SensorNamesOffset));
        return (System.Collections.Generic.Dictionary<int, string>)System.Runtime.InteropServices.GCHandle.FromIntPtr(handle).Target;
    }

    /// <summary>
    /// Adds rule ID to GUID pairs found in the XML to the caller's table without clearing it, so
    /// earlier entries stay. A malformed XML document or GUID throws out of this method, and
    /// entries added before the failure remain in the table.
    /// </summary>
    internal static void BuildSensorRuleTable(System.Collections.Generic.Dictionary<uint, System.Guid> hSensorRuleTable, string strSensorRuleInfo)
    {
        System.IO.StringReader XPathSourceReader = null;
        System.Xml.XPath.XPathDocument docNav = null;
        System.Xml.XPath.XPathNavigator subnav = null;
        System.Xml.XmlNamespaceManager nsmgr = null;
        System.Xml.XPath.XPathNodeIterator RuleInfoSelection = null;
        System.Xml.XPath.XPathNavigator RuleNode = null;
        System.Collections.IEnumerator loopVariable0;
        System.IDisposable disposeLV0;
        uint RuleID;
        System.Guid RuleGUID;
        string strValue;
        XPathSourceReader = new System.IO.StringReader(strSensorRuleInfo);
        System.Xml.XmlReaderSettings readerSettings = new System.Xml.XmlReaderSettings();
        // DTDs are ignored and no resolver is set, so the parser fetches no external entities or
        // DTDs.
        readerSettings.DtdProcessing = System.Xml.DtdProcessing.Ignore;
        readerSettings.XmlResolver = null;
        docNav = new System.Xml.XPath.XPathDocument(System.Xml.XmlReader.Create(XPathSourceReader, readerSettings));
        subnav = docNav.CreateNavigator();
        nsmgr = new System.Xml.XmlNamespaceManager(subnav.NameTable);
        // The XPath below uses these prefixes, so elements must be in the bound namespace URIs to
        // be selected, whatever prefixes the document itself uses.
        nsmgr.AddNamespace("agentvi", "http://tempuri.org/XMLSchema.xsd");
        nsmgr.AddNamespace("agentvi_Object_Data", "http://www.vendor.example/XML_Object_Data");
        // Selects every RuleInfo under SensorRuleInfo under the VI_DBAction_Result root. A
        // document with no match yields an empty iteration.
        RuleInfoSelection = subnav.Select("/agentvi:VI_DBAction_Result/agentvi:SensorRuleInfo/agentvi:RuleInfo", nsmgr);
        if (RuleInfoSelection != null)
        {
            loopVariable0 = RuleInfoSelection.GetEnumerator();
            try
            {
                while (loopVariable0.MoveNext())
                {
                    RuleNode = (System.Xml.XPath.XPathNavigator)loopVariable0.Current;
                    // Reset for each node, so a missing ID attribute leaves 0 and the entry is
                    // skipped below.
                    RuleID = 0;
                    strValue = RuleNode.GetAttribute("ID", "");
                    if ((string.IsNullOrEmpty(strValue) == false))
                    {
                        // A failed parse, such as ID="abc" or a negative number, sets RuleID to 0,
                        // which also causes the entry to be skipped.
                        uint.TryParse(strValue, out RuleID);
                    }

                    // Prefers a RuleGUID attribute and falls back to a GUID attribute only when
                    // RuleGUID is absent or empty.
                    strValue = RuleNode.GetAttribute("RuleGUID", "");
                    if ((string.IsNullOrEmpty(strValue) == true))
                    {
                        strValue = RuleNode.GetAttribute("GUID", "");
                    }

                    if ((string.IsNullOrEmpty(strValue) == false))
                    {
                        // A malformed GUID string throws FormatException here, ending the whole
                        // parse.
                        RuleGUID = new System.Guid(strValue);
                        // Skips the empty GUID, ID 0 and IDs already in the table. For example, a
                        // second RuleInfo with ID="7" leaves the first GUID for 7 in place.
                        if (((RuleGUID != System.Guid.Empty)
                                    && ((RuleID != 0)
                                    && (hSensorRuleTable.ContainsKey(RuleID) != true))))
                        {
                            hSensorRuleTable.Add(RuleID, RuleGUID);
                        }
                    }
                }
            }
            finally
            {
                // Disposes the enumerator when it is disposable, even if a malformed GUID threw
                // during the loop.
                disposeLV0 = loopVariable0 as System.IDisposable;
                if (disposeLV0 != null)
                {
                    disposeLV0.Dispose();
                }
            }
        }
    }
}
