// Stand-ins for Unity's Application, Screen, Resolution, FullScreenMode, QualitySettings,
// Cursor and CursorLockMode: plain state the scripts set and read back.
using System.IO;

namespace UnityEngine {
    public static class Application {
        static string _persistentDataPath;

        public static bool isPlaying => true;
        public static bool IsPlaying(Object obj) => true;
        /// <summary>
        /// A fixed string here; Unity returns the version set in the project's player settings.
        /// </summary>
        public static string version => "1.0";

        // Defaults to a folder under the system temp folder; the host can set another one.
        // The folder is created when read.
        public static string persistentDataPath {
            get {
                if (_persistentDataPath == null) {
                    _persistentDataPath = Path.Combine(Path.GetTempPath(), "UnityStandIn", "persistentData");
                }
                Directory.CreateDirectory(_persistentDataPath);
                return _persistentDataPath;
            }
            set => _persistentDataPath = value;
        }

        // Nothing is opened.
        public static void OpenURL(string url) {
        }
    }

    public struct Resolution {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
    }

    public enum FullScreenMode {
        ExclusiveFullScreen,
        FullScreenWindow,
        MaximizedWindow,
        Windowed
    }

    public static class Screen {
        static Screen() {
            Engine.OnReset += Reset;
            Reset();
        }

        static void Reset() {
            width = 1920;
            height = 1080;
            fullScreenMode = FullScreenMode.FullScreenWindow;
            currentResolution = new Resolution { width = 1920, height = 1080, refreshRate = 60 };
        }

        public static int width { get; private set; }
        public static int height { get; private set; }
        public static FullScreenMode fullScreenMode { get; set; }

        // The display's resolution. Read-only in Unity; the host may set it here.
        public static Resolution currentResolution { get; set; }

        public static bool fullScreen {
            get => fullScreenMode != FullScreenMode.Windowed;
            set {
                if (!value) fullScreenMode = FullScreenMode.Windowed;
                else if (fullScreenMode == FullScreenMode.Windowed) fullScreenMode = FullScreenMode.FullScreenWindow;
            }
        }

        /// <summary>
        /// Width and height change at once here; Unity applies a new resolution only at the end of
        /// the frame.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) {
            Screen.width = width;
            Screen.height = height;
            Screen.fullScreen = fullscreen;
        }
    }

    public static class QualitySettings {
        static QualitySettings() {
            Engine.OnReset += () => vSyncCount = 1;
        }

        public static int vSyncCount = 1;
    }

    /// <summary>
    /// Only None is defined; Unity's Locked and Confined modes are absent.
    /// </summary>
    public enum CursorLockMode {
        None
    }

    public static class Cursor {
        static Cursor() {
            Engine.OnReset += () => {
                lockState = CursorLockMode.None;
                visible = true;
            };
        }

        public static CursorLockMode lockState = CursorLockMode.None;
        public static bool visible = true;
    }
}
