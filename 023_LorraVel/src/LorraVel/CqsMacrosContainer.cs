/*
 * Owns two native maps, held in m_pDisplayMacrosMap and m_pTextMacrosMap, and frees them on
 * Dispose by calling Delete(1u) on each pointer that is not null. The constructor stores only the
 * debug entity. The sites list arrives later through a write-only property and is never freed
 * here.
 */
using System;
using LorraVel.ManagedUtil;
using System.Threading;

namespace LorraVel
{
    namespace VirtualMatrix
    {
        public class CqsMacrosContainer : IDisposable
        {
            private unsafe std.mc* m_pDisplayMacrosMap;
            private unsafe std.md* m_pTextMacrosMap;
            private unsafe s_DebugEntity* m_pDebugEntity;
            private AutoResetEvent m_pLockWaitEvent = null;
            private unsafe CqsSitesList* m_pListOfSites;
            private bool m_Restarting = false;

            public unsafe CqsMacrosContainer(s_DebugEntity* pDebugEntity)
		    {
                m_pDebugEntity = pDebugEntity;
                
            }

            /// <summary>
            /// Write-only; the pointer is stored as given, and DeleteMacrosMaps does not free it.
            /// </summary>
            public unsafe CqsSitesList* ListOfSites
            {
                set
                {
                    m_pListOfSites = value;
                }
            }

            /// <summary>
            /// Each map is deleted only when its pointer is non-null, so a map that was never
            /// created is skipped.
            /// </summary>
            private unsafe void DeleteMacrosMaps()
            {
                if (m_pDisplayMacrosMap != null)
                {
                    m_pDisplayMacrosMap->Delete(1u);
                }
                if (m_pTextMacrosMap != null)
                {
                    m_pTextMacrosMap->Delete(1u);
                }
            }
            
            #region IDisposable Members
            /// <summary>
            /// Only the disposing path frees the maps, and the public Dispose always takes that
            /// path.
            /// </summary>
            protected virtual unsafe void Dispose(bool disposing)
            {
                if (disposing)
                {
                    DeleteMacrosMaps();
                }
                else
                {
                    // Runtime artifact;
                    //   this never gets called.
                    GC.SuppressFinalize(this);
                }
            }
            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            #endregion
        }
    }
}
