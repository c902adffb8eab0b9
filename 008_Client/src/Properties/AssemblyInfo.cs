// Module1 is internal: the host that called it sat in this assembly. Its tests stand outside.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Client.Tests")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("ControlDriverExample")]
