// Host-side stand-in for the game's scenes: the persistent game objects that the title scene holds (with
// the pin racks for each game type), and one lane scene, a lane floor. Built in code, since scenes and
// prefabs are not in the project; everything they do is the game's own code.
using System.Collections.Generic;
using InControl;
using TMPro;
using UnityEngine;
using static Example.SceneKit;

namespace Example {
    public static class LaneScene {
        public const string SceneName = "Lane1";
        public const int FloorLayer = 8;

        /// <summary>
        /// Makes the GameManager with the managers its Start and the turn reach, with a world, a lane and
        /// a ball lineup, and registers the lane scene. The game starts on the next Engine.Step.
        /// </summary>
        public static GameManager Build() {
            var root = new GameObject("Game Manager");
            root.SetActive(false);
            GameManager gm = root.AddComponent<GameManager>();
            Transform t = root.transform;
            // Prefabs live under an inactive holder: they never run, and their clones are active.
            var prefabs = new GameObject("Prefabs");
            prefabs.SetActive(false);
            prefabs.transform.SetParent(t, false);

            Make<Camera>(t, "Main Camera").tag = "MainCamera";
            Make<UnityEngine.EventSystems.EventSystem>(t);

            var ball = Asset<BowlingBallScriptableObject>("Default", ("ballName", "Default"));
            var heavy = Asset<BowlingBallScriptableObject>("Heavy", ("ballName", "Heavy"), ("abilityType", BallAbilityType.Explode));
            var lane = Asset<LaneDataScriptableObject>(SceneName, ("sceneName", SceneName),
                ("ballLoadout", new[] { heavy, heavy }));
            gm.defaultBall = ball;
            gm.currentWorld = Asset<WorldDataScriptableObject>("World1", ("lanes", new[] { lane }),
                ("trackList", new[] { new AudioClip { name = "Track1" }, new AudioClip { name = "Track2" } }));
            gm.worldList = new[] { gm.currentWorld };
            gm.currentLane = lane;
            gm.SetWorld();
            gm.CurrentGameType = GameType.Super10;
            gm.playerCount = 1;

            gm.audioManager = Make<AudioManager>(t);
            gm.audioManager.sources = Sources(gm.audioManager.transform, 4);
            gm.audioManager.positionedSources = Sources(gm.audioManager.transform, 4);
            gm.audioManager.snapshots = new[] { new UnityEngine.Audio.AudioMixerSnapshot { name = "Normal" },
                new UnityEngine.Audio.AudioMixerSnapshot { name = "Underwater" } };
            // Custom MIDI songs are read from a folder under the working directory (the game's own folder).
            gm.audioManager.midiScript = Make<MidiLoadFromGameFolder>(gm.audioManager.transform, "MIDI");
            gm.fadeManager = Make<UI_Fades>(t);
            // The turn-flow graph sits on the game manager's own object, where FallOutTrigger looks for it.
            gm.turnFlowFSM = root.AddComponent<PlayMakerFSM>();

            var canvas = new GameObject("Canvas");
            canvas.AddComponent<RectTransform>();
            canvas.transform.SetParent(t, false);
            gm.uiMenuManager = Make<UI_Manager>(canvas.transform);
            Transform ui = gm.uiMenuManager.transform;
            Fill(gm.uiMenuManager.uiMenu.AddComponent<MenuScript>());
            gm.renderTexImage = Make<UnityEngine.UI.RawImage>(canvas.transform, "RenderTex");
            Fill(gm.renderTexImage.gameObject.AddComponent<RenderTexWobble>());
            gm.uiMenuManager.uiGame.AddComponent<CanvasGroup>();
            Fill(gm.uiMenuManager.uiPreview.AddComponent<UI_StagePreview>());
            gm.uiMenuManager.frameResultsDisplay = Make<FrameResultsDisplay>(ui);
            gm.uiMenuManager.pinDisplayManager = Make<PinDisplayManager>(ui);
            gm.uiMenuManager.pinDisplayManager.pinsActive = Objects(gm.uiMenuManager.pinDisplayManager.transform, "Pin", 10);
            gm.laneMessageManager = Make<LaneMessageManager>(ui);
            gm.timerManager = Make<TimerManager>(ui);
            gm.uiMenuManager.tutorialManager = Make<TutorialManager>(ui);
            gm.uiMenuManager.tutorialManager.gameObject.SetActive(false);
            UI_ResultsDisplay results = Make<UI_ResultsDisplay>(ui);
            results.navButtons = Make<UI_ButtonMove>(results.transform, "Nav Buttons");
            results.gameObject.SetActive(false);

            gm.unlockManager = Make<UnlockManager>(t);
            gm.unlockManager.statList = new[] { "s_Strikes", "s_Spares", "s_PinsKnocked", "s_Split", "s_Medals" };
            Set(gm.unlockManager, "gm", gm);
            gm.BallSkinManager = Make<BallSelect>(t);
            gm.BallSkinManager.gm = gm;
            gm.BallSkinManager.allSkins.Add(Asset<SkinScriptableObject>("Default 1"));
            gm.powerMeter = Make<UI_PowerMeter>(t);
            gm.pauseMenuManager = Make<PauseMenu>(ui);
            gm.pauseMenuManager.menuList = Objects(gm.pauseMenuManager.transform, "Menu", 1);
            gm.uiMenuManager.pauseMenu = gm.pauseMenuManager.gameObject;
            gm.uiMenuManager.pauseMenu.SetActive(false);

            gm.frameManagerPrefab = Make<FrameManager>(prefabs.transform).gameObject;
            gm.uiFramesParent = Make<RectTransform>(ui, "Score Rows");
            gm.uiFramesPrefab = ScoreRow(prefabs.transform, gm).gameObject;

            gm.laneManager = Make<LaneManager>(t);
            gm.laneManager.pinSet = PinRack(prefabs.transform, 4);
            gm.laneManager.pinSet100 = PinRack(prefabs.transform, 14);
            gm.laneManager.pinSet3 = PinRack(prefabs.transform, 2);

            gm.poolExplosion = Pool(t, "Explosion", 3);
            gm.poolShockwave = Pool(t, "Shockwave", 2);

            gm.ballLauncher = Make<BallLaunchScript>(t, "Launcher");
            gm.ballLauncher.ball = Ball(prefabs.transform);
            gm.ballLauncher.transform.localPosition = new Vector3(0, 0.5f, 0);

            Fill(gm);
            root.SetActive(true);
            Engine.Scenes[SceneName] = BuildLane;
            return gm;
        }

        /// <summary>The lane scene: the floor, the pin location and the lane's camera trigger.</summary>
        public static void BuildLane() {
            var floor = new GameObject("Lane Floor") { layer = FloorLayer };
            var box = floor.AddComponent<BoxCollider>();
            box.size = new Vector3(4, 1, 40);
            box.center = new Vector3(0, -0.5f, 10);
            var id = Make<LaneIdentifier>(floor.transform, "Lane");
            id.pinLocation.position = new Vector3(0, 0, 18);
            id.pinCamTrigger = Make<PinCamTrigger>(id.transform);
            id.pinCamTrigger.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        }

        /// <summary>The game on its lane, as the turn flow leaves it before the first throw: lineup set, pins racked.</summary>
        public static GameManager Open() {
            GameManager gm = Build();
            Engine.Step(1 / 60f);
            gm.LoadLane();
            Run(2.5f);
            gm.SetBallLoadout();
            gm.ResetLane();
            Run(0.5f);
            return gm;
        }

        /// <summary>One throw as the turn flow runs it: a new rack after a finished frame, launch, the host knocks pins,
        /// detect, clean up.</summary>
        public static void Throw(GameManager gm, int pins) {
            if (LastEvent(gm) == "FrameAdvance") {
                gm.ResetLane();
                Run(0.5f);
            }
            gm.LaunchBall();
            Run(0.2f);
            KnockPins(gm, pins);
            gm.DetectPins();
            gm.CleanupPins();
            Run(2.5f);
        }

        /// <summary>The event the turn-flow graph was sent last, or null.</summary>
        public static string LastEvent(GameManager gm) {
            var events = gm.turnFlowFSM.SentEvents;
            return events.Count == 0 ? null : events[events.Count - 1];
        }

        /// <summary>Knocks over (lays on its side) up to count standing pins, as the physics would.</summary>
        public static int KnockPins(GameManager gm, int count) {
            int knocked = 0;
            foreach (GameObject pin in gm.laneManager.pinSetScript.pins) {
                if (knocked == count) break;
                if (!pin.activeSelf || !pin.GetComponent<PinDetection>().DetectPin()) continue;
                Tip(pin);
                knocked++;
            }
            return knocked;
        }

        /// <summary>Lays a pin on its side, a little above the floor, as a knocked-over pin lies.</summary>
        public static void Tip(GameObject pin) {
            pin.transform.Rotate(90, 0, 0);
            pin.transform.position += new Vector3(0, 0.1f, 0);
        }

        /// <summary>Steps frames for the given seconds of game time.</summary>
        public static void Run(float seconds, float dt = 1 / 60f) {
            for (float s = 0; s < seconds; s += dt) Engine.Step(dt);
        }

        /// <summary>A score row's texts, one string a frame: throw marks, then the running total.</summary>
        public static string RowText(UI_Frames row) {
            var parts = new List<string>();
            foreach (UI_Frame f in row.frames) {
                var marks = new List<string>();
                for (int i = 0; i < f.scores.Length; i++) {
                    string m = f.scores[i].text;
                    if (i < f.strike.Length && f.strike[i].activeSelf) m = "X";
                    else if (i > 0 && i - 1 < f.spare.Length && f.spare[i - 1].activeSelf && m == "") m = "/";
                    marks.Add(m == "" ? "." : m);
                }
                parts.Add(string.Join(" ", marks) + " [" + f.frameTotal.text + "]");
            }
            return string.Join(" | ", parts);
        }

        /// <summary>What the results graph and its animation events call once a game is finished, in order.</summary>
        public static UI_ResultsDisplay ShowResults(GameManager gm) {
            UI_ResultsDisplay results = gm.GetComponentInChildren<UI_ResultsDisplay>(true);
            results.gameObject.SetActive(true);
            Run(0.1f);
            results.ShowPrevScore();
            results.ShowCurrentScore();
            results.DisplayRecordText();
            results.CheckTrophiesPost();
            Run(1f);
            return results;
        }

        static AudioSource[] Sources(Transform parent, int n) {
            var list = new AudioSource[n];
            for (int i = 0; i < n; i++) list[i] = Make<AudioSource>(parent, "Source" + i);
            return list;
        }

        static GameObject[] Objects(Transform parent, string name, int n) {
            var list = new GameObject[n];
            for (int i = 0; i < n; i++) {
                list[i] = new GameObject(name + (i + 1));
                list[i].transform.SetParent(parent, false);
            }
            return list;
        }

        // An effect pool: inactive effect objects the game places and activates, whose animation events
        // swap emission maps, play particles and sound, and hide the object again.
        static ObjectPool Pool(Transform parent, string name, int n) {
            ObjectPool pool = Make<ObjectPool>(parent, name + " Pool");
            pool.objectPool = Objects(pool.transform, name, n);
            foreach (GameObject item in pool.objectPool) {
                item.SetActive(false);
                var fx = item.AddComponent<ExplosionAnimEvents>();
                Fill(fx);
                fx.emissionMaps = new Texture[] { new Texture2D(), new Texture2D(), new Texture2D() };
            }
            return pool;
        }

        static UI_Frames ScoreRow(Transform parent, GameManager gm) {
            UI_Frames row = Make<RectTransform>(parent, "Score Row").gameObject.AddComponent<UI_Frames>();
            row.gameObject.AddComponent<UI_ButtonMove>().gm = gm;
            row.frames = new UI_Frame[6];
            for (int i = 0; i < row.frames.Length; i++) {
                UI_Frame f = Make<UI_Frame>(row.transform, "Frame" + (i + 1));
                f.isFinalFrame = i == row.frames.Length - 1;
                int throws = f.isFinalFrame ? 3 : 2;
                f.scores = new TextMeshProUGUI[throws];
                for (int s = 0; s < throws; s++) f.scores[s] = Make<TextMeshProUGUI>(f.transform, "Score" + s);
                f.strike = Objects(f.transform, "X", f.isFinalFrame ? 3 : 1);
                f.spare = Objects(f.transform, "/", f.isFinalFrame ? 2 : 1);
                row.frames[i] = f;
            }
            return row;
        }

        static GameObject PinRack(Transform parent, int rows) {
            PinSet rack = Make<PinSet>(parent, "Pin Rack");
            rack.pinSet = rack.transform;
            rack.pinRows = rows;
            PinScript pin = Make<PinScript>(parent, "Pin");
            pin.tag = "Pin";
            pin.gameObject.AddComponent<Rigidbody>();
            pin.gameObject.AddComponent<AudioSource>();
            pin._constantForce = pin.gameObject.AddComponent<ConstantForce>();
            PinDetection detect = pin.gameObject.AddComponent<PinDetection>();
            Fill(detect);
            detect.rayOrigin.localPosition = new Vector3(0, 0.3f, 0);
            detect.rayLength = 0.5f;
            detect.mask = 1 << FloorLayer;
            var col = pin.gameObject.AddComponent<BoxCollider>();
            col.size = new Vector3(0.2f, 0.6f, 0.2f);
            col.center = new Vector3(0, 0.3f, 0);
            pin.col = col;
            rack.pinPrefab = pin.gameObject;
            return rack.gameObject;
        }

        static GameObject Ball(Transform parent) {
            var go = new GameObject("Ball") { tag = "Ball" };
            go.transform.SetParent(parent, false);
            BowlingBall ball = go.AddComponent<BowlingBall>();
            Set(ball, "rb", go.AddComponent<Rigidbody>());
            Set(ball, "ballCollider", go.AddComponent<SphereCollider>());
            ball.gravityForce = go.AddComponent<ConstantForce>();
            Fill(ball);
            ball.shadowScript = Make<ShadowScript>(go.transform, "Shadow");
            ball.shadowScript.mask = 1 << FloorLayer;
            return go;
        }
    }
}
