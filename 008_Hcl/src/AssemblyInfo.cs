using System.Runtime.CompilerServices;

// The tests reach the program object (HclApp) that the documents manager asks.
[assembly: InternalsVisibleTo("Hcl.Tests")]
