// Module1 is internal: the host that called it sat in this assembly. Its tests and example stand outside.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("CmxControls.Tests")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("CmxMsgBoxExample")]
