/*
 * Holds inputs for a web view demo, set in the inspector: a URL or multiline HTML to load,
 * JavaScript to run and evaluate, and URL schemes that default to unity, mailto and tel.
 */
using UnityEngine;

namespace VoxelBusters.NativePlugins.Demo
{
	public class WebViewDemo : NPDisabledFeatureDemo
	{
		#region Fields

		// NORMAL URL
		[SerializeField]
		private string		m_url;

		[SerializeField]
		[Multiline(6)]
		private string		m_HTMLString;

		// JAVASCRIPT HANDLING
		[SerializeField]
		private string		m_javaScript;

		[SerializeField]
		private string		m_evalString;
		
		// WEBVIEW SCHEMES 
		[SerializeField]
		private string[]	m_schemeList		= new string[] { "unity", "mailto", "tel" };
		
		#endregion
	}
}
