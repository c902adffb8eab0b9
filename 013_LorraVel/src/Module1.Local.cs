/*
 * Gives the runtime's native-style entry points a managed body: ANSI pointers come in through Str
 * and go out through Ansi, and success or failure goes back as a QS int code or an e_QSR_RESULT.
 * Log lines pass through WriteLogLine, which filters them by the Flags value of Debug.ini under
 * the root and appends them to a per-application file in the folder of path type 0. INI reads and
 * writes share one line-based parser. The debug queries read Debug.ini afresh on each call, so
 * edits to it take effect without a restart. File and directory calls run inside Try, which turns
 * the common I/O exceptions into a failure code.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// The LorraVel runtime functions that LorraVel.ManagedUtil calls (logging, debug settings,
/// product paths, INI files, files and directories), done with System.IO. Every product path
/// lies under one root: the app setting "LorraVelRoot", else the environment variable
/// LORRAVEL_ROOT, else LorraVel in the user's local application data.
/// </summary>
internal static partial class Module1
{
    /// <summary>
    /// The levels are bit flags, and one call may set several; the Flags entry of Debug.ini uses
    /// the same bits to switch on infos (16) and repeated infos (32).
    /// </summary>
    private const uint ODS_ERROR = 1;
    private const uint ODS_WARNING = 2;
    private const uint ODS_INFO = 16;
    private const uint ODS_REPEATED_INFO = 32;
    private const uint ODS_ERROR_INFO = 128;

    private static readonly object mt_logLock = new object();
    /// <summary>
    /// Maps each string handed out to its unmanaged copy; entries are never removed or freed, so a
    /// returned pointer stays valid for the life of the process and callers must not free it.
    /// </summary>
    private static readonly Dictionary<string, IntPtr> mt_ansiStrings = new Dictionary<string, IntPtr>();

    // Folder of each e_QS_PathType under the root, in the order of FileManipulation.MQS_PathType.
    private static readonly string[] mt_pathTypeDirs =
    {
        "Logs", "RemoteLogs", "src/hw", "src/program", "VNData",
        "src/program/sim", "src/program/sim/sim video", "src/program/sim/sim audio",
        "src/program/sim/sim recvideo", "src/program/sim/sim recaudio",
        "Drivers", "PTZ", "Controls", "DB", "Nucleus/DB/Log", "AVDB",
        "DB/Temp", "DB/Temp/VNNet", "DB/Temp/Bin", "DB/Temp/Resources", "DB/Temp/Cfg", "DB/Temp/UserDB",
        "Resources", "Resources/Html", "Settings", "Common/Settings", "Nucleus/CFG", "Nucleus/UserDB",
        "Nucleus/CFG", "Nucleus/Maps", "Nucleus/Groups", "Nucleus/CFG", "Nucleus/SELMEVIA",
        "Nucleus/BACKUP_RESTORE", "Nucleus/BACKUP_RESTORE/Site", "BACKUP_RESTORE", "", "",
        "StateLogs", "DB/Temp/Dir/Nucleus", "Nucleus/CFG", "lib/modules", "DB/Temp/SELMEVIA",
        "Nucleus/CFG", "Nucleus/CFG", "ThirdParty", "AgentVI/Logs", "BookmarkDrivers", "SharedModelData/Radars",
    };

    // GSM 03.38 default alphabet; index = septet value (0x1B is the escape to the extension table).
    private const string GsmAlphabet =
        "@£$¥èéùìòÇ\nØø\rÅåΔ_ΦΓΛΩΠΨΣΘΞ\u001bÆæßÉ !\"#¤%&'()*+,-./0123456789:;<=>?" +
        "¡ABCDEFGHIJKLMNOPQRSTUVWXYZÄÖÑÜ§¿abcdefghijklmnopqrstuvwxyzäöñüà";
    /// <summary>
    /// Pairs by position with GsmExtensionCodes: fa finds a character's index here and writes the
    /// code at the same index, so both arrays must keep the same length and order.
    /// </summary>
    private const string GsmExtensionChars = "\f^{}\\[~]|€";
    private static readonly int[] GsmExtensionCodes = { 0x0A, 0x14, 0x28, 0x29, 0x2F, 0x3C, 0x3D, 0x3E, 0x40, 0x65 };

    #region results

    /// <summary>
    /// True only for QS_SUCCESS; any other value counts as failure, not just QS_RESULT_FAILURE.
    /// </summary>
    internal static bool IsQSSuccess(int nResult)
    {
        return nResult == (int)e_QS_RESULT.QS_SUCCESS;
    }

    private static int QSResult(bool bSuccess)
    {
        return (int)(bSuccess ? e_QS_RESULT.QS_SUCCESS : e_QS_RESULT.QS_RESULT_FAILURE);
    }

    private static e_QSR_RESULT QSRResult(bool bSuccess)
    {
        return bSuccess ? e_QSR_RESULT.e_QSRR_SUCCESS : e_QSR_RESULT.e_QSRR_FAILURE;
    }

    /// <summary>
    /// Reads up to the first zero byte; null stays null, so the callers' null checks carry through.
    /// </summary>
    private static unsafe string Str(sbyte* p)
    {
        return p == null ? null : new string(p);
    }

    // The native functions hand out static ANSI strings; each distinct value is kept for the process.
    private static unsafe sbyte* Ansi(string s)
    {
        // The lock covers both the lookup and the insert, so two threads asking for a new value
        // cannot allocate it twice or read the dictionary while it changes.
        lock (mt_ansiStrings)
        {
            IntPtr p;
            if (!mt_ansiStrings.TryGetValue(s, out p))
            {
                p = Marshal.StringToHGlobalAnsi(s);
                mt_ansiStrings.Add(s, p);
            }
            return (sbyte*)p;
        }
    }

    #endregion

    #region logging

    /// <summary>
    /// The four numbers become a "[a:b:c:d] " prefix unless all are zero; e.g. 1,0,0,2 gives
    /// "[1:0:0:2] " and 0,0,0,0 gives no prefix. OR-ing them tests all four for zero at once.
    /// </summary>
    internal static void ODS_BASIC(uint nLevel, string sText, uint nContext1, uint nContext2, uint nContext3, uint nContext4)
    {
        string sContext = (nContext1 | nContext2 | nContext3 | nContext4) == 0 ? "" :
            string.Format("[{0}:{1}:{2}:{3}] ", nContext1, nContext2, nContext3, nContext4);
        WriteLogLine(nLevel, sContext + sText);
    }

    internal static unsafe void ODS_BASIC(uint nLevel, string sText, s_DebugStream* pDebugStream, uint nContext2, uint nContext3, uint nContext4)
    {
        // The stream's address is logged as the first context number, so lines from one stream can
        // be matched up; only its low 32 bits are kept by the cast.
        ODS_BASIC(nLevel, sText, (uint)(ulong)pDebugStream, nContext2, nContext3, nContext4);
    }

    internal static unsafe void ODS_BASIC(uint nLevel, string sText, uint nTimeHi, uint nTimeLo, uint nHostMachine, sbyte* pHostApp)
    {
        // The two halves rebuild a 64-bit FILETIME count; a zero time is shown as
        // DateTime.MinValue instead of being converted. The prefix is left out only when time,
        // machine and host application are all empty.
        ulong nTime = ((ulong)nTimeHi << 32) | nTimeLo;
        string sContext = (nTime == 0 && nHostMachine == 0 && pHostApp == null) ? "" :
            string.Format("[{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2}] ",
                nTime == 0 ? DateTime.MinValue : DateTime.FromFileTimeUtc((long)nTime), nHostMachine, Str(pHostApp));
        WriteLogLine(nLevel, sContext + sText);
    }

    // Errors, warnings and error infos always go out; infos and repeated infos when the debug
    // flags ask for them.
    private static void WriteLogLine(uint nLevel, string sText)
    {
        // Example: an INFO line (16) with Flags 0 gives 16 & (1|2|128) = 0 and is dropped; with
        // Flags 16 it passes. The flags are read from Debug.ini again for every line.
        if ((nLevel & (ODS_ERROR | ODS_WARNING | ODS_ERROR_INFO | QSR_GetDebugFlags())) == 0)
            return;
        // When several level bits are set, the first match in this order names the line, so 17
        // prints as ERROR; a level with none of the known bits prints as its number.
        string sLevel = (nLevel & ODS_ERROR) != 0 ? "ERROR" : (nLevel & ODS_WARNING) != 0 ? "WARNING" :
            (nLevel & ODS_ERROR_INFO) != 0 ? "ERROR_INFO" : (nLevel & ODS_REPEATED_INFO) != 0 ? "REPEATED_INFO" :
            (nLevel & ODS_INFO) != 0 ? "INFO" : nLevel.ToString();
        // Trailing newlines are stripped because the file write adds its own line end.
        string sLine = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2}", DateTime.Now, sLevel, sText.TrimEnd('\n', '\r'));
        Trace.WriteLine(sLine);
        // The lock keeps the lines of this process whole and in order in the file; the Trace
        // output above goes out before it and is not serialized with it.
        lock (mt_logLock)
        {
            try
            {
                // Path type 0 is the Logs folder under the root, and the file is named after the
                // application with spaces as underscores, so "My App" logs to Logs/My_App.log.
                string sDir = PathOfType(0);
                Directory.CreateDirectory(sDir);
                File.AppendAllText(Path.Combine(sDir, GetApplicationName().Replace(' ', '_') + ".log"), sLine + Environment.NewLine);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                // Like the debug output it stands for, logging never fails its caller.
            }
        }
    }

    #endregion

    #region debug and environment

    internal static string QSR_GetRootDirectory()
    {
        // The root is looked up on every call, not cached, so a changed environment variable is
        // seen by the next path query. An empty setting counts as absent and falls through.
        string sRoot = ConfigurationManager.AppSettings["LorraVelRoot"];
        if (string.IsNullOrEmpty(sRoot))
            sRoot = Environment.GetEnvironmentVariable("LORRAVEL_ROOT");
        if (string.IsNullOrEmpty(sRoot))
            sRoot = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "LorraVel");
        return sRoot;
    }

    private static string PathOfType(int nPathType)
    {
        // An out-of-range type gives null, which IniPath and QSR_GetLorravelFullPath turn into a
        // failure. Types whose folder is "" resolve to the root itself, and several types share
        // one folder.
        string sDir = nPathType >= 0 && nPathType < mt_pathTypeDirs.Length ? mt_pathTypeDirs[nPathType] : null;
        return sDir == null ? null : Path.Combine(QSR_GetRootDirectory(), sDir);
    }

    private static string DebugIniPath()
    {
        return Path.Combine(QSR_GetRootDirectory(), "Debug.ini");
    }

    internal static unsafe int QSR_GetIntFromDebugIni(sbyte* pSection, sbyte* pEntry, int nDefault)
    {
        return IniGetInt(DebugIniPath(), Str(pSection), Str(pEntry), nDefault);
    }

    /// <summary>
    /// 1 only means the file exists; entries missing from it still give the callers' defaults.
    /// </summary>
    internal static int QSR_IsUsingDebugIni()
    {
        return File.Exists(DebugIniPath()) ? 1 : 0;
    }

    internal static uint QSR_GetDebugFlags()
    {
        // A missing file, section or key gives 0, so with no Debug.ini only errors, warnings and
        // error infos are logged.
        return (uint)IniGetInt(DebugIniPath(), "Debug", "Flags", 0);
    }

    internal static int QSR_IsDebugInfo()
    {
        return (QSR_GetDebugFlags() & ODS_INFO) != 0 ? 1 : 0;
    }

    internal static int QSR_IsDebugRepeatedInfo()
    {
        return (QSR_GetDebugFlags() & ODS_REPEATED_INFO) != 0 ? 1 : 0;
    }

    internal static int QSR_IsDebugObjectRepeatedInfo(uint nObjectType)
    {
        // The object type's decimal value is the key, e.g. type 7 reads entry "7" of section
        // ObjectRepeatedInfo; only the exact value 1 turns it on.
        return IniGetInt(DebugIniPath(), "ObjectRepeatedInfo", nObjectType.ToString(), 0) == 1 ? 1 : 0;
    }

    internal static int QSR_IsDiagnosticsLogo()
    {
        return IniGetInt(DebugIniPath(), "Debug", "DiagnosticsLogo", 0) == 1 ? 1 : 0;
    }

    // 1 when the program runs from a CD-ROM drive.
    internal static int QSR_IsRunningFromCD()
    {
        string sBase = AppDomain.CurrentDomain.BaseDirectory;
        DriveInfo pDrive = null;
        // The drive whose root is the longest prefix of the base directory wins, so a drive
        // mounted in a folder of another drive is matched itself.
        foreach (DriveInfo d in DriveInfo.GetDrives())
            if (sBase.StartsWith(d.RootDirectory.FullName, StringComparison.OrdinalIgnoreCase) &&
                (pDrive == null || d.RootDirectory.FullName.Length > pDrive.RootDirectory.FullName.Length))
                pDrive = d;
        return pDrive != null && pDrive.DriveType == DriveType.CDRom ? 1 : 0;
    }

    // No System.IO call locks a drive's tray, so this always reports failure; the caller drops it.
    internal static unsafe int PreventEjectCd(sbyte* pDriveName, int nLock)
    {
        return QSResult(false);
    }

    private static string GetApplicationName()
    {
        Assembly pEntry = Assembly.GetEntryAssembly();
        // When there is no entry assembly, the app domain's friendly name is used.
        return Path.GetFileNameWithoutExtension(pEntry != null ? pEntry.Location : AppDomain.CurrentDomain.FriendlyName);
    }

    internal static unsafe sbyte* QSR_GetWorkingDirectoryName()
    {
        return Ansi(Environment.CurrentDirectory);
    }

    internal static unsafe sbyte* QSR_GetApplicationName()
    {
        return Ansi(GetApplicationName());
    }

    internal static unsafe sbyte* QSR_GetProcessName()
    {
        return Ansi(Process.GetCurrentProcess().ProcessName);
    }

    // Spaces become underscores; for a configuration key also the dots.
    internal static unsafe sbyte* QSR_GetApplicationNameWithUnderscore(int bConvertForConfig)
    {
        // Example: "My App.v2" gives "My_App.v2", or "My_App_v2" when bConvertForConfig is
        // nonzero.
        string sName = GetApplicationName().Replace(' ', '_');
        return Ansi(bConvertForConfig != 0 ? sName.Replace('.', '_') : sName);
    }

    internal static unsafe sbyte* QSR_GetProcessNameWithUnderscore()
    {
        return Ansi(Process.GetCurrentProcess().ProcessName.Replace(' ', '_'));
    }

    // SELMEVIA files of this program are named after it.
    internal static unsafe sbyte* QSR_GetSELMEVIAPrefix()
    {
        return Ansi(GetApplicationName().Replace(' ', '_') + "_");
    }

    internal static ulong QSR_GetTickCount()
    {
        // Timestamp ticks divided by ticks per millisecond give milliseconds from the Stopwatch's
        // own starting point, not wall time; e.g. a Frequency of 10,000,000 divides by 10,000.
        return (ulong)(Stopwatch.GetTimestamp() / (Stopwatch.Frequency / 1000));
    }

    #endregion

    #region INI files

    private static int IniGetInt(string sFile, string sSection, string sKey, int nDefault)
    {
        // Only a null value (no file, section or key) gives the default; a present value is always
        // parsed.
        string sValue = IniGetString(sFile, sSection, sKey);
        if (sValue == null)
            return nDefault;
        // Reads an optional leading minus, then digits up to the first non-digit: "12abc" gives 12
        // and "-7" gives -7, while "abc", "" and "-" give 0, not nDefault.
        int n = 0, i = 0;
        bool bNegative = sValue.StartsWith("-");
        if (bNegative) i++;
        for (; i < sValue.Length && char.IsDigit(sValue[i]); i++)
            n = n * 10 + (sValue[i] - '0');
        return bNegative ? -n : n;
    }

    private static string IniGetString(string sFile, string sSection, string sKey)
    {
        // Any null argument or missing file means no value, so a caller whose path could not be
        // resolved gets its default.
        if (sFile == null || sSection == null || sKey == null || !File.Exists(sFile))
            return null;
        // Stays false until a matching header, so entries above the first header are never found.
        bool bInSection = false;
        foreach (string sRaw in File.ReadAllLines(sFile))
        {
            string sLine = sRaw.Trim();
            // A line starting with '[' opens a section matched case-insensitively; a later header
            // with the same name turns matching back on. Other lines count only when '=' follows
            // at least one character: the key left of the first '=' is compared
            // case-insensitively, and the first match returns the trimmed rest, so "a = b=c" gives
            // "b=c".
            if (sLine.StartsWith("["))
                bInSection = string.Equals(sLine.Trim('[', ']').Trim(), sSection, StringComparison.OrdinalIgnoreCase);
            else if (bInSection && sLine.IndexOf('=') > 0 &&
                     string.Equals(sLine.Substring(0, sLine.IndexOf('=')).Trim(), sKey, StringComparison.OrdinalIgnoreCase))
                return sLine.Substring(sLine.IndexOf('=') + 1).Trim();
        }
        return null;
    }

    private static bool IniSetString(string sFile, string sSection, string sKey, string sValue)
    {
        // The file is read whole and rewritten whole; a missing file starts as an empty list and
        // is created by the write.
        List<string> lines = File.Exists(sFile) ? new List<string>(File.ReadAllLines(sFile)) : new List<string>();
        // nSection is the matching header's index; nInsert follows the last non-blank line of that
        // section, so a new key goes after its last entry and before the blank lines that part it
        // from the next section.
        int nSection = -1, nInsert = -1;
        for (int i = 0; i < lines.Count; i++)
        {
            string sLine = lines[i].Trim();
            if (sLine.StartsWith("["))
            {
                // Only the first section with the name is used: the next header after it ends the
                // scan.
                if (nSection >= 0) break;
                if (string.Equals(sLine.Trim('[', ']').Trim(), sSection, StringComparison.OrdinalIgnoreCase))
                    nSection = nInsert = i;
            }
            else if (nSection >= 0 && sLine.Length > 0)
            {
                nInsert = i;
                if (sLine.IndexOf('=') > 0 &&
                    string.Equals(sLine.Substring(0, sLine.IndexOf('=')).Trim(), sKey, StringComparison.OrdinalIgnoreCase))
                {
                    // The whole line is replaced, so the key takes the caller's spelling and any
                    // other text on the old line is lost.
                    lines[i] = sKey + "=" + sValue;
                    File.WriteAllLines(sFile, lines.ToArray());
                    return true;
                }
            }
        }
        // Example: for ["[A]","x=1","","[B]"] and key y in A, nSection = 0 and nInsert = 1, the
        // scan stops at "[B]", and y=2 goes in at index 2. With no section A, its header is
        // appended and the key follows it.
        if (nSection < 0)
        {
            lines.Add("[" + sSection + "]");
            nInsert = lines.Count - 1;
        }
        lines.Insert(nInsert + 1, sKey + "=" + sValue);
        File.WriteAllLines(sFile, lines.ToArray());
        // Always true; write errors come out as exceptions, which the Try in QSR_SetIntToIniFile
        // turns into failure.
        return true;
    }

    private static unsafe string IniPath(e_QS_PathType ePathType, sbyte* pFilename)
    {
        string sDir = PathOfType((int)ePathType);
        return sDir == null || pFilename == null ? null : Path.Combine(sDir, Str(pFilename));
    }

    // Writes the folder of the path type (and the file name, when given) as an ANSI string of at
    // most nSize bytes with its terminating zero.
    internal static unsafe int QSR_GetLorravelFullPath(sbyte* pFullPath, e_QS_PathType ePathType, sbyte* pFileName, uint nSize)
    {
        string sPath = PathOfType((int)ePathType);
        if (sPath == null || pFullPath == null)
            return QSResult(false);
        if (pFileName != null)
            sPath = Path.Combine(sPath, Str(pFileName));
        byte[] bytes = Encoding.Default.GetBytes(sPath);
        // nSize counts the terminating zero, so a path of 10 bytes needs nSize of at least 11; on
        // failure nothing is written to the buffer.
        if (bytes.Length >= nSize)
            return QSResult(false);
        Marshal.Copy(bytes, 0, (IntPtr)pFullPath, bytes.Length);
        pFullPath[bytes.Length] = 0;
        return QSResult(true);
    }

    internal static unsafe int QSR_DoesIniFileExist(e_QS_PathType ePathType, sbyte* pFilename)
    {
        string sFile = IniPath(ePathType, pFilename);
        return QSResult(sFile != null && File.Exists(sFile));
    }

    internal static unsafe int QSR_GetIntFromIniFile(e_QS_PathType ePathType, sbyte* pFilename, sbyte* pAppName, sbyte* pKeyName, int nDefault)
    {
        return IniGetInt(IniPath(ePathType, pFilename), Str(pAppName), Str(pKeyName), nDefault);
    }

    internal static unsafe int QSR_SetIntToIniFile(e_QS_PathType ePathType, sbyte* pFilename, sbyte* pAppName, sbyte* pKeyName, int nValue)
    {
        string sFile = IniPath(ePathType, pFilename);
        if (sFile == null || pAppName == null || pKeyName == null)
            return QSResult(false);
        return Try(() =>
        {
            // The path type's folder may not exist yet, so it is made before the write.
            Directory.CreateDirectory(Path.GetDirectoryName(sFile));
            return IniSetString(sFile, Str(pAppName), Str(pKeyName), nValue.ToString());
        });
    }

    #endregion

    #region files and directories

    /// <summary>
    /// Only these exception types become a failure code; any other exception reaches the caller.
    /// QSResult maps the action's bool to QS_SUCCESS or QS_RESULT_FAILURE.
    /// </summary>
    private static int Try(Func<bool> pAction)
    {
        try
        {
            return QSResult(pAction());
        }
        catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException)
        {
            return QSResult(false);
        }
    }

    // Deletes the files (and, when bRecursive, the subdirectories) of a directory; read-only
    // files stay unless bDeleteReadOnly, and make the result a failure. nMax = 0: no limit.
    private static bool DeleteContents(string sDir, bool bRecursive, bool bDeleteReadOnly, uint nMax)
    {
        bool bAll = true;
        uint nDeleted = 0;
        foreach (string sFile in Directory.GetFiles(sDir))
        {
            // The limit counts only files deleted at this level; skipped read-only files do not
            // count, and subdirectories are always emptied without a limit.
            if (nMax != 0 && nDeleted == nMax)
                break;
            FileAttributes eAttr = File.GetAttributes(sFile);
            if ((eAttr & FileAttributes.ReadOnly) != 0)
            {
                if (!bDeleteReadOnly) { bAll = false; continue; }
                // The read-only bit is cleared first because File.Delete refuses a read-only file.
                File.SetAttributes(sFile, eAttr & ~FileAttributes.ReadOnly);
            }
            File.Delete(sFile);
            nDeleted++;
        }
        if (bRecursive)
        {
            foreach (string sSub in Directory.GetDirectories(sDir))
            {
                // A subdirectory is removed only when all its contents went, so one kept read-only
                // file keeps its folder and each folder above it, and the result is false. An
                // exception from a delete stops the walk and leaves what is done so far.
                if (DeleteContents(sSub, true, bDeleteReadOnly, 0))
                    Directory.Delete(sSub);
                else
                    bAll = false;
            }
        }
        return bAll;
    }

    private static bool CopyDirectory(string sSource, string sTarget, bool bContinueOnFailure)
    {
        bool bAll = true;
        Directory.CreateDirectory(sTarget);
        foreach (string sFile in Directory.GetFiles(sSource))
        {
            try
            {
                // Target files that exist already are overwritten.
                File.Copy(sFile, Path.Combine(sTarget, Path.GetFileName(sFile)), true);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                bAll = false;
                // Without bContinueOnFailure the first failure ends the copy at once, leaving the
                // files copied so far in place.
                if (!bContinueOnFailure) return false;
            }
        }
        foreach (string sSub in Directory.GetDirectories(sSource))
        {
            if (!CopyDirectory(sSub, Path.Combine(sTarget, Path.GetFileName(sSub)), bContinueOnFailure))
            {
                bAll = false;
                if (!bContinueOnFailure) return false;
            }
        }
        return bAll;
    }

    internal static unsafe int QSR_CreateOrClearDirectory(sbyte* pDirName)
    {
        string sDir = Str(pDirName);
        // An existing directory is emptied, read-only files included, but kept; a new one is
        // created with any missing parents.
        return Try(() => Directory.Exists(sDir) ? DeleteContents(sDir, true, true, 0) : Directory.CreateDirectory(sDir).Exists);
    }

    internal static unsafe int QSR_CreateDirectory(sbyte* pDirName, int bMustNotExist)
    {
        string sDir = Str(pDirName);
        return Try(() =>
        {
            // An existing directory is a success unless bMustNotExist is set.
            if (Directory.Exists(sDir))
                return bMustNotExist == 0;
            string sParent = Path.GetDirectoryName(Path.GetFullPath(sDir));
            // Only the last level is created: the parent must exist already, else this fails,
            // unlike QSR_CreateDirectoryRecursively.
            return sParent != null && Directory.Exists(sParent) && Directory.CreateDirectory(sDir).Exists;
        });
    }

    internal static unsafe int QSR_CreateDirectoryRecursively(sbyte* pDirName)
    {
        string sDir = Str(pDirName);
        return Try(() => Directory.CreateDirectory(sDir).Exists);
    }

    internal static unsafe int QSR_IsDirectoryEmpty(sbyte* pDirName)
    {
        string sDir = Str(pDirName);
        return Try(() => Directory.Exists(sDir) && Directory.GetFileSystemEntries(sDir).Length == 0);
    }

    internal static unsafe int QSR_DeleteEmptyDirectory(sbyte* pDirName)
    {
        string sDir = Str(pDirName);
        return Try(() =>
        {
            if (!Directory.Exists(sDir) || Directory.GetFileSystemEntries(sDir).Length != 0)
                return false;
            Directory.Delete(sDir);
            return true;
        });
    }

    internal static unsafe int QSR_CopyDirectory(sbyte* pSourceDir, sbyte* pTargetDir, int bDeleteOnFailure, int bContinueOnFailure)
    {
        string sSource = Str(pSourceDir), sTarget = Str(pTargetDir);
        return Try(() =>
        {
            if (!Directory.Exists(sSource) || sTarget == null)
                return false;
            if (CopyDirectory(sSource, sTarget, bContinueOnFailure != 0))
                return true;
            // On failure the target is deleted with all it holds, including anything it held
            // before the call.
            if (bDeleteOnFailure != 0 && Directory.Exists(sTarget))
                Directory.Delete(sTarget, true);
            return false;
        });
    }

    internal static unsafe int QSR_CopyFile(sbyte* pSourceFile, sbyte* pTargetFile, int bFailIfExists)
    {
        string sSource = Str(pSourceFile), sTarget = Str(pTargetFile);
        return Try(() =>
        {
            // The overwrite flag is the inverse of bFailIfExists; an existing target with
            // bFailIfExists set throws an IOException, which Try reports as failure.
            File.Copy(sSource, sTarget, bFailIfExists == 0);
            return true;
        });
    }

    internal static unsafe int QSR_RemoveDirectory(sbyte* pDirName)
    {
        string sDir = Str(pDirName);
        return Try(() =>
        {
            // Files and subdirectories go first, read-only ones too, because Directory.Delete
            // without recursion needs an empty directory.
            if (!Directory.Exists(sDir) || !DeleteContents(sDir, true, true, 0))
                return false;
            Directory.Delete(sDir);
            return true;
        });
    }

    internal static unsafe int QSR_ClearDirectory(sbyte* pDirName, int bDeleteEvenReadOnlyFiles)
    {
        string sDir = Str(pDirName);
        return Try(() => Directory.Exists(sDir) && DeleteContents(sDir, true, bDeleteEvenReadOnlyFiles != 0, 0));
    }

    internal static unsafe e_QSR_RESULT QSR_DeleteDirectoryFiles(sbyte* pDirName, uint nMaxNumberOfFilesToDelete, int bDeleteEvenReadOnlyFiles)
    {
        string sDir = Str(pDirName);
        // Try's int code is turned into the e_QSR_RESULT that this entry point returns.
        return QSRResult(IsQSSuccess(Try(() => Directory.Exists(sDir) && DeleteContents(sDir, false, bDeleteEvenReadOnlyFiles != 0, nMaxNumberOfFilesToDelete))));
    }

    // The directory's own files go; its subdirectories stay.
    internal static unsafe int QSR_ClearDirectoryHeadersOnly(sbyte* pDirName)
    {
        string sDir = Str(pDirName);
        return Try(() => Directory.Exists(sDir) && DeleteContents(sDir, false, false, 0));
    }

    internal static unsafe int QSR_DoesPathExist(sbyte* pPath)
    {
        string sPath = Str(pPath);
        // File.Exists and Directory.Exists return false for a null or invalid path, so a null
        // pointer reports failure without throwing.
        return QSResult(File.Exists(sPath) || Directory.Exists(sPath));
    }

    internal static unsafe int QSR_DoesDirectoryExist(sbyte* pDirName)
    {
        return QSResult(Directory.Exists(Str(pDirName)));
    }

    internal static unsafe int QSR_DoesFileExist(sbyte* pFileName)
    {
        return QSResult(File.Exists(Str(pFileName)));
    }

    internal static unsafe int QSR_IsDirectoryWritable(sbyte* pDirName)
    {
        string sDir = Str(pDirName);
        return Try(() =>
        {
            if (!Directory.Exists(sDir))
                return false;
            // Writing and deleting a file with a random name tests real write access, which the
            // attributes alone do not show; an error in either step is a failure through Try.
            string sProbe = Path.Combine(sDir, Guid.NewGuid().ToString("N") + ".tmp");
            File.WriteAllBytes(sProbe, new byte[0]);
            File.Delete(sProbe);
            return true;
        });
    }

    internal static unsafe int QSR_IsPathReadOnly(sbyte* pPath)
    {
        string sPath = Str(pPath);
        // For a directory this reads the directory's own read-only attribute, not that of its
        // contents.
        return Try(() => (File.Exists(sPath) || Directory.Exists(sPath)) && (File.GetAttributes(sPath) & FileAttributes.ReadOnly) != 0);
    }

    internal static unsafe e_QSR_RESULT QSR_SetFileWritable(sbyte* pFileName)
    {
        string sFile = Str(pFileName);
        return QSRResult(IsQSSuccess(Try(() =>
        {
            if (!File.Exists(sFile))
                return false;
            File.SetAttributes(sFile, File.GetAttributes(sFile) & ~FileAttributes.ReadOnly);
            return true;
        })));
    }

    internal static unsafe e_QSR_RESULT QSR_SetAllDirContentsWritable(sbyte* pDirName)
    {
        string sDir = Str(pDirName);
        return QSRResult(IsQSSuccess(Try(() =>
        {
            if (!Directory.Exists(sDir))
                return false;
            // Only files, in all subdirectories, lose the read-only bit; directories keep their
            // attributes.
            foreach (string sFile in Directory.GetFiles(sDir, "*", SearchOption.AllDirectories))
                File.SetAttributes(sFile, File.GetAttributes(sFile) & ~FileAttributes.ReadOnly);
            return true;
        })));
    }

    #endregion

    #region memory and text

    internal static unsafe int memcmp(void* p1, void* p2, uint nCount)
    {
        // Bytes compare as unsigned values and the result is -1, 0 or 1, not the difference; e.g.
        // 0x01 against 0xFF gives -1, and nCount 0 gives 0.
        byte* b1 = (byte*)p1, b2 = (byte*)p2;
        for (uint i = 0; i < nCount; i++)
            if (b1[i] != b2[i])
                return b1[i] < b2[i] ? -1 : 1;
        return 0;
    }

    // The character as its septet(s) of the GSM default alphabet, in binary, most significant bit
    // first. An extension character is the escape septet followed by its code, written so that the
    // escape is the lower (first sent) one; a character outside the alphabet is sent as '?'.
    internal static string fa(char c)
    {
        // The escape character is kept out of the main lookup, and it is not in the extension
        // table either, so a literal escape in the text is sent as '?' rather than as a stray
        // escape septet.
        int nIndex = c == '\x1b' ? -1 : GsmAlphabet.IndexOf(c);
        if (nIndex >= 0)
            return Convert.ToString(nIndex, 2).PadLeft(7, '0');
        int nExt = GsmExtensionChars.IndexOf(c);
        if (nExt >= 0)
            return Convert.ToString(GsmExtensionCodes[nExt], 2).PadLeft(7, '0') + Convert.ToString(0x1b, 2).PadLeft(7, '0');
        return Convert.ToString(GsmAlphabet.IndexOf('?'), 2).PadLeft(7, '0');
    }

    #endregion
}
