[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Brokers.Tests")]
