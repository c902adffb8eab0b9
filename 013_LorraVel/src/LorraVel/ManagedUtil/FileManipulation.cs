using System;
using System.Runtime.InteropServices;


namespace LorraVel.ManagedUtil
{
    /// <summary>
    /// file manipulation related methods
    /// </summary>
    public class FileManipulation : IDisposable
    {
        private Loader m_Loader;

        /// <summary>
        /// Constructor that gets the shared loader instance and loads it.
        /// </summary>
        public FileManipulation()
        {
            // Every instance uses the same shared loader returned by Loader.Instance(). Each
            // instance calls Load once here, and that call is matched by the single Unload in
            // Cleanup.
            m_Loader = Loader.Instance();
            // Load runs before any native call in this class, so the engine behind Module1 is
            // loaded before it is used.
            m_Loader.Load();
        }

        /// <summary>
        /// Enumeration of all the MQS Paths
        /// </summary>
        public enum MQS_PathType
        {
            /// <summary> 
            /// used only for getting to the log files
            /// </summary>
            MQS_PATHTYPE_LOGS = 0,

            /// <summary> 
            /// used only for getting to the logs when the server/client logs thing was implemented
            /// </summary>
            MQS_PATHTYPE_REMOTE_LOGS,

            /// <summary> 
            /// The lorravel src\hw folder
            /// </summary>
            MQS_PATHTYPE_HW,

            /// <summary> 
            /// where the program files are : i.e src\program folder under lorravel
            /// </summary>
            MQS_PATHTYPE_PROGRAM,

            /// <summary> 
            /// everywhere the VN data is put, it will store the latest
            /// </summary>
            MQS_PATHTYPE_VNDATA,

            /// <summary> 
            /// src\program\sim under lorravel
            /// </summary>
            MQS_PATHTYPE_SIM,

            /// <summary> 
            /// src\program\sim\sim video under lorravel
            /// </summary>
            MQS_PATHTYPE_SIM_VIDEO,

            /// <summary> 
            /// src\program\sim\sim audio under lorravel
            /// </summary>
            MQS_PATHTYPE_SIM_AUDIO,

            /// <summary> 
            /// src\program\sim\sim recvideo under lorravel
            /// </summary>
            MQS_PATHTYPE_SIM_RECVIDEO,

            /// <summary> 
            /// src\program\sim\sim recaudio under lorravel
            /// </summary>
            MQS_PATHTYPE_SIM_RECAUDIO,

            /// <summary>
            /// This member has no doc comment, but its position still gives it the value 10 (LOGS 0
            /// through SIM_RECAUDIO 9). Moving it would renumber every path type after it.
            /// </summary>
            MQS_PATHTYPE_DRIVERS,

            /// <summary> 
            /// where the PTZ files are
            /// </summary>
            MQS_PATHTYPE_PTZ,

            /// <summary> 
            /// where the CONTROLS BUNDLE files are
            /// </summary>
            MQS_PATHTYPE_CONTROLS,

            /// <summary> 
            /// where the AVDB information exists, for most purpose this would mean AVDB
            /// </summary>
            MQS_PATHTYPE_DB,

            /// <summary> 
            /// where the AVDB logs are saved.
            /// NUCLEUS/DB/LOG
            /// </summary>
            MQS_PATHTYPE_DB_LOG,

            /// <summary> 
            /// where the AVDB data exists, all the data is bound here
            /// </summary>
            MQS_PATHTYPE_AVDB,

            /// <summary> 
            /// where the temporary files are stored
            /// </summary>
            MQS_PATHTYPE_DB_TEMP,

            /// <summary> 
            /// The folder in TEMP, where the individual vnnets are copied to be worked upon
            /// </summary>
            MQS_PATHTYPE_DB_TEMP_VNNET,

            /// <summary> 
            /// everything that is for the used by BIN
            /// </summary>
            MQS_PATHTYPE_DB_TEMP_BIN,

            /// <summary> 
            /// everything that is for the used by RESOURCES
            /// </summary>
            MQS_PATHTYPE_DB_TEMP_RESOURCES,

            /// <summary> 
            /// everything that is for the used by CFG
            /// </summary>
            MQS_PATHTYPE_DB_TEMP_CFG,

            /// <summary> 
            /// everything that is for the used by USERDB
            /// </summary>
            MQS_PATHTYPE_DB_TEMP_UDB,

            /// <summary> 
            /// where we can find the res files. In LorraVel, this means LorraVel\Resources
            /// </summary>
            MQS_PATHTYPE_RESOURCES,

            /// <summary> 
            /// where the HTML files go : LorraVel\Resources\Html
            /// </summary>
            MQS_PATHTYPE_RES_HTMLS,

            /// <summary> 
            /// where the SETTINGS files are stored.
            /// Currently the VNSettings.ini file in Local/LorraVel/<USER>/Settings folder
            /// </summary>
            MQS_PATHTYPE_SETTINGS,

            /// <summary> 
            /// where the old SETTINGS files are stored and copied from
            /// Currently the VNSettings.ini file in CSIDL_COMMON_APPDATA\LorraVel\Settings folder
            /// This location is only to detect the existence of Settings files if any.
            /// </summary>
            MQS_PATHTYPE_SETTINGS_OLD,

            /// <summary> 
            /// where the Macro files are stored.
            /// Currently the Macros.ini file in: \Nucleus\CFG folder
            /// </summary>
            MQS_PATHTYPE_MACROS,

            /// <summary> 
            /// where the USERDB files are stored
            /// Now \Nucleus\UserDB
            /// </summary>
            MQS_PATHTYPE_USERDB,

            /// <summary> 
            /// where the CONFIG files are.
            /// NUCLEUS/CFG
            /// </summary>
            MQS_PATHTYPE_CONFIG,

            /// <summary> 
            ///  where the Map files are.
            /// NUCLEUS/SITEID/maps
            /// </summary>
            MQS_PATHTYPE_MAPS,

            /// <summary> 
            /// where the Groups are now stored.s
            /// NUCLEUS/SITEID/GROUPS
            /// </summary>
            MQS_PATHTYPE_GROUPS,

            /// <summary> 
            /// where the UDB files that will be used by any distribution CD are
            /// NUCLEUS/CFG
            /// </summary>
            MQS_PATHTYPE_CD_UDB,

            /// <summary> 
            /// where the SELMEVIA files are.
            /// NUCLEUS/SITEID/SELMEVIA
            /// </summary>
            MQS_PATHTYPE_SELMEVIA,

            /// <summary> 
            /// where all files that need to be backed up to a local/network drive
            /// are present. This path is "NUCLEUS/BACKUP_RESTORE" No SITE folder
            /// </summary>
            MQS_PATHTYPE_BACKUP_RESTORE,

            /// <summary> 
            /// where all _SITEID only files that need to be backed up to a local/network drive
            /// are present. This path is "NUCLEUS/BACKUP_RESTORE/SITEID".
            /// Does not contain settings, 
            /// which is located in AppLocalappdata/....
            /// </summary>
            MQS_PATHTYPE_BACKUP_RESTORE_SITEID,

            /// <summary> 
            /// where all _SITEID only files that need to be backed up to a local/network drive
            /// are present. This path is "Local/LorraVel/BACKUP_RESTORE", No SITEID.
            /// </summary>
            MQS_PATHTYPE_BACKUP_RESTORE_NETWORK_CFG,

            /// <summary> 
            /// where we can find vnver.txt in LorraVel
            /// </summary>
            MQS_PATHTYPE_VNVER,

            /// <summary> 
            /// just the main lorravel folder
            /// </summary>
            MQS_PATHTYPE_MAIN_LORRAVEL,

            /// <summary> 
            /// where we can find all the statelogs
            /// </summary>
            MQS_PATHTYPE_STATELOGS,

            /// <summary> 
            /// where the NUCLEUS files are that are to be backed up
            /// are present. This path is "LORRAVEL/DB/TEMP/DIR/NUCLEUS".
            /// </summary>
            MQS_PATHTYPE_NUCLEUS_BACKUP_SETTINGS,

            /// <summary> 
            /// where the CONFIG files which can be put into a CD without requiring the application to be installed.
            /// use this path where you want to put a file in the CD where there is no application installed on the CD.
            /// NUCLEUS/CFG. where the UDB files that will be put into any CD that will be made.
            /// </summary>
            MQS_PATHTYPE_CONFIG_ALSO_IN_CD_WITHOUTAPPL,

            /// <summary> 
            /// where the modules are.
            /// root app dir\lib\modules
            /// </summary>
            MQS_PATHTYPE_MODULES,

            /// <summary> 
            /// everything that is for the used by SELMEVIA: same as \mqs\db\apps\lorravel\<XYZ>, in we are in the AnyWhere build,
            /// or "\mqs\db\apps\AnyWhere\<XYZ>, where <XYZ> is <VN_Id> if _VNID_IS_KEY_ is defined in the file "Module1.h"
            /// or <SiteID> otherwise 
            /// </summary>
            MQS_PATHTYPE_DB_TEMP_SELMEVIA,

            /// <summary>
            /// where the files will be put in a CD with a full installation on it
            /// </summary>
            MQS_PATHTYPE_CONFIG_ALSO_IN_CD,

            /// <summary>
            /// where the CONFIG files which can be put into a CD without requiring the application to be installed.
            /// use this path where you want to put a file in the CD where there is no application installed on the CD.
            /// NUCLEUS/CFG. where the UDB files that will be put into any CD that will be made.
            /// </summary>
            MQS_PATHTYPE_CONFIG_WITHOUTAPPL,

            /// <summary>
            /// Where third party dlls are installed
            /// </summary>
            MQS_PATHTYPE_THIRDPARTY_DLLS,

            /// <summary>
            /// where Agent VI logs are read/written to
            /// We may separate this into two types: QNX
            /// devices have read-only media
            /// </summary>
            MQS_PATHTYPE_AGENTVI_LOGS,

            /// <summary>
            /// where we can find bookmark drivers as these now use all\mqs rather than lorravel
            /// </summary>
            MQS_PATHTYPE_BOOKMARK_DRIVERS,

            /// <summary>
            /// where the radars' model data shared by the applications is kept
            /// </summary>
            MQS_PATHTYPE_SHARED_MODEL_DATA_RADARS,
        }

        /// <summary>
        /// Use this method to Does Ini File Exist.
        /// </summary>
        /// <param name="ePathType">Type of the e path.</param>
        /// <param name="sInputFilename">The s input filename.</param>
        /// <returns>True or False</returns>
		[return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool DoesIniFileExist(MQS_PathType ePathType, String sInputFilename)
        {
            // The pointer stays null for a null string, so the native call gets a null pointer and
            // the free step below is skipped.
            sbyte* lpInputFilename = null;

            if (sInputFilename != null)
            {
                // StringToHGlobalAnsi copies the text into unmanaged memory using the system ANSI
                // code page. Characters outside that code page do not come through as they were,
                // so a Unicode-only path can reach the native side altered.
                IntPtr pInputFilename = Marshal.StringToHGlobalAnsi(sInputFilename);
                lpInputFilename = (sbyte*)pInputFilename.ToPointer();
            }

			// The managed enum is cast by number only, so each MQS_PathType value has to stay in
			// step with the matching e_QS_PathType entry. Values count up from MQS_PATHTYPE_LOGS =
			// 0 (MQS_PATHTYPE_HW is 2), so adding or removing a member moves every member after
			// it. An out-of-range number is passed through unchecked.
			int nRes = Module1.QSR_DoesIniFileExist((e_QS_PathType)ePathType, lpInputFilename);
			if (lpInputFilename != null)
			{
				IntPtr pInputFilename = new IntPtr(lpInputFilename);
				// The ANSI copy lives only until this free, so the native side must not keep the
				// pointer once the call returns. The free is skipped when the pointer is null,
				// because then nothing was allocated.
				Marshal.FreeHGlobal(pInputFilename);
			}

			// IsQSSuccess reduces the native status to a bool, so every result it does not accept,
			// whatever the cause, reaches the caller as false.
			return Module1.IsQSSuccess( nRes );
        }

        /// <summary>
        /// Use this method to Get Lorravel Full Path: the folder of the path type, with the file
        /// name appended when one is given.
        /// </summary>
        /// <param name="ePathType">Type of the e path.</param>
        /// <param name="sFileName">The s file name, or null for the folder itself.</param>
        /// <param name="sFullPath">Receives the full path; left as it was on failure.</param>
        /// <returns>True or False</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetLorravelFullPath(MQS_PathType ePathType, String sFileName, ref String sFullPath)
        {
            sbyte* lpFileName = null;

            if (sFileName != null)
            {
                IntPtr pFileName = Marshal.StringToHGlobalAnsi(sFileName);
                lpFileName = (sbyte*)pFileName.ToPointer();
            }

            IntPtr pFullPath = Marshal.AllocHGlobal(1024);
            int nRes = Module1.QSR_GetLorravelFullPath((sbyte*)pFullPath.ToPointer(), (e_QS_PathType)ePathType, lpFileName, 1024);
            if (Module1.IsQSSuccess(nRes))
                sFullPath = new String((sbyte*)pFullPath.ToPointer());
            Marshal.FreeHGlobal(pFullPath);

            if (lpFileName != null)
            {
                IntPtr pFileName = new IntPtr(lpFileName);
                Marshal.FreeHGlobal(pFileName);
            }

            return Module1.IsQSSuccess(nRes);
        }

        /// <summary>
        /// Use this method to Get Int From Ini File.
        /// </summary>
        /// <param name="ePathType">Type of the e path.</param>
        /// <param name="sInputFilename">The s input filename.</param>
        /// <param name="lpAppName">Name of the lp app.</param>
        /// <param name="lpKeyName">Name of the lp key.</param>
        /// <param name="nDefault">The n default.</param>
        /// <returns>The integer value</returns>
		public unsafe int GetIntFromIniFile(MQS_PathType ePathType, String sInputFilename, String lpAppName, String lpKeyName, int nDefault)
        {
            sbyte* lpInputFilename = null;
            sbyte* lpTargetAppName = null;
            // Each of the three strings is allocated only when it is non-null, and each is freed
            // on its own after the call, so any mix of null and non-null arguments is handled.
            sbyte* lpTargetKeyName = null;

            if (sInputFilename != null)
            {
                IntPtr pInputFilename = Marshal.StringToHGlobalAnsi(sInputFilename);
                lpInputFilename = (sbyte*)pInputFilename.ToPointer();
            }

            if (lpAppName != null)
            {
                IntPtr pTargetAppName = Marshal.StringToHGlobalAnsi(lpAppName);
                lpTargetAppName = (sbyte*)pTargetAppName.ToPointer();
            }

            if (lpKeyName != null)
            {
                IntPtr pTargetKeyName = Marshal.StringToHGlobalAnsi(lpKeyName);
                lpTargetKeyName = (sbyte*)pTargetKeyName.ToPointer();
            }
            

            // The path type is cast by number, as in DoesIniFileExist, so the same ordering rule
            // applies. A null file, section or key name is passed on as a null pointer.
            int nRes = Module1.QSR_GetIntFromIniFile((e_QS_PathType)ePathType ,lpInputFilename,lpTargetAppName,lpTargetKeyName, nDefault);

            if (lpInputFilename != null)
			{
				IntPtr pInputFilename = new IntPtr(lpInputFilename);
				Marshal.FreeHGlobal(pInputFilename);
            }

			if (lpTargetAppName != null)
			{
				IntPtr pTargetAppName = new IntPtr(lpTargetAppName);
				Marshal.FreeHGlobal(pTargetAppName);
            }

			if (lpTargetKeyName != null)
			{
				IntPtr pTargetKeyName = new IntPtr(lpTargetKeyName);
				Marshal.FreeHGlobal(pTargetKeyName);
            }

			// The native result is handed back unchanged, without going through IsQSSuccess, so
			// the return value is the number the native call produced and not a success flag.
			return nRes;
        }

        /// <summary>
        /// Use this method to Set Int To Ini File.
        /// </summary>
        /// <param name="ePathType">Type of the e path.</param>
        /// <param name="sInputFilename">The s input filename.</param>
        /// <param name="lpAppName">Name of the lp app.</param>
        /// <param name="lpKeyName">Name of the lp key.</param>
        /// <param name="nDefault">The value to write.</param>
        /// <returns>True or False</returns>
		[return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SetIntToIniFile(MQS_PathType ePathType, String sInputFilename, String lpAppName, String lpKeyName, int nDefault)
        {
            sbyte* lpInputFilename = null;
            sbyte* lpTargetAppName = null;
            sbyte* lpTargetKeyName = null;

            if (sInputFilename != null)
            {
                IntPtr pInputFilename = Marshal.StringToHGlobalAnsi(sInputFilename);
                lpInputFilename = (sbyte*)pInputFilename.ToPointer();
            }

            if (lpAppName != null)
            {
                IntPtr pTargetAppName = Marshal.StringToHGlobalAnsi(lpAppName);
                lpTargetAppName = (sbyte*)pTargetAppName.ToPointer();
            }

            if (lpKeyName != null)
            {
                IntPtr pTargetKeyName = Marshal.StringToHGlobalAnsi(lpKeyName);
                lpTargetKeyName = (sbyte*)pTargetKeyName.ToPointer();
            }


            // Despite its name, nDefault is the value written to the file here, not a fallback.
            int nRes = Module1.QSR_SetIntToIniFile((e_QS_PathType)ePathType, lpInputFilename, lpTargetAppName, lpTargetKeyName, nDefault);

			if (lpInputFilename != null)
			{
				IntPtr pInputFilename = new IntPtr(lpInputFilename);
				Marshal.FreeHGlobal(pInputFilename);
			}

			if (lpTargetAppName != null)
			{
				IntPtr pTargetAppName = new IntPtr(lpTargetAppName);
				Marshal.FreeHGlobal(pTargetAppName);
			}

			if (lpTargetKeyName != null)
			{
				IntPtr pTargetKeyName = new IntPtr(lpTargetKeyName);
				Marshal.FreeHGlobal(pTargetKeyName);
			}

			return Module1.IsQSSuccess( nRes );
        }


        /// <summary>
        /// creates the directory with overwriting if any existing directory exists
        /// </summary>
        /// <param name="sDirName">Name of the s dir.</param>
        /// <returns>True or False</returns>
		[return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool CreateOrClearDirectory(String sDirName)
        {
           sbyte* lpDirName = null;
            if (sDirName != null)
            {
                IntPtr pDirName = Marshal.StringToHGlobalAnsi(sDirName);
                lpDirName = (sbyte*)pDirName.ToPointer();
            }

			// Whether an existing folder is emptied or replaced is decided by the native call. The
			// managed side only passes the name and reports success.
			int nRes = Module1.QSR_CreateOrClearDirectory(lpDirName);
			if (lpDirName != null)
			{
				IntPtr pDirName = new IntPtr(lpDirName);
				Marshal.FreeHGlobal(pDirName);
			}

			return Module1.IsQSSuccess( nRes );

		}

        /// <summary>
        /// Use this method to Create Directory
        /// </summary>
        /// <param name="sDirName">Name of the s dir.</param>
        /// <param name="bMustNotExist">if set to <c>true</c> [b must not exist].</param>
        /// <returns>True or False</returns>
		[return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool CreateDirectory(String sDirName,[MarshalAs(UnmanagedType.U1)] bool bMustNotExist)
        {
            sbyte* lpDirName = null;
            if (sDirName != null)
            {
                IntPtr pDirName = Marshal.StringToHGlobalAnsi(sDirName);
                lpDirName = (sbyte*)pDirName.ToPointer();
            }

            // The native flag is an int, so true becomes 1 and false becomes 0.
            int nMustNotExist = bMustNotExist ? 1 : 0;
            int nRes = Module1.QSR_CreateDirectory(lpDirName, nMustNotExist );
			if (lpDirName != null)
			{
				IntPtr pDirName = new IntPtr(lpDirName);
				Marshal.FreeHGlobal(pDirName);
			}

			return Module1.IsQSSuccess( nRes );

		}


        /// <summary>
        /// Use this method to Create Directory Recursively
        /// </summary>
        /// <param name="sDirName">Name of the s dir.</param>
        /// <returns>True or False</returns>
		[return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool CreateDirectoryRecursively(String sDirName)
        {
            sbyte* lpDirName = null;
            if (sDirName != null)
            {
                IntPtr pDirName = Marshal.StringToHGlobalAnsi(sDirName);
                lpDirName = (sbyte*)pDirName.ToPointer();
            }


            int nRes = Module1.QSR_CreateDirectoryRecursively(lpDirName);
			if (lpDirName != null)
			{
				IntPtr pDirName = new IntPtr(lpDirName);
				Marshal.FreeHGlobal(pDirName);
			}

			return Module1.IsQSSuccess( nRes );

		}

        /// <summary>
        /// Use this method to Is Directory Empty
        /// </summary>
        /// <param name="sDirName">Name of the s dir.</param>
        /// <returns>True or False</returns>
		[return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsDirectoryEmpty(String sDirName)
        {
            sbyte* lpDirName = null;
            if (sDirName != null)
            {
                IntPtr pDirName = Marshal.StringToHGlobalAnsi(sDirName);
                lpDirName = (sbyte*)pDirName.ToPointer();
            }


            // The native status goes through IsQSSuccess, so a failed check and a folder that is
            // not empty both come back as false.
            int nRes = Module1.QSR_IsDirectoryEmpty(lpDirName);
			if (lpDirName != null)
			{
				IntPtr pDirName = new IntPtr(lpDirName);
				Marshal.FreeHGlobal(pDirName);
			}

			return Module1.IsQSSuccess( nRes );

		}

        /// <summary>
        /// Use this method to Delete Empty Directory
        /// </summary>
        /// <param name="sDirName">Name of the s dir.</param>
        /// <returns>True or False</returns>
		[return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool DeleteEmptyDirectory(String sDirName)
        {
            sbyte* lpDirName = null;
            if (sDirName != null)
            {
                IntPtr pDirName = Marshal.StringToHGlobalAnsi(sDirName);
                lpDirName = (sbyte*)pDirName.ToPointer();
            }


            int nRes = Module1.QSR_DeleteEmptyDirectory(lpDirName);
			if (lpDirName != null)
			{
				IntPtr pDirName = new IntPtr(lpDirName);
				Marshal.FreeHGlobal(pDirName);
			}

			return Module1.IsQSSuccess( nRes );

		}


        /// <summary>
        /// Use this method to copy source directory to target directory
        /// </summary>
        /// <param name="sSourceDir">The s source dir.</param>
        /// <param name="sTargetDir">The s target dir.</param>
        /// <param name="bDeleteOnFailure">if set to <c>true</c> [b delete on failure].</param>
        /// <param name="bContinueOnFailure">if set to <c>true</c> [b continue on failure].</param>
        /// <returns>True or False</returns>
		[return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool CopyDirectory(String sSourceDir, String sTargetDir, [MarshalAs(UnmanagedType.U1)] bool bDeleteOnFailure, [MarshalAs(UnmanagedType.U1)] bool bContinueOnFailure)
        {
            sbyte* lpSourceDir = null;
            sbyte* lpTargetDir = null;

            if (sSourceDir != null)
            {
                IntPtr pSourceDir = Marshal.StringToHGlobalAnsi(sSourceDir);
                lpSourceDir = (sbyte*)pSourceDir.ToPointer();
            }

            if (sTargetDir != null)
            {
                IntPtr pTargetDir = Marshal.StringToHGlobalAnsi(sTargetDir);
                lpTargetDir = (sbyte*)pTargetDir.ToPointer();
            }

            // Both flags are turned into 1 or 0 for the native call. What happens to a partial
            // copy depends on how the native side uses these flags.
            int nRes = Module1.QSR_CopyDirectory(lpSourceDir, lpTargetDir,bDeleteOnFailure?1:0, bContinueOnFailure?1:0);  

            if (lpSourceDir != null)
			{
				IntPtr pSourceDir = new IntPtr(lpSourceDir);
				Marshal.FreeHGlobal(pSourceDir);
			}

			if (lpTargetDir != null)
			{
				IntPtr pTargetDir = new IntPtr(lpTargetDir);
				Marshal.FreeHGlobal(pTargetDir);
			}

			return Module1.IsQSSuccess( nRes );

		}


        /// <summary>
        /// Use this method to Copy File
        /// </summary>
        /// <param name="sSourceFile">The s source file.</param>
        /// <param name="sTargetFilePath">The s target file name.</param>
        /// <param name="bFailIfExists">if set to <c>true</c> [b fail if exists].</param>
        /// <returns>True or False</returns>
		[return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool CopyFile(String sSourceFile, String sTargetFilePath, [MarshalAs(UnmanagedType.U1)] bool bFailIfExists)
        {
            sbyte* lpSourceFile = null;
            sbyte* lpTargetFileName = null;

            if (sSourceFile != null)
            {
                IntPtr pSourceFile = Marshal.StringToHGlobalAnsi(sSourceFile);
                lpSourceFile = (sbyte*)pSourceFile.ToPointer();
            }

            if (sTargetFilePath != null)
            {
                IntPtr pTargetFileName = Marshal.StringToHGlobalAnsi(sTargetFilePath);
                lpTargetFileName = (sbyte*)pTargetFileName.ToPointer();
            }

            // When bFailIfExists is true, 1 is passed so the native copy is asked to refuse an
            // existing target. Otherwise 0 is passed.
            int nRes = Module1.QSR_CopyFile(lpSourceFile, lpTargetFileName, bFailIfExists ? 1 : 0);

            if (lpSourceFile != null)
			{
				IntPtr pSourceFile = new IntPtr(lpSourceFile);
				Marshal.FreeHGlobal(pSourceFile);
			}

			if (lpTargetFileName != null)
			{
				IntPtr pTargetFileName = new IntPtr(lpTargetFileName);
				Marshal.FreeHGlobal(pTargetFileName);
			}

			return Module1.IsQSSuccess( nRes );

		}

        /// <summary>
        /// Use this method to Remove Directory
        /// </summary>
        /// <param name="sDirectoryName">Name of the s directory.</param>
        /// <returns>True or False</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool RemoveDirectory( String sDirectoryName)
        {
            sbyte* lpDirectoryName = null;

            if (sDirectoryName != null)
            {
                IntPtr pDirectoryName = Marshal.StringToHGlobalAnsi(sDirectoryName);
                lpDirectoryName = (sbyte*)pDirectoryName.ToPointer();
            }

            int nRes = Module1.QSR_RemoveDirectory(lpDirectoryName );

            if (lpDirectoryName != null)
			{
				IntPtr pDirectoryName = new IntPtr(lpDirectoryName);
				Marshal.FreeHGlobal(pDirectoryName);
			}

			return Module1.IsQSSuccess( nRes );

		}

        /// <summary>
        /// Use this method to Clear Directory
        /// </summary>
        /// <param name="sDirectoryName">Name of the s directory.</param>
        /// <param name="bDeleteEvenReadOnlyFiles">if set to <c>true</c> [b delete even read only files].</param>
        /// <returns>True or False</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ClearDirectory( String sDirectoryName ,  [MarshalAs(UnmanagedType.U1)] bool bDeleteEvenReadOnlyFiles)
        {
            sbyte* lpDirectoryName = null;

            if ( sDirectoryName != null )
            {
                IntPtr pDirectoryName = Marshal.StringToHGlobalAnsi(sDirectoryName);
                lpDirectoryName = (sbyte*)pDirectoryName.ToPointer();
            }

            // Read-only files are included only when the flag is passed as 1.
            int nRes = Module1.QSR_ClearDirectory(lpDirectoryName, bDeleteEvenReadOnlyFiles ? 1 : 0);

			if (lpDirectoryName != null)
			{
				IntPtr pDirectoryName = new IntPtr(lpDirectoryName);
				Marshal.FreeHGlobal(pDirectoryName);
			}

			return Module1.IsQSSuccess( nRes );

		}

        /// <summary>
        /// Use this method to DeleteDirectoryFiles
        /// </summary>
        /// <param name="sDirectoryName">Name of the s directory.</param>
        /// <param name="nMaxNumberOfFilesToDelete">The n max number of files to delete.</param>
        /// <param name="bDeleteEvenReadOnlyFiles">if set to <c>true</c> [b delete even read only files].</param>
        /// <returns>True or False</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool DeleteDirectoryFiles(String sDirectoryName, UInt32 nMaxNumberOfFilesToDelete, [MarshalAs(UnmanagedType.U1)] bool bDeleteEvenReadOnlyFiles)
        {
            sbyte* lpDirectoryName = null;

            if (sDirectoryName != null)
            {
                IntPtr pDirectoryName = Marshal.StringToHGlobalAnsi(sDirectoryName);
                lpDirectoryName = (sbyte*)pDirectoryName.ToPointer();
            }

			// The file limit is passed through unchanged as an unsigned 32-bit value. Any special
			// meaning of 0 is decided by the native side.
			e_QSR_RESULT eResult = Module1.QSR_DeleteDirectoryFiles(lpDirectoryName, nMaxNumberOfFilesToDelete, bDeleteEvenReadOnlyFiles ? 1 : 0);

            if (lpDirectoryName != null)
			{
				IntPtr pDirectoryName = new IntPtr(lpDirectoryName);
				Marshal.FreeHGlobal(pDirectoryName);
			}

			// This native call returns an e_QSR_RESULT, and only the exact e_QSRR_SUCCESS value
			// counts as true. Every other result, including any partial outcome, comes back false.
			return ( e_QSR_RESULT.e_QSRR_SUCCESS == eResult ) ? true : false ;

		}
        /// <summary>
        /// Use this method to Clear Directory Headers Only
        /// </summary>
        /// <param name="sDirectoryName">Name of the s directory.</param>
        /// <returns>True or False</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ClearDirectoryHeadersOnly( String sDirectoryName )
        {
            sbyte* lpDirectoryName = null;

            if (sDirectoryName != null)
            {
                IntPtr pDirectoryName = Marshal.StringToHGlobalAnsi(sDirectoryName);
                lpDirectoryName = (sbyte*)pDirectoryName.ToPointer();
            }

            // Only the name is passed. Which files count as headers is decided entirely by the
            // native call.
            int nRes = Module1.QSR_ClearDirectoryHeadersOnly( lpDirectoryName);

            if (lpDirectoryName != null)
			{
				IntPtr pDirectoryName = new IntPtr(lpDirectoryName);
				Marshal.FreeHGlobal(pDirectoryName);
			}

			return Module1.IsQSSuccess( nRes );

		}

        /// <summary>
        /// Use this method to Does Path Exist
        /// </summary>
        /// <param name="sPath">The s path.</param>
        /// <returns>True or False</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool DoesPathExist(String sPath)
        {
            sbyte* lpPath = null;

            if (sPath != null)
            {
                IntPtr pPath = Marshal.StringToHGlobalAnsi(sPath);
                lpPath = (sbyte*)pPath.ToPointer();
            }

            int nRes = Module1.QSR_DoesPathExist( lpPath);

            if (lpPath != null)
			{
				IntPtr pPath = new IntPtr(lpPath);
				Marshal.FreeHGlobal(pPath);
			}

			return Module1.IsQSSuccess( nRes );

		}


        /// <summary>
        /// Use this method to Does Directory Exist
        /// </summary>
        /// <param name="sDirName">Name of the s dir.</param>
        /// <returns>True or False</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool DoesDirectoryExist(String sDirName)
        {
            sbyte* lpDirName = null;

            if (sDirName != null)
            {
                IntPtr pDirName = Marshal.StringToHGlobalAnsi(sDirName);
                lpDirName = (sbyte*)pDirName.ToPointer();
            }

            int nRes = Module1.QSR_DoesDirectoryExist(lpDirName);

            if (lpDirName != null)
			{
				IntPtr pDirName = new IntPtr(lpDirName);
				Marshal.FreeHGlobal(pDirName);
			}

			return Module1.IsQSSuccess( nRes );

		}


        /// <summary>
        /// Use this method to Is Directory Writable
        /// </summary>
        /// <param name="sDirName">Name of the s dir.</param>
        /// <returns>True or False</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsDirectoryWritable(String sDirName)
        {
            sbyte* lpDirName = null;

            if (sDirName != null)
            {
                IntPtr pDirName = Marshal.StringToHGlobalAnsi(sDirName);
                lpDirName = (sbyte*)pDirName.ToPointer();
            }

            int nRes = Module1.QSR_IsDirectoryWritable( lpDirName);

            if (lpDirName != null)
			{
				IntPtr pDirName = new IntPtr(lpDirName);
				Marshal.FreeHGlobal(pDirName);
			}

			return Module1.IsQSSuccess( nRes );

		}

        /// <summary>
        /// Use this method to Does File Exist
        /// </summary>
        /// <param name="sFileName">Name of the s file.</param>
        /// <returns>True or False</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool DoesFileExist(String sFileName)
        {
            sbyte* lpFileName = null;

            if (sFileName != null)
            {
                IntPtr pFileName = Marshal.StringToHGlobalAnsi(sFileName);
                lpFileName = (sbyte*)pFileName.ToPointer();
            }

            int nRes = Module1.QSR_DoesFileExist(lpFileName);

			if (lpFileName != null)
			{
				IntPtr pFileName = new IntPtr(lpFileName);
				Marshal.FreeHGlobal(pFileName);
			}

			return Module1.IsQSSuccess( nRes );

		}

        /// <summary>
        /// Use this method to Is Path Read Only
        /// </summary>
        /// <param name="sPath">The s path.</param>
        /// <returns>True or False</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsPathReadOnly(String sPath)
        {
            sbyte* lpPath = null;

            if (sPath != null)
            {
                IntPtr pPath = Marshal.StringToHGlobalAnsi(sPath);
                lpPath = (sbyte*)pPath.ToPointer();
            }

            int nRes = Module1.QSR_IsPathReadOnly(lpPath);

            if (lpPath != null)
			{
				IntPtr pPath = new IntPtr(lpPath);
				Marshal.FreeHGlobal(pPath);
			}

			return Module1.IsQSSuccess( nRes );

		}
        /// <summary>
        /// Use this method to Set File Writable
        /// </summary>
        /// <param name="sFilename">The s filename.</param>
        /// <returns>True or False</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SetFileWritable(String sFilename)
        {
            sbyte* lpFilename = null;

            if (sFilename != null)
            {
                IntPtr pFilename = Marshal.StringToHGlobalAnsi(sFilename);
                lpFilename = (sbyte*)pFilename.ToPointer();
            }

			// This native call returns an e_QSR_RESULT rather than an int status, so it is
			// compared directly below instead of going through IsQSSuccess.
			e_QSR_RESULT eResult = Module1.QSR_SetFileWritable(lpFilename);

            if (lpFilename != null)
			{
				IntPtr pFilename = new IntPtr(lpFilename);
				Marshal.FreeHGlobal(pFilename);
			}
			// Only an exact e_QSRR_SUCCESS gives true; any other e_QSR_RESULT value gives false.
			return (eResult==e_QSR_RESULT.e_QSRR_SUCCESS)?true:false;

		}

        /// <summary>
        /// Use this method to Set All Dir Contents Writable
        /// </summary>
        /// <param name="sDirectoryName">Name of the s directory.</param>
        /// <returns>True or False</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SetAllDirContentsWritable(String sDirectoryName)
        {
            sbyte* lpDirectoryName = null;

            if (sDirectoryName != null)
            {
                IntPtr pDirectoryName = Marshal.StringToHGlobalAnsi(sDirectoryName);
                lpDirectoryName = (sbyte*)pDirectoryName.ToPointer();
            }

			e_QSR_RESULT eResult = Module1.QSR_SetAllDirContentsWritable(lpDirectoryName);

			if (lpDirectoryName != null)
			{
				IntPtr pDirectoryName = new IntPtr(lpDirectoryName);
				Marshal.FreeHGlobal(pDirectoryName);
			}
			// Only an exact e_QSRR_SUCCESS gives true; any other e_QSR_RESULT value gives false.
			return (eResult == e_QSR_RESULT.e_QSRR_SUCCESS) ? true : false;

		}


        /// <summary>
        /// Use this method to Prevent Eject For Cdrom
        /// </summary>
        /// <param name="sDriveName">Name of the s drive.</param>
        /// <param name="bLock">if set to <c>true</c> [b lock].</param>
        public unsafe void PreventEjectForCdrom(String sDriveName, [MarshalAs(UnmanagedType.U1)] bool bLock)
        {
            // There is no null check here, unlike the other methods. For a null string
            // StringToHGlobalAnsi returns IntPtr.Zero, so a null drive name reaches PreventEjectCd
            // as a null pointer.
            IntPtr pDriveName = Marshal.StringToHGlobalAnsi(sDriveName);
            sbyte* lpDriveName = (sbyte*)pDriveName.ToPointer();

            int nLocked=0;
            if(bLock)
                nLocked = 1;

            // Any result from PreventEjectCd is dropped and the method returns void, so callers
            // are not told whether the lock or unlock took effect.
            Module1.PreventEjectCd(lpDriveName, nLocked);
            IntPtr cpDriveName = new IntPtr(lpDriveName);
			// The freed pointer is rebuilt from lpDriveName, which always equals pDriveName here.
			// When the name was null this is IntPtr.Zero, and freeing that does nothing.
			Marshal.FreeHGlobal(cpDriveName);
		}


        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="bDisposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
            // Cleanup, and with it the Unload, runs only on an explicit Dispose, that is, when
            // bDisposing is true.
            if (bDisposing)
            {
                Cleanup();
            }
        }

        /// <summary>
        /// Use this method to Dispose
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // With the loader released, there is nothing left for a finalizer to do for this
            // object.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        private void Cleanup()
        {
			// This Unload pairs with the Load in the constructor. It runs only through Dispose,
			// because no finalizer is shown that would call it.
			m_Loader.Unload();
			// Clearing the field after Unload means this instance cannot use the loader again once
			// it has been released.
			m_Loader = null;
        }
    }
}
