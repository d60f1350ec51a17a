[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("StudyLanguage.Tests")]
