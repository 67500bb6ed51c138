using System.Runtime.CompilerServices;

// Most dialogs and actors are internal; tests/Hword.Tests checks their parameter-set rules.
[assembly: InternalsVisibleTo("Hword.Tests")]
