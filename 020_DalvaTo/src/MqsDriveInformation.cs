namespace DalvaTo
{
    // NOTE:
    // MqsDriveInformation describes the properties of a drive (disk) occupied by Media Station X servers and the Media Station X administration
    // such as the free space and the different paths for every drive. There are 4 different methods and functions that operate over the drive information. These are:
    // QS_GetServerDriveInformation retrieves the server drive responses in a vector; QS_AddDatabaseFolder is used to add a folder; QS_RemoveDatabaseFolder is
    // used to remove it and QS_GetServerFreeSpaceByPath is used to get the free space on a specific server path
    public unsafe class MqsDriveInformation {
        // REQUIRED:
        // The type of drive
        public MqsDriveType driveType;

        // NOT USED YET:
        // The free available space in the drive on a 64-bit format on the high 32-bit word 
        public uint nAvailableSizeHigh;

        // NOT USED YET:
        // The free available space in the drive on a 64-bit format on the low 32-bit word 
        public uint nAvailableSizeLow;

        // NOT USED YET:
        // The drive or UNC path 
        public string drivePath = null;

        // NOT USED YET:
        // The label of the drive
        public string driveLabel = null;

        // REQUIRED:
        // A ';'-separated list with all database folders on drive
        public string[] dbFolders = null;

        /// <summary>
        /// Reads the native drive record. The size is split into a high word at 8 and a low word at
        /// 12. For example, a high word of 1 and a low word of 0 is 4294967296 bytes.
        /// </summary>
        internal MqsDriveInformation(s_QS_DriveInformation* pInfo)
		{			
			driveType = MqsDriveTypeBuilder.ToManaged((e_QS_DriveType)(*(int*)((byte*)pInfo + 4)));
			nAvailableSizeLow = *(uint*)((byte*)pInfo + 12);
			nAvailableSizeHigh = *(uint*)((byte*)pInfo + 8);
			// The path and label are 256-byte fields, at 16 and 272.
			drivePath = new string((sbyte *)((byte*)pInfo + 16));
			driveLabel = new string((sbyte *)((byte*)pInfo + 272));


            // Offset 528 holds a 32-bit pointer to the folder list. A zero pointer yields null
            // instead of an empty array.
            if ((*(uint*)((byte*)pInfo + 528)) != unchecked(0))
            {
                // The pointer is read as 32 bits, so the layout assumes a 32-bit process.
                var temp = new string((sbyte *)(*(uint *)((byte*)pInfo + 528)));
                char[] chars = new char[1];
                chars[0] = ';';
                // Split keeps empty entries. A trailing ';' produces a final empty string.
                dbFolders = temp.Split(chars);
            }
            else
            {
                dbFolders = null;
            }
        }

		/// <summary>
		/// Writes the size 532 and the fixed fields.
		/// </summary>
		internal void GetNative(s_QS_DriveInformation *pInfo)
		{
			*(int*)(pInfo) = 532;
            *(int*)((byte*)pInfo + 4) = (int)MqsDriveTypeBuilder.ToNative(driveType);
            *(int*)((byte*)pInfo + 12) = (int)nAvailableSizeLow;
            *(int*)((byte*)pInfo + 8) = (int)nAvailableSizeHigh;

			// The path and label are written into 256-byte fields. dbFolders is not written back;
			// its pointer is set to zero.
			Converter.GetNativeString(drivePath, (sbyte *)((byte*)pInfo + 16), 256);
			Converter.GetNativeString(driveLabel, (sbyte *)((byte*)pInfo + 272), 256);
            *(int*)((byte*)pInfo + 528) = unchecked(0);
        }
    }
}
