/*
 * Captures a screenshot named Screenshot.png on Start and builds its expected path under
 * Application.persistentDataPath so other code can find the image.
 */
using UnityEngine;
using System.IO;

namespace VoxelBusters.NativePlugins.Demo
{
	public class Utility : MonoBehaviour 
	{
		private const string ScreenshotFileName = "Screenshot.png";

		#region Unity Methods
		
		void Start()
		{
			// Create a screenshot
			Application.CaptureScreenshot(Utility.ScreenshotFileName);
		}
		
		#endregion
		
		#region Static Methods
		
		public static string GetScreenshotPath()
		{
			return Path.Combine(Application.persistentDataPath, Utility.ScreenshotFileName);
		}
		
		#endregion
	}
}
