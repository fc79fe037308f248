// Stand-in for CodeStage's anti-cheat library: the scripts import its namespace and use no type of it.
namespace CodeStage.AntiCheat.ObscuredTypes
{
	public struct ObscuredInt { }
}
