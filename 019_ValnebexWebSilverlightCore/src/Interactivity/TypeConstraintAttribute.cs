/*
 * Attaches one Type to a class. It may appear at most once per class, and subclasses do not
 * inherit it.
 */
using System;

namespace Valnebex.Web.Silverlight.Core.Interactivity
{
    [AttributeUsage(AttributeTargets.Class,
        AllowMultiple = false,
        Inherited = false)]
    public sealed class TypeConstraintAttribute : Attribute
    {
        public TypeConstraintAttribute(Type constraint)
        {
            Constraint = constraint;
        }

        public Type Constraint { get; private set; }
    }
}
