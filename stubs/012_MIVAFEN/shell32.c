/* Stand-in for the Windows shell's folder dialog (shell32.dll), which 012's BrowseForFolderEx calls
 * through P/Invoke; Mono loads this library (libshell32.so, beside MIVAFEN) in its place. There is no
 * shell here: the root folder is an empty item ID list (the desktop's), and the dialog closes at once
 * as a cancelled one does, choosing no folder, so the path typed in the tool stays as it is.
 * Build: cc -shared -fPIC -o libshell32.so shell32.c (MIVAFEN.csproj does it). */
#include <stdlib.h>

/* The folder's item ID list, allocated as the shell's are freed (CoTaskMemFree: free here). */
int SHGetSpecialFolderLocation(void *hwndOwner, int csidl, void **ppidl)
{
    *ppidl = calloc(1, 2);
    return *ppidl ? 0 : 0x8007000E; /* S_OK, E_OUTOFMEMORY */
}

/* No folder chosen: NULL, as when the user cancels. */
void *SHBrowseForFolderW(void *lpbi)
{
    return NULL;
}
