// The authentication checker is internal to the program; its test stands outside.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("ArchivePlayer.Tests")]
