// The library's tests drive its internal classes (the bookmark database check) as the library does.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("ApiWinFormsBase.Tests")]
