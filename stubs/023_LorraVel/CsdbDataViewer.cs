// Stand-in for the settings database's data viewer (LorraVel.Lib), which is not in the tree: the settings
// manager opens none here and only disposes one.
using System;

namespace LorraVel.Lib
{
    public class CsdbDataViewer : IDisposable
    {
        public void Dispose()
        {
        }
    }
}
