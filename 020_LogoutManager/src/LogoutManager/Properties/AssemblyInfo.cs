using System.Runtime.CompilerServices;

// The tests reach the logout job, which is internal to the program.
[assembly: InternalsVisibleTo("SmallPrograms.Tests")]
