// Module1 and the event classes are internal: the native driver that called them sat in this assembly. Its tests and the example
// that does the driver host's part stand outside.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Onvif.Tests")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("OnvifDriverExample")]
