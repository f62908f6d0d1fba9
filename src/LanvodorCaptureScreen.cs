/*
 * Saves a rectangle of the rendered screen as a PNG: SetTheCapture stores the rectangle and starts
 * a coroutine that waits for the frame to end, reads the pixels and writes the file.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class LanvodorCaptureScreen : MonoBehaviour
{
    public int imageWidth;
    public int imageHeight;

    public int startPosX, startPosY;

    public void SetTheCapture(int imageWidth, int imageHeight, int startPosX,int startPosY)
    {
        this.imageWidth = imageWidth;
        this.imageHeight = imageHeight;

        this.startPosX = startPosX;
        this.startPosY = startPosY;

        StartCoroutine(UploadPNG());
    }
    
    IEnumerator UploadPNG() {
        // We should only read the screen buffer after rendering is complete
        yield return new WaitForEndOfFrame();

        Texture2D tex = new Texture2D(imageWidth, imageHeight);

        tex.ReadPixels(new Rect(startPosX, startPosY, imageWidth, imageHeight), 0, 0);
        tex.Apply();

        // Encode texture into PNG
        byte[] bytes = tex.EncodeToPNG();

        // The file name ends with the seconds since startup, and WriteAllBytes throws if the
        // Screenshots folder does not exist.
        File.WriteAllBytes(Application.dataPath +  "/Screenshots" + "/evdezo" + Time.time.ToString() + ".png", bytes);
    }
}
