// Stand-in for VoxelBusters Cross Platform Native Plugins: the base class of the plug-in's demo
// scripts (VoxelBusters.NativePlugins.Demo.NPDisabledFeatureDemo). It adds nothing.
namespace VoxelBusters.NativePlugins.Demo
{
	public class NPDisabledFeatureDemo : UnityEngine.MonoBehaviour
	{
	}
}
