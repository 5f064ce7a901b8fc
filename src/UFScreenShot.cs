/*
 * Captures a region of the screen at the end of the frame, keeps it as a texture and a sprite,
 * writes it as a PNG file under the persistent data folder, and passes the file path to the
 * callback. ScreenShot only starts the coroutine; the pixels are read after rendering has
 * finished.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;

public class UFScreenShot : UFSingleton<UFScreenShot> {

	public static event Action<string> _OnScreenShotFinish;
    public Sprite lastScreenShot = null;
    public Texture2D texture;
	public void ScreenShot(Rect rect, Action<string> callback)
	{
		StartCoroutine(_ScreenShot(rect,callback));
	}

	IEnumerator _ScreenShot(Rect rect, Action<string> callback)
	{
		// Held in a static field, so a second capture started before the first finishes replaces
		// the first one's callback.
		_OnScreenShotFinish = callback;

        // ReadPixels copies from the frame buffer, which holds the finished frame only after
        // WaitForEndOfFrame.
        yield return new WaitForEndOfFrame();
        
        // The rect is in fractions of the screen: x 0.5 and width 0.5 on a screen 1080 pixels wide
        // reads 540 pixels starting at pixel 540.
        int width = (int)(rect.width*Screen.width);
        int height = (int)(rect.height*Screen.height);
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        
        tex.ReadPixels(new Rect(rect.x*Screen.width, rect.y*Screen.height, width, height), 0, 0);
        tex.Apply();
        // The previous capture is replaced, so its texture and sprite are freed.
        if (texture != null)
        {
            Destroy(lastScreenShot);
            Destroy(texture);
        }
        texture = tex;
        lastScreenShot = Sprite.Create(tex , new Rect(0, 0, tex.width, tex.height), new Vector2(0, 0));
        {
            // storage
            string path = Application.persistentDataPath + "/";

            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);

            string fileName = SDKData.SHARE_SCREEN_SHOT_NAME;
            byte[] bytes = tex.EncodeToPNG();
            // The file name is the same each time, so each capture overwrites the previous file.
            File.WriteAllBytes(path + fileName, bytes);
            if (_OnScreenShotFinish != null)
                _OnScreenShotFinish(path + fileName);
        }
    }
}
