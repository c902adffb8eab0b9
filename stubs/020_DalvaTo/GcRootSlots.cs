using System.Runtime.InteropServices;

// Stand-ins for the C++/CLI gcroot slots of DalvaTo's native glue (obfuscated two-letter names):
// each holds one 32-bit GCHandle value, as the glue's *Root_Create/Get/Free functions read it.
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ka { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct kl { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ku { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct kv { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ky { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct kz { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct la { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct lb { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct lc { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ld { }

// The C++/CLI lock helper that the live video glue hands back as it is given.
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CqxiLiveVideo_DeriveLocker { }
