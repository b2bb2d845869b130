using UnityEngine;
using System.Collections;
using System.IO;
using VoxelBusters.NativePlugins;

/// <summary>
/// Shares a result through the native share sheet, with a screenshot of the share screen.
/// </summary>
public class SocialHandler : MonoBehaviour {

	protected string screenshotName = "Share.png";

	public void shareLevelResult(int level, OnShared onShared)
	{
		StartCoroutine(share("I passed level " + level + "! Can you do it too?", onShared));
	}

	public void shareEndlessResult(int score, OnShared onShared)
	{
		StartCoroutine(share("My best Turbo Circus score is " + score + "! Can you beat it?", onShared));
	}

	/// <summary>
	/// The screenshot file is written at the end of the frame, so the sheet opens on the next one.
	/// </summary>
	protected IEnumerator share(string message, OnShared onShared)
	{
		Application.CaptureScreenshot(screenshotName);
		yield return null;

		ShareSheet sheet = new ShareSheet();
		sheet.Text = message;
		sheet.AttachImageAtPath(Path.Combine(Application.persistentDataPath, screenshotName));

		NPBinding.Sharing.ShowView(sheet, result => {
			onShared();
		});
	}
}
