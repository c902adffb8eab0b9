/*
 * Hands out 64-bit context ids from a singleton that is created on first access and keeps a 32-bit
 * counter shared by all callers.
 */
using System;
using Valnebex.Web.Silverlight.Core.DomainModel.LiveTree;
using Valnebex.Web.Silverlight.Core.Streams;

namespace Valnebex.Web.Silverlight.Core.DomainModel
{
    public class ContextIdManager
    {
        private static ContextIdManager _instance;

        public static ContextIdManager Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new ContextIdManager();
                return _instance;
            }
        }

        private uint _generatedContextId;
        public ulong GenerateContextId()
        {
            _generatedContextId++;
            ulong tmpId = (ulong)_generatedContextId;
            // Bits 32–63 hold the counter, bits 16–26 hold the low 11 bits of this instance's hash
            // code, and bits 0–14 hold the low 15 bits of the compressed UTC time. For example,
            // the third call puts 3 in the top half, giving 0x3_xxxx_xxxx. The counter wraps to 0
            // after 4294967295.
            return (tmpId << 32) | (ulong)((this.GetHashCode() & 0x7FF) << 16) | (ulong)(DateTime.UtcNow.CompressDateTime() & 0x7FFF);
        }

    }
}
