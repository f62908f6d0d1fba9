/*
 * Shows the frame time and frame rate in the top-left corner, using an exponentially smoothed
 * frame delta. It relies on an FPSDisplay already present in a scene: GetInstance finds it and
 * keeps it across scene loads, and Awake switches the display on. Update and OnGUI do nothing
 * while _isStart is false.
 */
using UnityEngine;

namespace Bank
{
    public class FPSDisplay : MonoBehaviour
    {
        protected bool _isStart;

        float deltaTime = 0.0f;

        static public FPSDisplay instance;

        /// <summary>
        /// Finds the first active FPSDisplay among loaded objects and keeps it across scene loads;
        /// DontDestroyOnLoad only works when the component sits on a root GameObject.
        /// </summary>
        static public FPSDisplay GetInstance
        {
            get
            {
                if (instance == null)
                {
                    instance = GameObject.FindObjectOfType<FPSDisplay>();
                    GameObject.DontDestroyOnLoad(instance);
                }

                return instance;
            }
        }

        private void Awake()
        {
            SetIsStart = true;
        }

        /// <summary>
        /// Write-only switch; because it goes through GetInstance, setting it also locates and
        /// registers the instance when it has not been found yet.
        /// </summary>
        static public bool SetIsStart
        {
            set
            {
                GetInstance._isStart = value;
            }
        }

        void Update()
        {
            if (_isStart)
            {
                // Moves the average 10% of the way toward the latest frame time, e.g. average
                // 0.020 and frame 0.010 give 0.019. Unscaled time keeps the reading independent of
                // Time.timeScale.
                deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
            }
        }

        void OnGUI()
        {
            if (!_isStart)
            {
                return;
            }

            int w = Screen.width, h = Screen.height;

            GUIStyle style = new GUIStyle();

            // Label height and font size are 2% of the screen height with integer division, e.g.
            // 21 pixels on a 1080-pixel screen.
            Rect rect = new Rect(0, 0, w, h * 2 / 100);
            style.alignment = TextAnchor.UpperLeft;
            style.fontSize = h * 2 / 100;
            style.normal.textColor = Color.green;
            float msec = deltaTime * 1000.0f;
            float fps = 1.0f / deltaTime;
            // For example, a smoothed delta of 0.020 seconds shows "20.0 ms (50 fps)".
            string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);

            GUI.Label(rect, text, style);
        }
    }
}
