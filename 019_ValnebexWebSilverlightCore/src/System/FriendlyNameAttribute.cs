/*
 * Attribute holding a settable display-name string; the parameterless constructor sets
 * string.Empty.
 */
using System;

namespace System
{
  public sealed class FriendlyNameAttribute : Attribute
  {
    public FriendlyNameAttribute() 
      : this(string.Empty)
    {
    }

    public FriendlyNameAttribute(string friendlyName)
    {
      this.FriendlyName = friendlyName;
    }

    public string FriendlyName { get; set;}
  }
}
