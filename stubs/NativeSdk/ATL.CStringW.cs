using System;

// Stand-in for ATL's wide string CStringW (CStringT<wchar_t>) in the 32-bit slot where the code keeps it: the
// slot holds the address of the string's zero-terminated characters in NativeArena; a slot of 0 (a string never
// set) reads as empty.
namespace ATL
{
    public static unsafe class CStringW
    {
        static char* s_empty;

        public static void Construct(int* slot) { *slot = 0; }

        public static void Destruct(int* slot)
        {
            NativeArena.Free((void*)*slot);
            *slot = 0;
        }

        public static void Set(int* slot, string text)
        {
            char* chars = (char*)NativeArena.Alloc((text.Length + 1) * sizeof(char));
            for (int i = 0; i < text.Length; i++) chars[i] = text[i];
            NativeArena.Free((void*)*slot);
            *slot = (int)chars;
        }

        /// <summary>The string's characters (operator LPCWSTR / GetString).</summary>
        public static char* GetString(int* slot)
        {
            if (*slot != 0) return (char*)*slot;
            if (s_empty == null) s_empty = (char*)NativeArena.Alloc(sizeof(char));
            return s_empty;
        }

        public static string ToString(int* slot) { return new string(GetString(slot)); }

        public static int GetLength(int* slot)
        {
            char* p = GetString(slot);
            int n = 0;
            while (p[n] != 0) n++;
            return n;
        }

        /// <summary>CStringT::Compare: ordinal, as wcscmp.</summary>
        public static int Compare(int* slot, char* psz) { return string.CompareOrdinal(ToString(slot), new string(psz)); }
    }
}
