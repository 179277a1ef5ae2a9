/*
 * Captures one camera frame into a texture cropped to a 16:9 strip, can save it as a PNG, and
 * shows it in RawImages. InitCapture stores the target width and works out the render height from
 * the screen aspect. It also destroys any earlier texture, stores the objects to hide or show and
 * the callback, and schedules Capture after a delay. Capture starts the CaptureStart coroutine,
 * which waits for the end of the frame, swaps the hide and show objects, renders the camera into a
 * temporary RenderTexture and reads the centred strip. It then restores the objects, assigns the
 * texture to each RawImage and calls the callback.
 */
using System;
using System.IO;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CaptureResult : MonoBehaviour
{
    public Camera captureCamera = null;
    public RawImage[] captureImage = null;
    private float width;
    private float height;
    private GameObject[] hideObject = null;
    private GameObject[] showObject = null;
    private Action captureCallback = null;

    private Texture2D capture = null;

    public Texture2D getCapture
    {
        get { return this.capture; }
    }

    private void OnDestroy()
    {
        this.captureCamera = null;
        this.captureImage = null;
        this.hideObject = null;
        this.showObject = null;
        if (this.capture != null)
        {
            DestroyImmediate(this.capture);
            this.capture = null;
        }
    }

    public void InitCapture(float delay, int _width, GameObject[] _hideObject = null, GameObject[] _showObject = null, Action callback = null)
    {
        this.width = _width;
        // The render height follows the screen aspect so the camera view is not squashed. For
        // example, width 1280 on a 1920x1080 screen gives 1280 * 1080 / 1920 = 720.
        this.height = _width * ((float)Screen.height / (float)Screen.width);
        Debug.Log(this.height);

        // Clearing the old texture makes CaptureStart render a fresh one. Without this, a later
        // capture would reuse the previous image.
        if (this.capture != null)
        {
            DestroyImmediate(this.capture);
            this.capture = null;
        }

        this.captureCallback = callback;
        this.hideObject = _hideObject;
        this.showObject = _showObject;

        // Capture is invoked by name after delay seconds, so the string must match the method
        // name.
        Invoke("Capture", delay);
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
    }

    public void Capture()
    {
        this.StartCoroutine("CaptureStart");
    }

    IEnumerator CaptureStart()
    {
        // Rendering and reading pixels wait until the current frame has finished.
        yield return new WaitForEndOfFrame();

        if (this.hideObject != null)
        {
            for (int i = 0; i < this.hideObject.Length; i++)
            {
                this.hideObject[i].SetActive(false);
            }
        }

        if (this.showObject != null)
        {
            for (int i = 0; i < this.showObject.Length; i++)
            {
                this.showObject[i].SetActive(true);
            }
        }

        // A new frame is rendered only when no texture exists. A Capture call without InitCapture
        // before it just toggles the objects and reassigns the existing texture.
        if (this.capture == null)
        {
            // The strip height is width * 9 / 16, rounded up to a whole pixel. Width 1280 gives
            // exactly 720, while width 1000 gives 562.5, which becomes 563.
            float convertHeight = (this.width * 9f) / 16f;
            if (convertHeight - (int)convertHeight > 0f)
                convertHeight = (int)convertHeight + 1f;
            Debug.Log(convertHeight + " -> " + (this.height - convertHeight));

            this.capture = new Texture2D((int)this.width, (int)convertHeight, TextureFormat.RGB24, false);
            if (this.captureCamera!= null)
            {
                // The render target uses the full aspect-derived height, and the 16:9 strip is cut
                // out of it below.
                RenderTexture _rt = new RenderTexture((int)this.width, (int)this.height, 24);
                this.captureCamera.targetTexture = _rt;
                this.captureCamera.Render(); // Manual rendering occurs here.

                RenderTexture.active = _rt;

                // When the render is taller than the strip, the read takes the vertically centred
                // band. For example, height 1000 and strip 563 start the read at y = 218.5.
                // Otherwise the whole render, which is no taller than the strip, is read from the
                // bottom.
                if ((int)(this.height - convertHeight) > 0)
                    this.capture.ReadPixels(new Rect(0f, (this.height - convertHeight) * 0.5f, this.width, convertHeight), 0, 0);
                else
                    this.capture.ReadPixels(new Rect(0f, 0f, this.width, this.height), 0, 0);

                this.capture.Apply();

                // The PNG is written only when a GameManager exists and its isTV flag is false. It
                // overwrites the same Screenshot.png on each capture.
                if (GameManager.Instance != null && !GameManager.Instance.isTV)
                {
                    Byte[] screenshot = capture.EncodeToPNG();
                    File.WriteAllBytes(string.Format("{0}/Screenshot.png", Application.persistentDataPath), screenshot);
                    screenshot = null;
                }

                // After rendering, change the renderer's target to default for normal rendering
                this.captureCamera.targetTexture = null;
                // The global active render target and the camera target are reset before _rt is
                // destroyed, so normal rendering resumes to the screen.
                RenderTexture.active = null;
                DestroyImmediate(_rt);
                _rt = null;
                System.GC.Collect();
            }
        }

        // The objects are put back in the opposite state from the one used while rendering.
        if (this.hideObject != null)
        {
            for (int i = 0; i < this.hideObject.Length; i++)
            {
                this.hideObject[i].SetActive(true);
            }
        }

        if (this.showObject != null)
        {
            for (int i = 0; i < this.showObject.Length; i++)
            {
                this.showObject[i].SetActive(false);
            }
        }

        // Each RawImage gets the texture and is resized to its pixel size by SetNativeSize.
        if (this.capture != null && this.captureImage != null)
        {
            for (int i = 0; i < this.captureImage.Length; i++)
            {
                this.captureImage[i].texture = this.capture;
                this.captureImage[i].SetNativeSize();
            }
        }

        if (this.captureCallback != null)
        {
            this.captureCallback();
        }
    }
}
