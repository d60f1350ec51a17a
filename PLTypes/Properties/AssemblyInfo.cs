using System.Runtime.CompilerServices;

// The engine that drives the calculation (stubs/StudyEngine stands in for it) reaches the study's
// lifecycle calls.
[assembly: InternalsVisibleTo("StudyEngine")]
