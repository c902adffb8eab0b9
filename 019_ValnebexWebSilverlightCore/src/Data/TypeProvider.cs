/*
 * Exposes the LiveSite type through an instance property, which returns typeof(LiveSite) on every
 * read.
 */
using System;
using Valnebex.Web.Silverlight.Core.DomainModel.LiveTree;

namespace Valnebex.Web.Silverlight.Core.Data
{
    public sealed class TypeProvider
    {
        public Type LiveSite
        {
            get
            {
                return typeof(LiveSite);
            }
        }
    }
}
