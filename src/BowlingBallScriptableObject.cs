/*
 * Defines a ball-data asset type, created from the Create menu through CreateAssetMenu, that holds
 * one ball's model, materials, audio, physics tuning and ability settings. All data lives in
 * private serialized fields edited in the Inspector. Other code reads them only through the
 * get-only properties, and BallAbilityType names the ability a ball uses.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New BallData", menuName = "Ball Data", order = 51)]
public class BowlingBallScriptableObject : ScriptableObject
{
    // Fields
    [SerializeField] private string ballName = "Default";
    [SerializeField] private Mesh ballModel;
    [SerializeField] private Material ballMaterial;
    [SerializeField] private Material holeMaterial;
    /// <summary>
    /// Field initializers such as this opaque black or the ball scale of 1 only seed newly created
    /// assets; assets already saved keep their serialized values when a default changes here.
    /// </summary>
    [SerializeField] private Color displayColor = new Color(0, 0, 0, 1);
    [SerializeField] private bool useHoleMaterial = true;
    [SerializeField] private Vector3 previewRotationOffset;
    [SerializeField] private PhysicMaterial ballPhysicsMat;

    [SerializeField] private AudioClip sfxRoll;
    [SerializeField] private AudioClip sfxBounce;
    [SerializeField] private AudioClip sfxLaunch;
    [SerializeField] private AudioClip voiceLine;
    [SerializeField] private float rollVol = 1;
    [SerializeField] private float rollPitch = 1;
    [SerializeField] private float rollPitchRange = 0.1f;
    [SerializeField] private float bouncePitch = 1;
    [SerializeField] private float launchVol = 0.5f;
    [SerializeField] private float launchPitch = 1;
    [SerializeField] private AnimationCurve powerCurve;

    [SerializeField] private float ballWeight = 200;
    [SerializeField] private float ballScale = 1;
    [SerializeField] private float spinSpeed = 100;
    [SerializeField] private float moveAmount = 100f;
    [SerializeField] private Vector3 throwPower = new Vector3(0, 2, 18);
    [SerializeField] private float pinForce = 30;

    [SerializeField] private float bouyancyMult = 1;
    [SerializeField] private float aimVariance = 10f;

    [Header("Ability Stats")]
    [SerializeField] private BallAbilityType abilityType;
    [SerializeField] private bool abilitySingleUse = true;
    [SerializeField] private float abilityCooldown = 2;
    [SerializeField] private float abilityPower;
    [SerializeField] private AudioClip sfxAbility;
    [SerializeField] private float abilityVol = 0.5f;
    [SerializeField] private float abilityPitch = 1;
    [SerializeField] private AudioClip sfxAbility2;
    [SerializeField] private float ability2Vol = 0.5f;
    [SerializeField] private float ability2Pitch = 1;

    // Getters
    public string BallName { get { return ballName; } }
    public Mesh BallModel { get { return ballModel; } }
    public Material BallMaterial { get { return ballMaterial; } }
    public Material HoleMaterial { get { return holeMaterial; } }
    /// <summary>
    /// Color and Vector3 are structs, so DisplayColor, PreviewRotationOffset and ThrowPower hand
    /// out copies that callers can change freely.
    /// </summary>
    public Color DisplayColor { get { return displayColor; } }
    public Vector3 PreviewRotationOffset { get { return previewRotationOffset; } }
    public PhysicMaterial BallPhysicsMat { get { return ballPhysicsMat; } }
    public float BallWeight { get { return ballWeight; } }
    /// <summary>
    /// Expands the single ballScale float into a uniform vector; for example, 1.5 gives (1.5, 1.5,
    /// 1.5).
    /// </summary>
    public Vector3 BallScale { get { return new Vector3(ballScale, ballScale, ballScale); } }
    public float SpinSpeed { get { return spinSpeed; } }
    public float MoveAmount { get { return moveAmount; } }
    public Vector3 ThrowPower { get { return throwPower; } }
    public AudioClip SFXRoll { get { return sfxRoll; } }
    public AudioClip SFXBounce { get { return sfxBounce; } }
    public float RollVolume { get { return rollVol; } }
    public float RollPitch { get { return rollPitch; } }
    public float RollPitchRange { get { return rollPitchRange; } }
    public float BouncePitch { get { return bouncePitch; } }
    public float PinForce { get { return pinForce; } }
    /// <summary>
    /// Returns the asset's own AnimationCurve instance, since AnimationCurve is a class; a caller
    /// that edits it changes the curve for every user of this asset.
    /// </summary>
    public AnimationCurve PowerCurve { get { return powerCurve; } }
    public AudioClip SFXLaunch { get { return sfxLaunch; } }
    public float LaunchVol { get { return launchVol; } }
    public float LaunchPitch { get { return launchPitch; } }
    public bool UseHoleMaterial { get { return useHoleMaterial; } }
    public BallAbilityType AbilityType { get { return abilityType; } }
    public bool AbilitySingleUse { get { return abilitySingleUse; } }
    public float AbilityPower { get { return abilityPower; } }
    public AudioClip SFXAbility { get { return sfxAbility; } }
    public float AbilityPitch { get { return abilityPitch; } }
    public float AbilityVol { get { return abilityVol; } }
    public AudioClip SFXAbility2 { get { return sfxAbility2; } }
    public float AbilityPitch2 { get { return ability2Pitch; } }
    public float AbilityVol2 { get { return ability2Vol; } }
    public float AbilityCooldown { get { return abilityCooldown; } }
    public AudioClip VoiceLine { get { return voiceLine; } }
    public float BouyancyMult { get { return bouyancyMult; } }
    public float AimVariance { get { return aimVariance; } }
}

/// <summary>
/// Unity stores enum fields such as abilityType as their integer value. Inserting or reordering
/// members therefore changes which ability saved assets point to, so new members belong at the end.
/// </summary>
public enum BallAbilityType {
    None,
    Jump,
    Boost,
    Explode,
    Grow,
    Gravity,
    JumpBlast
}
