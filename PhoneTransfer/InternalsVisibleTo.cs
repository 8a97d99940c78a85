// The tests reach the program's internal classes. (The project's InternalsVisibleTo item is not
// written when GenerateAssemblyInfo is off, as Directory.Build.props has it.)
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]
