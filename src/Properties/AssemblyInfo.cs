using System.Reflection;

[assembly: AssemblyVersion(_AssemblyInfoConstants.Version)]
[assembly: AssemblyFileVersion(_AssemblyInfoConstants.Version)]
