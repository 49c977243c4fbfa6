using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("FTRestore")]
[assembly: AssemblyDescription("Memory channels and menu settings of Yaesu transceivers in Excel worksheets")]
[assembly: AssemblyCompany("FTRestore")]
[assembly: AssemblyProduct("FTRestore")]
[assembly: AssemblyCopyright("FTRestore contributors")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]

[assembly: InternalsVisibleTo("FTRestore.Tests")]
