// Stand-in for ScriptHookVDotNet's GTA.NaturalMotion. DrivingModes names the namespace and uses nothing in
// it; this empty class only lets the namespace exist.
namespace GTA.NaturalMotion
{
    internal static class Unused
    {
    }
}
