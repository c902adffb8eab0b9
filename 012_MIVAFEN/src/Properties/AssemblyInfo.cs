// Module1 is internal: the program that calls it sits in this assembly. Its tests stand outside.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("MIVAFEN.Tests")]
