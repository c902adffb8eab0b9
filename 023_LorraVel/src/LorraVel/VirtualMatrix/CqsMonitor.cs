using LorraVel.ManagedUtil;

namespace LorraVel.VirtualMatrix
{
    // A VMC monitor: a receiver's display, the mode it is split in, and its 65 display areas (0 the whole
    // monitor, 1..64 the tiles row by row). Native objects of the engine, from the low arena.
    public unsafe struct CqsMonitor
    {
        public const int NumberOfRects = 65;

        public uint nContext;
        public s_QS_DeviceAddress devAddr;
        public MQS_MonitorMode eMode;
        public CqsRect* pRects;

        public CqsRect* GetRect(uint nRect)
        {
            return nRect < NumberOfRects ? pRects + nRect : null;
        }

        // Whether the rectangle is one of the current mode: 0 in a single mode, else 1..the mode's count.
        public bool IsRectOfMode(uint nRect)
        {
            uint nRects = CqsVmcManager.GetNumberOfRects(eMode);
            return nRects == 1 ? nRect == 0 : nRect >= 1 && nRect <= nRects;
        }
    }

    // One display area of a monitor: what it shows (stream type, source and its name, quality and mode, the
    // stream's context), its text and its mask.
    public unsafe struct CqsRect
    {
        public const int MaxTextLength = 255;

        public uint nContext;
        public uint nIndex;
        public CqsMonitor* pMonitor;
        public bool bDisplaying;
        public MQS_StreamType eStreamType;
        public s_QS_DeviceAddress source;
        public uint nQuality;
        public uint nMode;
        public uint nStreamContext;
        public bool bMasked;
        public MQS_TextType eTextType;
        public fixed sbyte szText[MaxTextLength + 1];
        public fixed sbyte szSourceName[MaxTextLength + 1];

        public void Clear()
        {
            bDisplaying = false;
            eStreamType = MQS_StreamType.RESERVED;
            nStreamContext = 0;
            bMasked = false;
        }

        public string Text
        {
            get { fixed (sbyte* p = szText) return new string(p); }
            set { fixed (sbyte* p = szText) NativeArena.PutString(p, value ?? "", MaxTextLength + 1); }
        }

        public string SourceName
        {
            get { fixed (sbyte* p = szSourceName) return new string(p); }
            set { fixed (sbyte* p = szSourceName) NativeArena.PutString(p, value ?? "", MaxTextLength + 1); }
        }
    }

    // The database that the VMC records to: the recording site's connection and the opened database.
    public unsafe struct CqsDatabase
    {
        public CqSite* pSite;
        public CqxDatabase* pDatabase;
    }
}
