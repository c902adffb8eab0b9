// Module1 is internal: the host that called it sat in this assembly. Its tests stand outside.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("IQeyeDriver.Tests")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("IQeyeDriverExample")]
