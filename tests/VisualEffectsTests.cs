using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Dreamteck.Splines;
using Example;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VisualEffectsTests : GameTest {
    static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);
    static bool Mid(float v) => v > 0.2f && v < 0.8f;

    static Gradient BlackToWhite() {
        var g = new Gradient();
        g.SetKeys(new[] { new GradientColorKey(Color.black, 0), new GradientColorKey(Color.white, 1) },
            new[] { new GradientAlphaKey(1, 0), new GradientAlphaKey(1, 1) });
        return g;
    }

    static UIWorldSpaceSpriteComponent Marker(Vector3 pos) => Make<UIWorldSpaceSpriteComponent>(x => {
        x.transform.position = pos;
        x.originTransform = x.transform;
        x.radius = 8;
        x.radiusMode = UIWorldSpaceSpriteComponent.RadiusMode.Pixels;
        x.spriteName = "Pin";
    });

    // Builds one effect in the game's scene and returns the check of what it drives.
    static Func<bool> SetUp(Type type, GameManager gm) {
        Transform cam = Camera.main.transform;
        switch (type.Name) {
        case nameof(FaceCameraMainComponent): {
            var c = Make<FaceCameraMainComponent>(x => { x.targetTransform = x.transform; x.transform.position = V(0, 0, 10); });
            return () => c.transform.forward.z < -0.99f && c.transform.localScale.x > 1.4f;
        }
        case nameof(FacePlayer): {
            var f = Make<FacePlayer>(x => x.MyCameraTransform = null);
            cam.rotation = Quaternion.Euler(0, 90, 0);
            return () => Near(f.transform.forward, Vector3.right);
        }
        case nameof(FaceMoveDirection): {
            var f = Make<FaceMoveDirection>(set: null);
            f.transform.DOLocalMove(V(-3, 0, 0), 1);
            return () => Near(f.transform.forward, Vector3.left);
        }
        case nameof(FollowMainCam): {
            var f = Make<FollowMainCam>(x => x.offset = V(0, 2, 0));
            cam.position = V(3, 0, 0);
            return () => Near(f.transform.position, V(3, 2, 0));
        }
        case nameof(StayUpright): {
            var s = Make<StayUpright>(x => { x.forwardObj = null; x.upVector = Vector3.right; });
            return () => Near(s.transform.up, Vector3.right);
        }
        case nameof(StayUprightBall): {
            Transform target = new GameObject("Forward").transform;
            target.rotation = Quaternion.Euler(20, 90, 30);
            var s = Make<StayUprightBall>(x => x.forwardObj = target);
            return () => Quaternion.Angle(s.transform.rotation, target.rotation) < 0.1f;
        }
        case nameof(RotationMatch): {
            var r = Make<RotationMatch>(x => { x.target = null; x.targetRot = V(0, 90, 0); x.lerpSpeed = 1000; x.transform.localEulerAngles = V(0, 10, 0); });
            return () => Near(r.transform.localEulerAngles, V(0, 90, 0), 0.1f);
        }
        case nameof(UI_LaneRotateUp): {
            var u = Make<UI_LaneRotateUp>(x => x.speed = 10);
            Engine.Step(1 / 60f);
            u.transform.localRotation = Quaternion.Euler(0, 0, 90);
            return () => Quaternion.Angle(u.transform.localRotation, Quaternion.identity) < 2;
        }
        case nameof(LightGradientAnimation): {
            var rend = new GameObject("Light").AddComponent<MeshRenderer>();
            Make<LightGradientAnimation>(x => { x.rend = new Renderer[] { rend }; x.gradient = BlackToWhite(); x.curve = Linear(); });
            return () => Mid(Block(rend).GetColor("_MainColor").r);
        }
        case nameof(TexColorAnimationCurve): {
            var t = Make<TexColorAnimationCurve>(x => { x.curve = Linear(); x.gradient = BlackToWhite(); x.gradient2 = BlackToWhite(); x.EmissionColor = true; });
            return () => Mid(Block(t.rend).GetColor("_MainColor").g) && Mid(Block(t.rend).GetColor("_EmissionColor").g);
        }
        case nameof(MaterialPropBlockOverrides): {
            var m = Make<MaterialPropBlockOverrides>(x => x.scrollSpeed = new Vector2(0.5f, 1));
            return () => Block(m.rend1).GetVector("_UVAnimationParameters") == new Vector4(0.5f, 1, 0, 0);
        }
        case nameof(WindventTexturePan): {
            var vent = new GameObject("Vent").AddComponent<WindVentRB>();
            vent.windStrength = 2;
            var w = Make<WindventTexturePan>(x => x.ventScript = vent, null, null, typeof(MeshRenderer));
            return () => Near(Block(w.GetComponent<Renderer>()).GetVector("_UVAnimationParameters").y, -0.2f, 1e-4f);
        }
        case nameof(BallFaceScript): {
            var b = Make<BallFaceScript>(x => x.expressions = new Texture[] { new Texture2D(), new Texture2D() });
            b.SetExpression(1);
            return () => Block(b.rend).GetTexture("_MainTex") == b.expressions[1];
        }
        case nameof(FX_Electricity): {
            var e = Make<FX_Electricity>(null, null, null, typeof(LineRenderer));
            e.pos1.position = V(1, 0, 0);
            e.pos2.position = V(0, 2, 0);
            var line = e.GetComponent<LineRenderer>();
            return () => line.GetPosition(0) == e.pos1.position && line.GetPosition(1) == e.pos2.position;
        }
        case nameof(RingScript): {
            var r = Make<RingScript>(x => { x.numObjects = 4; x.radius = 2; });
            return () => r.particleSys.particleCount == 4 && r.particleSys.maxParticles == 4 && Near(r.particleSys.emitted[1].position, V(0, 2, 0));
        }
        case nameof(ScaleTween): {
            var s = Make<ScaleTween>(x => { x.target = null; x.initialScale = Vector3.one * 0.5f; x.transform.localScale = Vector3.one * 2; });
            Engine.Step(1 / 60f);
            s.TriggerSpring(0.3f);
            bool jumped = s.transform.localScale == Vector3.one * 0.5f;
            return () => jumped && Near(s.transform.localScale, Vector3.one * 2);
        }
        case nameof(Floater): {
            var f = Make<Floater>(x => { x.floatHeight = 2; x.transform.position = V(0, -1, 0); }, null, null, typeof(Rigidbody));
            return () => f.GetComponent<Rigidbody>().velocity.y > 1;
        }
        case nameof(Transform_SplinePoint): {
            var s = Make<Transform_SplinePoint>(x => { x.targetSpline.SetPoints(new[] { new SplinePoint(Vector3.zero), new SplinePoint(Vector3.one) }); x.curve = Linear(); x.speed = 1; x.pointIndex = 1; x.maxMove = V(0, 2, 0); }, null, null, typeof(MeshCollider));
            return () => s.GetComponent<MeshCollider>().smoothSphereCollisions && s.targetSpline.GetPoint(1).position.y > 1.5f;
        }
        case nameof(LensFlareHPSXRP): {
            var sun = new GameObject("Sun");
            sun.transform.position = V(0, 0, 50);
            var flares = new List<GameObject>();
            for (int i = 0; i < 2; i++) flares.Add(Make<FaceCameraMainComponent>(x => x.targetTransform = x.transform, null, null, typeof(MeshRenderer)).gameObject);
            var l = Make<LensFlareHPSXRP>(x => { x.source = sun; x.flareList = flares; x.viewCurve = Linear(); x.colorGradient = BlackToWhite(); x.transform.position = Vector3.one; });
            l.flareParent.transform.localScale = Vector3.zero;
            return () => Near(flares[1].transform.position, V(0, 0, 35)) && Near(l.transform.position, cam.position)
                && Near(l.flareParent.transform.localScale, Vector3.one) && Mid(Block(flares[1].GetComponent<Renderer>()).GetColor("_MainColor").r);
        }
        case nameof(PSX_Skybox): {
            Transform view = new GameObject("View").transform;
            view.rotation = Quaternion.Euler(10, 90, 30);
            var p = Make<PSX_Skybox>(x => { x.objRot = x.objRot_vert = x.objRot_Z = view; x.texCol = Color.red; }, null, null, typeof(RectTransform), typeof(RawImage));
            return () => Near(p.img.uvRect.x, 0.2f) && Near(p.img.uvRect.y, 0.4f) && p.img.color == Color.red
                && Near(p.img.rectTransform.localEulerAngles.z, 330, 0.1f);
        }
        case nameof(StageSkybox): {
            GameObject sky = gm.uiMenuManager.Skybox;
            var p = sky.AddComponent<PSX_Skybox>();
            p.img = sky.AddComponent<RawImage>();
            p.objRot = p.objRot_vert = p.objRot_Z = cam;
            var tex = new Texture2D();
            Make<StageSkybox>(x => { x.enableSkybox = true; x.skyboxTex = tex; x.Voffset = 0.3f; x.skyboxCol = Color.red; });
            return () => p.img.texture == tex && p.offset_RotV == 0.3f && p.img.color == Color.red && sky.activeSelf && !gm.uiMenuManager.Skybox2.activeSelf;
        }
        case nameof(RenderTexWobble): {
            var w = gm.renderTexImage.GetComponent<RenderTexWobble>();
            w.curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0)) { postWrapMode = WrapMode.Loop };
            w.startWobble = true;
            return () => Math.Abs(w.transform.localScale.y - 1) > 0.01f;
        }
        case nameof(RTCanvasScaler): {
            var r = Make<RTCanvasScaler>(x => x.canvasScaler.matchWidthOrHeight = 0.5f);
            return () => r.canvasScaler.matchWidthOrHeight == 1;
        }
        case nameof(ShadowStatic): {
            Floor(20);
            var s = Make<ShadowStatic>(x => { x.mask = 1 << LaneScene.FloorLayer; x.rayOrigin = null; x.shadowOffset = V(0, 0.01f, 0); x.transform.position = V(1, 3, 0); x.shadow.up = Vector3.right; });
            return () => Near(s.shadow.position, V(1, 0.01f, 0)) && Near(s.shadow.up, Vector3.up);
        }
        case nameof(UIWorldSpaceSpriteManager): {
            UIWorldSpaceSpriteComponent.instances.Clear();
            var prefab = new GameObject("Marker Sprite");
            prefab.AddComponent<RectTransform>();
            prefab.AddComponent<Image>();
            Make<TextMeshProUGUI>("Name", prefab.transform);
            // One marker is enabled before the manager and one after, so both ways of joining are taken.
            Marker(V(2, 0, 10));
            var m = Make<UIWorldSpaceSpriteManager>(x => x.spritePrefab = prefab);
            Marker(V(-2, 0, 10));
            return () => {
                var xs = Enumerable.Range(0, m.canvasUISpawnRoot.childCount).Select(i => (RectTransform)m.canvasUISpawnRoot.GetChild(i))
                    .Where(r => r.gameObject.activeSelf && r.sizeDelta == new Vector2(16, 16) && r.GetComponentInChildren<TextMeshProUGUI>().text == "Pin")
                    .Select(r => r.localPosition.x).OrderBy(x => x).ToArray();
                return xs.Length == 2 && Near(xs[0], -62.35f, 0.5f) && Near(xs[1], 62.35f, 0.5f);
            };
        }
        case nameof(FadeOutStart): {
            Make<FadeOutStart>(x => { x.initialWaitTime = 0.1f; x.time = 1; x.fadeType = FadeType.BlackOut; });
            return () => gm.fadeManager.isFading && Mid(gm.fadeManager.blackFade.color.a);
        }
        case nameof(UI_Fades): {
            UI_Fades fades = gm.fadeManager;
            fades.ScreenFade(FadeType.BlackIn, 0.3f);
            return () => {
                bool faded = fades.isFading && fades.blackFade.color == Color.black && fades.whiteFade.color.a == 0 && fades.tileFadeAnim.playedState == "FadedOut";
                Run(1);
                return faded && !fades.isFading;
            };
        }
        }
        throw new ArgumentException(type.Name);
    }

    public static TheoryData<Type> Effects => new TheoryData<Type> {
        typeof(FaceCameraMainComponent), typeof(FacePlayer), typeof(FaceMoveDirection), typeof(FollowMainCam),
        typeof(StayUpright), typeof(StayUprightBall), typeof(RotationMatch), typeof(UI_LaneRotateUp),
        typeof(LightGradientAnimation), typeof(TexColorAnimationCurve), typeof(MaterialPropBlockOverrides),
        typeof(WindventTexturePan), typeof(BallFaceScript), typeof(FX_Electricity), typeof(RingScript), typeof(ScaleTween),
        typeof(Floater), typeof(Transform_SplinePoint), typeof(LensFlareHPSXRP), typeof(PSX_Skybox), typeof(StageSkybox),
        typeof(RenderTexWobble), typeof(RTCanvasScaler), typeof(ShadowStatic), typeof(UIWorldSpaceSpriteManager),
        typeof(FadeOutStart), typeof(UI_Fades)
    };

    [Theory]
    [MemberData(nameof(Effects))]
    public void EachEffectChangesWhatItDrivesOnTheFrameLoop(Type type) {
        GameManager gm = Game();
        Func<bool> changed = SetUp(type, gm);
        Run(0.5f);
        Assert.True(changed(), type.Name + " did not change what it drives");
    }
}
