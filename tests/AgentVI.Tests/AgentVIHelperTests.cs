/*
 * Checks the static lookups of AgentVIHelper. The tests cover how GetAlarmType turns a rule
 * identifier, a subtype and an object type into an alarm type, and which rules IsPurposeBuiltRule
 * accepts. They cover how sensor names and IDs are found through a wrapper whose name table is a
 * GCHandle to a dictionary. They also cover how BuildSensorRuleTable fills a table from sensor IDs
 * to rule identifiers out of result XML. Expected alarm types are written as raw numbers and cast
 * through A, and the sensor tests build the wrapper by hand with Wrap and free the handle
 * themselves.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml;
using Xunit;

public class AgentVIHelperTests
{
    /// <summary>
    /// unchecked lets literals with the top bit set, such as 0x80000400, be cast even if the enum's
    /// underlying type is signed.
    /// </summary>
    private static e_QS_AlarmType A(uint value) => unchecked((e_QS_AlarmType)value);

    /// <summary>
    /// Guid parsing ignores case, so the mixed upper- and lower-case identifiers here and in the
    /// tables below compare equal to however the helper writes them.
    /// </summary>
    private static readonly Guid ZoneRule1 = new Guid("7CC6AF87-B4A8-442C-BA7C-D8BB5A91A32F");
    private static readonly Guid ZoneRule2 = new Guid("59ddeb37-b4a6-4206-8dd0-38867d6b08fa");
    private static readonly Guid BehaviorRule = new Guid("AB3817BB-B51F-450C-AECF-A71EF06D0191");
    private static readonly Guid PersonObjectRule = new Guid("1248D423-5800-4B8B-AC9D-96E2DDFAF733");
    private static readonly string[] PurposeBuiltRules =
    {
        "FE4C16CA-A1BD-4382-8122-ECE3C23C8852", "f0b16ab4-3302-473e-82e7-d7862dc55698",
        "08E9C13B-89C2-4DBE-BD63-DB7352057737", "2944A093-F783-4843-87F7-DCD8724D53C4",
    };

    // The rules whose alarm type depends on the identifier alone.
    private static readonly (string Rule, uint Alarm)[] PlainRules =
    {
        ("8166CE3F-CCEC-4A12-97A9-31014DEF4994", 0x80000400), ("B233819A-BD5A-4AD8-97FF-B25509F6AD04", 0x80000400),
        ("B6EF6912-93D5-417A-8DCF-BAB5A8333B14", 0x80000101), ("DC4B67CB-E56B-485E-8859-21A33E58ECB7", 0x80000101),
        ("5F00682D-BE5D-4AD7-B8C5-05060F2BBC54", 0x80000100), ("8145163D-C405-4D48-9162-E97D11255422", 0x80000100),
        ("DAAA0657-9291-41C3-A72D-2A7ABC6C80C8", 0x80000222), ("BF7C63E3-5126-49ED-88BE-7A11E1C7B3BD", 0x80000222),
        ("2663CF00-F548-40C4-91F4-2B4957ADCA24", 0x80000103), ("14C37FDC-7C5A-4B3C-9577-7EB8E81AF20C", 0x80000103),
        ("A2C850C6-9984-49D6-BD99-B45505558441", 0x80000223), ("FC69386E-0ED0-4AD5-BCC9-C217839326B3", 0x80000223),
        ("8762970E-AF7B-4E90-AC22-B4E0C94AFA2F", 0x80000106), ("1B263C01-749F-42BA-B9C7-BDFB50E0A0ED", 0x80000109),
        ("BBA7C602-83AB-45F2-A2F1-4C631A86440C", 0x80000105), ("FF1EC391-9A2F-4B7E-BB9B-1DC2C3C8ADA8", 0x80000107),
        ("0E4E5113-873A-4C9D-87E5-EED67A85D803", 0x80000104), ("20951C44-D981-47DC-84AE-AD54962036F8", 0x80000225),
        ("47A5B4A9-9C2F-4A8B-9569-E30D2ABE4F4F", 0x80000108), ("32B8C867-3AE2-4542-863B-7D960BD435C4", 0x80000226),
        ("B29BBA81-9A0C-441E-9BC2-6D728D5B7065", 0x80000224), ("7693AB6D-B8CE-43F2-9E4A-A05C400A38DF", 0x80000402),
        ("1DCE5E7D-8710-40FA-8CCE-C4ABA61F6FA3", 0x80000401), ("7fa62e74-eb8e-4794-bfe9-44f63fe273fa", 0x80000403),
        ("23CAD851-D524-4F38-92CB-BADCA71F0B61", 0x80000403), ("2f507f6c-1755-4018-ba31-5128a34ef59e", 0x80000300),
        ("A4DC1E77-E264-4037-A005-A756A4DC12A2", 0x80000300),
    };

    /// <summary>
    /// The first argument is always null here, so every expectation below holds for a call made
    /// with no object behind it.
    /// </summary>
    private static unsafe e_QS_AlarmType Map(Guid rule, string subType, string objectType)
        => AgentVIHelper.GetAlarmType(null, rule, subType, objectType);

    [Fact]
    public void GetAlarmType_MapsEveryRuleByIdentifier_PurposeBuiltFirst()
    {
        // Every plain rule is asked with the same "BorderCross" and "Person", so a wrong result
        // can only come from the identifier.
        foreach ((string rule, uint alarm) in PlainRules)
        {
            Assert.Equal(A(alarm), Map(new Guid(rule), "BorderCross", "Person"));
        }
        // The purpose-built rules get the same subtype and object type yet must give
        // VA_BadQuality, which shows that their check wins over the rest of the mapping.
        foreach (string rule in PurposeBuiltRules)
        {
            Assert.Equal(e_QS_AlarmType.VA_BadQuality, Map(new Guid(rule), "BorderCross", "Person"));
        }
    }

    [Fact]
    public void GetAlarmType_SubtypeAndObjectTypeBranches()
    {
        // Both zone rules must branch the same way: "BorderCross" with "Person" gives 0x80000103,
        // and with no object type 0x80000223; "AreaDetect" gives 0x80000100 for "Person" and
        // 0x80000222 for "Vehicle".
        foreach (Guid zone in new[] { ZoneRule1, ZoneRule2 })
        {
            Assert.Equal(A(0x80000103), Map(zone, "BorderCross", "Person"));
            Assert.Equal(A(0x80000223), Map(zone, "BorderCross", null));
            Assert.Equal(A(0x80000100), Map(zone, "AreaDetect", "Person"));
            Assert.Equal(A(0x80000222), Map(zone, "AreaDetect", "Vehicle"));
            // An empty subtype counts like "AreaDetect" with no object type, but a null subtype
            // gives none, and "bordercross" shows the subtype match is case-sensitive.
            Assert.Equal(A(0x80000100), Map(zone, "", null));
            Assert.Equal((e_QS_AlarmType)0, Map(zone, null, "Person"));
            Assert.Equal((e_QS_AlarmType)0, Map(zone, "bordercross", "Person"));
        }
        Assert.Equal(A(0x80000104), Map(BehaviorRule, "TailgatingDetect", "Person"));
        // The object type match is case-sensitive as well: "person" falls to the non-person result
        // 0x80000225 instead of 0x80000104.
        Assert.Equal(A(0x80000225), Map(BehaviorRule, "TailgatingDetect", "person"));
        Assert.Equal(A(0x80000105), Map(BehaviorRule, "LoiteringDetect", null));
        Assert.Equal(A(0x80000106), Map(BehaviorRule, "DensityDetected", null));
        // The behavior rule knows only its own subtypes, so "AreaDetect" gives none even with a
        // person.
        Assert.Equal((e_QS_AlarmType)0, Map(BehaviorRule, "AreaDetect", "Person"));
        // This rule is decided by the object type alone, with an empty subtype.
        Assert.Equal(A(0x80000108), Map(PersonObjectRule, "", "Person"));
        Assert.Equal(A(0x80000226), Map(PersonObjectRule, "", "Vehicle"));
    }

    [Fact]
    public void GetAlarmType_UnknownRuleMapsToNone()
    {
        // An unknown identifier, or Guid.Empty, gives none even when the subtype and object type
        // would match a zone rule.
        Assert.Equal((e_QS_AlarmType)0, Map(new Guid("00112233-4455-6677-8899-AABBCCDDEEFF"), "", "Person"));
        Assert.Equal((e_QS_AlarmType)0, Map(Guid.Empty, "AreaDetect", "Person"));
    }

    [Fact]
    public unsafe void IsPurposeBuiltRule_TellsTheFourApart()
    {
        foreach (string rule in PurposeBuiltRules)
        {
            Assert.True(AgentVIHelper.IsPurposeBuiltRule(null, new Guid(rule)));
        }
        // A zone rule, a plain rule and Guid.Empty must all be refused, so only the four
        // identifiers count.
        Assert.False(AgentVIHelper.IsPurposeBuiltRule(null, ZoneRule1));
        Assert.False(AgentVIHelper.IsPurposeBuiltRule(null, new Guid(PlainRules[0].Rule)));
        Assert.False(AgentVIHelper.IsPurposeBuiltRule(null, Guid.Empty));
    }

    // The agent's wrapper as AgentVIHelper reads it: the name table's GCHandle as an int at byte 20.
    private static unsafe CqaAgentVIWrapper Wrap(GCHandle names)
    {
        // default zeroes the whole wrapper, so the name table's handle at byte 20 is the only
        // field the helper can find set.
        CqaAgentVIWrapper wrapper = default(CqaAgentVIWrapper);
        *(int*)((byte*)&wrapper + 20) = (int)GCHandle.ToIntPtr(names);
        return wrapper;
    }

    [Fact]
    public unsafe void Sensors_FoundByNameAndById_UnknownAnswersZeroOrNull()
    {
        // The key -1 stands for the sensor ID 4294967295 when read as uint: its bits are all ones,
        // which is why the Roof lookups below use that value.
        GCHandle names = GCHandle.Alloc(new Dictionary<int, string> { { 7, "Entrance" }, { 9, "Parking" }, { -1, "Roof" } });
        try
        {
            CqaAgentVIWrapper wrapper = Wrap(names);
            Assert.Equal(9u, AgentVIHelper.FindSensorID(&wrapper, "Parking"));
            Assert.Equal(4294967295u, AgentVIHelper.FindSensorID(&wrapper, "Roof"));
            // Names are matched case-sensitively, and a name that is not found answers 0, the same
            // as an ID of 0 would.
            Assert.Equal(0u, AgentVIHelper.FindSensorID(&wrapper, "parking"));
            Assert.Equal("Entrance", AgentVIHelper.GetSensorName(&wrapper, 7));
            Assert.Equal("Roof", AgentVIHelper.GetSensorName(&wrapper, 4294967295u));
            Assert.Null(AgentVIHelper.GetSensorName(&wrapper, 8));
            // The list is expected in the order the entries were added to the dictionary.
            Assert.Equal(new[] { "Entrance", "Parking", "Roof" }, AgentVIHelper.GetSensorNameList(&wrapper));
        }
        finally
        {
            // The handle is freed in finally so the dictionary is not kept rooted when an
            // assertion throws.
            names.Free();
        }
    }

    [Fact]
    public unsafe void GetSensorNameList_NoSensorsAnswersNull()
    {
        GCHandle names = GCHandle.Alloc(new Dictionary<int, string>());
        try
        {
            CqaAgentVIWrapper wrapper = Wrap(names);
            // With no sensors the list is null, not an empty array.
            Assert.Null(AgentVIHelper.GetSensorNameList(&wrapper));
            Assert.Equal(0u, AgentVIHelper.FindSensorID(&wrapper, "Entrance"));
        }
        finally
        {
            names.Free();
        }
    }

    /// <summary>
    /// The rules are read only in this namespace: the second call in the next test leaves out the
    /// xmlns, and its ID 7 is not added.
    /// </summary>
    private const string Ns = "http://tempuri.org/XMLSchema.xsd";

    [Fact]
    public void BuildSensorRuleTable_ReadsRulesAndKeepsEntriesAlreadyThere()
    {
        // The entry already under ID 1 must survive, since the helper never overwrites a key.
        Guid kept = Guid.NewGuid();
        Dictionary<uint, Guid> table = new Dictionary<uint, Guid> { { 1, kept } };
        // The expected table comes from these rules in turn. The DOCTYPE is accepted. ID 2 takes
        // RuleGUID over GUID. The first ID 3 has an empty RuleGUID and falls back to GUID, and the
        // second ID 3 is ignored. IDs 0 and -1, a missing ID, an empty or missing identifier, and
        // a RuleInfo outside SensorRuleInfo are all skipped.
        AgentVIHelper.BuildSensorRuleTable(table,
            "<!DOCTYPE VI_DBAction_Result [ <!ELEMENT RuleInfo ANY> ]>" +
            "<VI_DBAction_Result xmlns='" + Ns + "'><SensorRuleInfo>" +
            "<RuleInfo ID='1' RuleGUID='" + ZoneRule1 + "'/>" +
            "<RuleInfo ID='2' RuleGUID='" + ZoneRule2 + "' GUID='" + BehaviorRule + "'/>" +
            "<RuleInfo ID='3' RuleGUID='' GUID='" + BehaviorRule + "'/>" +
            "<RuleInfo ID='3' RuleGUID='" + ZoneRule1 + "'/>" +
            "<RuleInfo ID='0' RuleGUID='" + ZoneRule1 + "'/>" +
            "<RuleInfo ID='-1' RuleGUID='" + ZoneRule1 + "'/>" +
            "<RuleInfo RuleGUID='" + ZoneRule1 + "'/>" +
            "<RuleInfo ID='4' RuleGUID='" + Guid.Empty + "'/>" +
            "<RuleInfo ID='5'/>" +
            "</SensorRuleInfo><RuleInfo ID='6' RuleGUID='" + ZoneRule1 + "'/></VI_DBAction_Result>");
        Assert.Equal(new Dictionary<uint, Guid> { { 1, kept }, { 2, ZoneRule2 }, { 3, BehaviorRule } }, table);

        AgentVIHelper.BuildSensorRuleTable(table,
            "<VI_DBAction_Result><SensorRuleInfo><RuleInfo ID='7' RuleGUID='" + ZoneRule1 + "'/></SensorRuleInfo></VI_DBAction_Result>");
        Assert.Equal(3, table.Count);
    }

    [Fact]
    public void BuildSensorRuleTable_MalformedXmlOrGuidFails()
    {
        Dictionary<uint, Guid> table = new Dictionary<uint, Guid>();
        // The XML is cut off before its end tags, and the parse fails before anything is stored,
        // so even the complete ID 1 is not added.
        Assert.Throws<XmlException>(() => AgentVIHelper.BuildSensorRuleTable(table,
            "<VI_DBAction_Result xmlns='" + Ns + "'><SensorRuleInfo><RuleInfo ID='1' RuleGUID='" + ZoneRule1 + "'/>"));
        Assert.Empty(table);

        // A bad identifier throws midway: ID 1 before it is already stored and ID 3 after it is
        // never reached, so the table keeps a partial result.
        Assert.Throws<FormatException>(() => AgentVIHelper.BuildSensorRuleTable(table,
            "<VI_DBAction_Result xmlns='" + Ns + "'><SensorRuleInfo><RuleInfo ID='1' RuleGUID='" + ZoneRule1 + "'/>" +
            "<RuleInfo ID='2' RuleGUID='not-a-guid'/><RuleInfo ID='3' RuleGUID='" + ZoneRule2 + "'/></SensorRuleInfo></VI_DBAction_Result>"));
        Assert.Equal(new Dictionary<uint, Guid> { { 1, ZoneRule1 } }, table);
    }
}
