/*
 * Pressing F9 saves a screenshot as screenshotN.png, using the first number whose file does not
 * exist yet.
 */
using System.IO;
using UnityEngine;

public class TakeScreenshot : MonoBehaviour {
	private int screenshotCount;
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown("f9"))
		{
			string filename;
			do {
				++screenshotCount;
				filename = "screenshot"+screenshotCount+".png";
			} while (File.Exists(filename));

			ScreenCapture.CaptureScreenshot(filename);
		}
	}
}
