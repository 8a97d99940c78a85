// GenerateAssemblyInfo is off for the whole build, so the SDK writes no InternalsVisibleTo
// attribute from the project file: the tests see the program's internal types through this line.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]
