/// <summary>
/// Shared version string, kept as a compile-time constant.
/// </summary>
internal class _AssemblyInfoConstants
{
	public const string Version = "4.10.18.0";
}
