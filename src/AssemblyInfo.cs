// The program's version: the console title shows it, and the update check (检查更新) compares it
// part by part with the <version> of the update page.
using System.Reflection;

[assembly: AssemblyInformationalVersion("1.0.0")]
