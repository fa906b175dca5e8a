/*
 * Captures the screen area covered by a UITexture when the player's game is about to end, and
 * shows the capture in that texture. The user can then open it, save it as a PNG and share it.
 * OnEnable and OnDisable subscribe to ToyEngine.OnGameWillOver, and the handler starts
 * takeSnapshot only for the player owner. doToggleSnapshot runs coToggleSnapshot, which opens the
 * panel through toggleSnapShot (this writes the PNG), waits 0.8 seconds and passes the same file
 * path to SPAndroidShare. capturedTexture holds the one live capture and is destroyed when it is
 * replaced or when this object is destroyed.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using Lanlara.Util;

namespace Lanlara.Util
{
    public class BRANELORSnapshot : MonoBehaviour
    {
        public UITexture textureSnapshot;
        public UIPanel animatedPanel;
        public Animator animator;

        public string sfx_snapshot_saved;
        public string sfx_snapshot_toggle;
        private bool isGameOver;
        private bool isSnapshotOpen;

        private bool snapShotAvailable;
        private Texture2D capturedTexture;

        void OnEnable()
        {
            ToyEngine.OnGameWillOver += ToyEngine_OnGameWillOver;
        }

        void ToyEngine_OnGameWillOver(ToyEngine obj)
        {
            if (obj.owner == ToyEngine.OWNER.player)
                StartCoroutine(takeSnapshot());
        }

        void OnDisable()
        {
            ToyEngine.OnGameWillOver -= ToyEngine_OnGameWillOver;
        }

        void Start()
        {
            animatedPanel.gameObject.SetActive(false);
        }

        void OnDestroy()
        {
            if (capturedTexture != null) Destroy(capturedTexture);
        }

        IEnumerator takeSnapshot()
        {
            // Alpha is set to 0 before activation, so the panel turns on unseen.
            animatedPanel.alpha = 0;

            animatedPanel.gameObject.SetActive(true);

            // Converts the texture's local bound corners to world space and then to screen pixels.
            // Height is top minus bottom because screen y grows upward. For example, corners at
            // screen (100, 700) and (500, 300) give a 400 by 400 texture.
            var b = textureSnapshot.CalculateBounds();
            var leftTop = textureSnapshot.transform.TransformPoint(
                new Vector3(b.center.x - b.extents.x, b.center.y + b.extents.y, 0));
            var rightBottom = textureSnapshot.transform.TransformPoint(
                new Vector3(b.center.x + b.extents.x, b.center.y - b.extents.y, 0));
            Camera cam = NGUITools.FindCameraForLayer(textureSnapshot.gameObject.layer);

            var left = cam.WorldToScreenPoint(leftTop);
            var right = cam.WorldToScreenPoint(rightBottom);
            var w = right.x - left.x;
            var h = left.y - right.y;
            Texture2D tex = new Texture2D((int)w, (int)h, TextureFormat.RGB24, false);

            // ReadPixels reads the frame buffer, so the read waits until the frame has finished
            // rendering.
            yield return new WaitForEndOfFrame();


            // The rectangle starts at the bottom-left corner (left.x, right.y) and is copied to
            // the texture's origin.
            tex.ReadPixels(new Rect(
                (int)left.x,
                (int)right.y,
                (int)w, (int)h), 0, 0, false);
            tex.Apply();

            // The earlier capture is released once the new one replaces it.
            if (capturedTexture != null) Destroy(capturedTexture);
            capturedTexture = tex;
            textureSnapshot.mainTexture = tex;

            yield return null;

            NGUITools.BringForward(this.gameObject);


            animator.SetTrigger("saved");
            AudioController.Play(sfx_snapshot_saved);

            // The flag is set only after the capture and its feedback, so coToggleSnapshot does
            // nothing before the first capture.
            snapShotAvailable = true;
        }


        void showSnapshot()
        {
            animator.SetTrigger("show");
        }

        void hideSnapshot()
        {
            animator.SetTrigger("hide");
        }

        /// <summary>
        /// Alternates between open and closed, and returns true only when it opens. A close by the
        /// back button skips UIMCSMessageBox.OnDisable.
        /// </summary>
        public bool toggleSnapShot(bool backButton = false)
        {
            if (!isSnapshotOpen)
            {
                NGUITools.BringForward(this.gameObject);
                showSnapshot();
                isSnapshotOpen = true;
                saveSnapshotToFile();

                GetComponent<UIMCSMessageBox>().fireWinOpen();

                return true;
            }
            else
            {
                hideSnapshot();

                isSnapshotOpen = false;
                if (!backButton)
                    GetComponent<UIMCSMessageBox>().OnDisable();
            }
            return false;
        }

        void saveSnapshotToFile()
        {
            // Encode texture into PNG
            byte[] bytes = (textureSnapshot.mainTexture as Texture2D).EncodeToPNG();
            // The file name is fixed, so each save overwrites the last one and coToggleSnapshot
            // shares the file just written.
            var path = System.IO.Path.Combine(Application.persistentDataPath, "share_screenshot.png");
            System.IO.File.WriteAllBytes(path, bytes);
        }

        bool hasSnapShot()
        {
            return snapShotAvailable;
        }

        public void doToggleSnapshot(string title, string body)
        {
            StartCoroutine(coToggleSnapshot(title, body));
        }

        IEnumerator coToggleSnapshot(string title, string body)
        {
            if (hasSnapShot() && toggleSnapShot(false))
            {
                yield return new WaitForSeconds(0.8f);
                SPAndroidShare.ShareFile(
                    System.IO.Path.Combine(Application.persistentDataPath, "share_screenshot.png"),
                    title, body
                );
            }
        }

    }
}
