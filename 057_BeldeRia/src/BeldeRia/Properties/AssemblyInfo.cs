using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Dialogs.Tests")]
