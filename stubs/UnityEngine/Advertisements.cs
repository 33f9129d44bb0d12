// A plain stand-in for the Unity ad service: the scripts import its namespace and call nothing
// of it, so it holds one empty type. No ad is shown or rewarded.
namespace UnityEngine.Advertisements
{
	public static class Advertisement { }
}
