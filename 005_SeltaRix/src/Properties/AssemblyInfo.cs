[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("SeltaRix.Tests")]
