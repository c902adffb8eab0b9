// Module1 and the event classes are internal: the native driver that called them sat in this assembly. Its tests stand outside.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Onvif.Tests")]
