// Module1 is internal: the program that called it sat in this assembly. Its tests stand outside.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("LTU.Tests")]
