[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Editor.Tests")]
