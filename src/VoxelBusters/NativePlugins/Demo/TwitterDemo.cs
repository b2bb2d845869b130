/*
 * Holds an image, message and URL, set in the inspector, for sharing in a Twitter demo, and
 * declares no behaviour of its own.
 */
using UnityEngine;

namespace VoxelBusters.NativePlugins.Demo
{
	public class TwitterDemo : NPDisabledFeatureDemo 
	{
		#region Fields
		
		[SerializeField]
		private Texture2D		m_shareImage				= null;

		[SerializeField]
		private string			m_shareMessage				= "this is what I wanted to share";
		
		[SerializeField]	 
		private string			m_shareURL					= "http://www.sharedemo.example";
		
		#endregion
	}
}
