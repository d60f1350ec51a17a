using System.Runtime.CompilerServices;

// The JSON reader of the order monitor (JSStructsConverter) is internal; its tests call it.
[assembly: InternalsVisibleTo("OrderMonitor.Tests")]
