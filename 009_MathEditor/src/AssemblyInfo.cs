using System.Runtime.CompilerServices;

// The editor's actors, updaters and commands are internal; tests/MathEditor.Tests checks their rules.
[assembly: InternalsVisibleTo("MathEditor.Tests")]
