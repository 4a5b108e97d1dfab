/*
 * Drives the thrown bowling ball. Update reads reset and ability input while the game is in the
 * thrown or end-reached states. FixedUpdate caps speed, sets roll audio from speed and ground
 * distance, turns the visual ball and applies steering spin. It also bends gravity toward a
 * surface when the shadow probe reports a magnet or hover lane. Gravity lives in a ConstantForce
 * that the SetGravity methods rewrite; they also store the direction in gm.currentBallGravityVec
 * for Jump and JumpBlast. SetBallData must run before abilities, since they read ballData.
 * Collisions push pins, play bounce sounds and fire blasts that abilities arm.
 */
using Cinemachine;
using DG.Tweening;
using System.Collections;
using UnityEngine;


public class BowlingBall : MonoBehaviour
{   
    //BALL DATA SCRIPTABLE OBJECT
    public BowlingBallScriptableObject ballData;
    /// <summary>
    /// Copied from ballData by SetBallData. UseAbility switches on it, so an ability type with no
    /// case there does nothing.
    /// </summary>
    private BallAbilityType ability;
    /// <summary>
    /// Main camera transform, cached in Start. UpdateSpin turns spin force into world space along
    /// this camera's local X axis, so steering is relative to the view.
    /// </summary>
    private Transform camTransform;

    //CAMERAS
    public CinemachineVirtualCamera vCam;
    public CinemachineVirtualCamera vCamBallLook;
    public CinemachineVirtualCamera vCamCinematic;

    //GRAVITY
    public Transform ballGravityRot;
    /// <summary>
    /// Holds the ball's current gravity as a constant force already scaled by mass. FloatOnWater
    /// and the anti-gravity step in FixedUpdate push against its negative.
    /// </summary>
    public ConstantForce gravityForce;
    public float gravityMult = 9.81f;
    /// <summary>
    /// Fraction of gravity cancelled each physics step. FixedUpdate adds the negative force times
    /// this value, so 1 cancels gravity fully and 0 leaves it alone. AntiGrav and ToggleGravity set
    /// it.
    /// </summary>
    private float gravityMultAbility;
    /// <summary>
    /// Flips on each AntiGrav use, turning anti-gravity on and off in turn.
    /// </summary>
    private bool abilityToggle;

    //COMPONENTS
    [SerializeField] private Rigidbody rb;
    [SerializeField] private MeshFilter ballMesh;
    [SerializeField] private Renderer ballRend;
    /// <summary>
    /// FixedUpdate rescales any velocity above maxSpeed down to maxSpeed and keeps its direction,
    /// so Boost and Jump are capped too.
    /// </summary>
    [SerializeField] private SphereCollider ballCollider; public float maxSpeed = 50f;

    //AUDIO
    public AudioSource rollSFX;
    public AudioSource bounceSFX;
    public AudioSource magnetSFX;
    public AudioSource spinSFX;
    public float pinForce = 10f;
    public float bounceSFXMinVelocity = 1f;
    /// <summary>
    /// Bounce volume is clamped into x..y before bounceVolMult is applied, so any hit loud enough
    /// to play is at least x.
    /// </summary>
    public Vector2 bounceVolRange = new Vector2(0.05f, 0.7f);
    public float bounceVolMult = 1f;
    public float rollVolMult = 1f;
    public float rollPitch = 1f;
    /// <summary>
    /// Pitch added on top of rollPitch, scaled by speed normalized between 2 and 15.
    /// </summary>
    public float rollPitchRange = 0.1f;

    //SHADOW
    public ShadowScript shadowScript;
    /// <summary>
    /// Compared with shadowScript.distance after multiplying by the ball's X scale, so a larger
    /// ball counts as grounded from farther away.
    /// </summary>
    public float groundThreshold = 0.1f;
    /// <summary>
    /// Scaled by X scale like groundThreshold. It sets the range within which magnet and hover
    /// lanes take over gravity.
    /// </summary>
    public float groundThresholdMagnet = 1f;

    //BUOYANCY
    public float bouyancyMult = 1f;

    //ABILITIES
    public bool abilityActivated = true;
    /// <summary>
    /// Armed by JumpBlast. The next lane collision above bounceSFXMinVelocity explodes the pin set
    /// and clears it.
    /// </summary>
    private bool impactBlast;
    /// <summary>
    /// PinBlastCooldown holds this true for a short window after Boost. A pin hit inside that
    /// window explodes the pin set.
    /// </summary>
    private bool pinBlast;


    //BALL TURNING STUFF
    [Header("Ball Roll")]
    public Transform ballTransform;
    public Transform ballYRot;
    public float rotMagnitude = 1f;
    public float rotSpeed = 1f;
    public float spinSpeed = 1f;
    /// <summary>
    /// Roll rate target in degrees per physics step, equal to speed times rotMagnitude. currentRotX
    /// moves toward it by at most rotSpeed per second.
    /// </summary>
    public float rotTargetX;
    public float rotTargetY;
    public float currentRotX;
    private float currentRotY;

    //BALL SPIN STUFF
    [HideInInspector]
    public float spinInput;
    /// <summary>
    /// Sideways acceleration in camera space, kept within -10..10 by UpdateSpin.
    /// </summary>
    [SerializeField] private float targetSpin;
    [SerializeField] private float currentSpin;
    public float spinDecay = 10f;
    /// <summary>
    /// Remaining spin budget. Full spin input spends 25 per second. At zero, steering force stops
    /// and spin decays.
    /// </summary>
    public float moveAmount = 100f;
    /// <summary>
    /// Starting spin budget, saved by SetBallData.
    /// </summary>
    public float moveAmountMax;


    //GAME MANAGER
    private GameManager gm;

    //CAMERA GROUPS
    [Header("Camera Group")]
    public CinemachineTargetGroup targetGroup;

    //PARTICLE SYSTEMS
    [Header("Particle System")]
    [SerializeField] private ParticleSystem particlesSpin;
    [SerializeField] private ParticleSystem particlesFlame;
    [SerializeField] private ParticleSystem particlesSparkle;
    [SerializeField] private ParticleSystem particlesSparkle2;
    [SerializeField] private ParticleSystem particlesBoost;
    [SerializeField] private ParticleSystem particlesPop;
    [SerializeField] private ParticleSystem particlesSpore;
    [SerializeField] private GameObject fxMagnet;
    [SerializeField] private GameObject lensFlare;

    //CAMERA ROTATION
    private Vector3 lastCameraRot;
    /// <summary>
    /// Last direction passed to SetGravityTemp or SetGravityHard. Both skip all work when the same
    /// vector comes again, so force, camera tween and hover adjustment happen once per change.
    /// </summary>
    private Vector3 lastUpVec;
    /// <summary>
    /// True while a magnet or hover lane holds gravity. FixedUpdate uses it to restore downward
    /// gravity once, when the ball leaves that range.
    /// </summary>
    private bool tempGrav;

    [Header("Bouyancy")]
    public bool grounded;
    public bool antiGrav;
    public bool floating;
    /// <summary>
    /// World Y of the water surface, the depth scale for lift, and how strongly vertical speed
    /// reduces lift. FloatOnWater reads all three.
    /// </summary>
    public float waterLevel, floatHeight, bounceDamp;
    public float waterflowDamp = 0.5f;
    public float floatForceClamp = 100f;
    /// <summary>
    /// Water flow that a floating ball's velocity is eased toward.
    /// </summary>
    public Vector3 flowCurrent;

    //RAYCASTING
    private float magnetDist = Mathf.Infinity;
    private Vector3 magnetNormalAvg = Vector3.up;
    [Header("MagnetRaycast")]
    public Transform rayOrigin;
    public LayerMask magnetMask;
    public float rayOriginOffset = 0.3f;
    public float rayLedgeDetectOffset = 0.3f;
    public float rayLength = 10f;
    private string surfaceTag = "";

    [Header("Reset")]
    public GameObject resetFSM;
    public PlayMakerFSM rFSM;




    // Start is called before the first frame update
    void Start()
    {
        gm = GameManager.Instance;
        rb = GetComponent<Rigidbody>();
        camTransform = Camera.main.transform;
        GetComponent<ConstantForce>().force *= rb.mass;
        gm.currentBallGravityVec = Vector3.down;
        // gravityMult is positive, so the force points along the stored gravity direction;
        // SetGravity uses the same sign convention with t.up.
        gravityForce.force = Vector3.down * gravityMult * rb.mass;
        lastCameraRot = Vector3.up;
        // Cinemachine's world up follows ballGravityRot, so tweening that transform in the
        // SwitchCamera methods tilts the cameras along with gravity.
        gm.cameraBrain.m_WorldUpOverride = ballGravityRot;
    }

    // Update is called once per frame
    void Update()
    {
        //Ball Inputs
        if(gm.currentState == GameState.BallThrown)
        {
            // Pressing reset enables the reset state machine object, but not during the tutorial.
            if (gm.characterActions.ResetLane.WasPressed && !gm.tutorialActive)
            {
                resetFSM.SetActive(true);

            }
            if (gm.characterActions.ResetLane.WasReleased)
            {
                // Release is handled even when the tutorial blocked the press. It sends the state
                // machine its event and zeroes rumble.
                rFSM.SendEvent("_EXT01");
                if (gm.currentState != GameState.Nursery)
                {
                    gm.DoRumbleSet(0);
                }
            }
        }
        // Abilities stay usable in EndReached as well as while thrown.
        if(gm.currentState == GameState.BallThrown || gm.currentState == GameState.EndReached)
        {
            //Ability Input
            if (gm.characterActions.ActivateAbility.WasPressed)
            {
                if (abilityActivated == false)
                {
                    UseAbility();
                    // A single-use ability stays locked for the rest of the throw. Other abilities
                    // start AbilityCooldown, which unlocks after ballData.AbilityCooldown seconds
                    // unless the end has been reached by then.
                    if (ballData.AbilitySingleUse)
                    {
                        abilityActivated = true;
                    }
                    else
                    {
                        StartCoroutine(AbilityCooldown());
                    }
                }
            }
        }

        
    }

    /// <summary>
    /// Order matters here. Speed is capped first, so audio, rotation and spin read the capped
    /// velocity. The gravity swap happens before buoyancy and the anti-gravity push, which both
    /// read gravityForce.
    /// </summary>
    private void FixedUpdate()
    {
        //Max Speed
        if (rb.velocity.magnitude > maxSpeed)
        {
            rb.velocity = rb.velocity.normalized * maxSpeed;
        }


        //Roll SFX volume and pitch get faster with speed
        rollSFX.pitch = rollPitch + NormalizeValue.Normalize(rb.velocity.magnitude, 2f, 15f) * rollPitchRange;
        // Pitch tracks speed at all times, but volume only while grounded. For example, a
        // threshold of 0.1 with scale 3 lets the shadow distance reach 0.3.
        if (shadowScript.distance < groundThreshold * transform.localScale.x)
        {
            float vol = NormalizeValue.Normalize(rb.velocity.magnitude, 0f, 30f);
            rollSFX.volume = vol * rollVolMult;
            grounded = true;
        }
        else
        {
            // Fades volume by 0.1 per physics step.
            rollSFX.volume = Mathf.MoveTowards(rollSFX.volume, 0, 0.1f);
            grounded = false;
        }

        //Can Move/Turn the ball
            UpdateRotation();
            UpdateSpin();
        // Within magnet range of a surface tagged LaneMagnet or LaneHover, gravity is pointed into
        // that surface along the negative of the hit normal.
        if(shadowScript.distance < groundThresholdMagnet * transform.localScale.x && (shadowScript.surfaceTag == "LaneMagnet" || shadowScript.surfaceTag == "LaneHover"))
        {
                SetGravityTemp(-shadowScript.hit.normal);
                tempGrav = true;
                // Sound, effect and constant rumble start once, on entry, not every step.
                if (!magnetSFX.isPlaying)
                {
                    magnetSFX.Play();
                    fxMagnet.SetActive(true);
                    if (gm.currentState != GameState.Nursery)
                    {
                        gm.DoRumbleConstant(1f, 0.01f, 0.4f);
                    }
                }
                
        }
        else
        {
            // Leaving the magnet range restores downward gravity only once. Clearing tempGrav
            // stops this from repeating on every later step.
            if (tempGrav)
            {
                SetGravityHard(-Vector3.up);
                tempGrav = false;
                if (magnetSFX.isPlaying)
                {
                    magnetSFX.Stop();
                    fxMagnet.SetActive(false);
                    if (gm.currentState != GameState.Nursery)
                    {
                        gm.DoRumble(0.3f, 0.05f);
                    }
                }
            }
        }
        
        // floating is set from outside this class. When the ball is not floating, the underwater
        // camera flag is cleared here.
        if (floating == true)
        {
            FloatOnWater();
        }
        else
        {
            if (gm.camUnderwater == true)
            {
                gm.camUnderwater = false;
            }
        }
        // The cinematic camera is optional. Priority 16 beats the 15 used by ToggleBallCam, so it
        // takes over while gm.cinematicView is on.
        if (vCamCinematic)
        {
            if (gm.cinematicView == false)
            {
                vCamCinematic.Priority = 0;
            }
            else
            {
                vCamCinematic.Priority = 16;
            }
        }
        // Anti-gravity adds the negative gravity force times gravityMultAbility. For example, 0.5
        // halves gravity and 1 cancels it.
        if(gravityMultAbility != 0)
        {
            rb.AddForce(-gravityForce.force * gravityMultAbility);
        }
    }

    /// <summary>
    /// upVec here is the direction of pull: FixedUpdate passes the negative surface normal. The
    /// force uses the surface's magnet strength, and the camera pivot gets -upVec as its up.
    /// </summary>
    private void SetGravityTemp(Vector3 upVec)
    {
        if(upVec != lastUpVec)
        {
            gm.currentBallGravityVec = upVec;
            gravityForce.force = shadowScript.surfaceMagnetStrength * rb.mass * upVec;
            lastUpVec = upVec;
            SwitchCameraTemp(-upVec);
            // On hover lanes, velocity is flattened onto the surface plane and its speed raised by
            // 1%. For example, 10 units/s at an angle to the lane becomes 10.1 along it. Velocity
            // straight into the surface projects to zero.
            if (shadowScript.surfaceTag == "LaneHover")
            {
                Debug.Log("HoverLane");
                float velocity = rb.velocity.magnitude;
                rb.velocity = Vector3.ProjectOnPlane(rb.velocity, upVec).normalized * velocity * 1.01f;
                
            }
        }
    }
    /// <summary>
    /// Same force update as SetGravityTemp but without the hover adjustment. It passes -upVec to
    /// SwitchCameraHard instead.
    /// </summary>
    private void SetGravityHard(Vector3 upVec)
    {
        if (upVec != lastUpVec)
        {
            gm.currentBallGravityVec = upVec;
            gravityForce.force = shadowScript.surfaceMagnetStrength * rb.mass * upVec;
            lastUpVec = upVec;
            SwitchCameraHard(-upVec);
        }
    }

///COLLISION DETECTION////////////////////////////////////////////////////
////////////////////////////////////////////////////////////////////////
    private void OnCollisionEnter(Collision col)
    {
        float impactVelocity;
        Vector3 velo = rb.velocity;
        impactVelocity = velo.magnitude;
        // A pin hit above speed 1 pushes the pin from the ball's center toward the contact point,
        // as an acceleration of pinForce times speed. For example, pinForce 10 at speed 8 gives 80
        // for that step.
        if (col.gameObject.CompareTag("Pin"))
        {
            if (impactVelocity > 1)
            {
                Vector3 dir = col.contacts[0].point - transform.position;
                col.gameObject.GetComponent<Rigidbody>().AddForce(dir.normalized * pinForce * impactVelocity, ForceMode.Acceleration);
                // The Boost pin-blast window is spent on the first pin hit inside it.
                if (pinBlast)
                {
                    gm.laneManager.pinSetScript.ExplodePins(60f, transform.position, 1f);
                    gm.GetPoolShockwave(transform.position, col.contacts[0].normal);
                    pinBlast = false;
                }
                if (gm.currentState != GameState.Nursery)
                {
                    gm.DoRumble(1 * impactVelocity, 0.1f);
                }
                
            }
        }
        // The bounce check uses the relative velocity of the collision, not the ball's own
        // velocity.
        velo = col.relativeVelocity;
        if (velo.magnitude > bounceSFXMinVelocity)
        {
            // Only lane hits play the bounce. Their horizontal parts are halved first, so relative
            // velocity (10, 3, 0) becomes (5, 3, 0), with a magnitude of about 5.83.
            if (col.gameObject.CompareTag("Lane"))
            {
                //Kind of hack to make lane bounces not too boomy
                Vector3 velocity = new Vector3(col.relativeVelocity.x * 0.5f, col.relativeVelocity.y, col.relativeVelocity.z * 0.5f);

                PlayBounceSFX(velocity.magnitude);
                // A lane hit fired by a JumpBlast explodes the pins with a larger force and radius
                // than the pin blast. It fires once and then disarms.
                if (impactBlast)
                {
                    gm.laneManager.pinSetScript.ExplodePins(80f, transform.position, 5f);
                    gm.GetPoolShockwave(transform.position, col.contacts[0].normal);
                    impactBlast = false;
                }
            }
        }
    }


////////////////////////////////////////////////////////////////////////
/////BALL MOVEMENT//////////////////////////////////////////////////////
    private void UpdateRotation()
    {
        //Calculate ball rotation based on travel direction
        rotTargetX = rb.velocity.magnitude * rotMagnitude;
        // Limits how fast the roll rate changes. Called from FixedUpdate, Time.deltaTime here is
        // the physics step.
        currentRotX = Mathf.MoveTowards(currentRotX, rotTargetX, rotSpeed * Time.deltaTime);

        // Rolls the mesh by currentRotX degrees about its local X axis on each call, so faster
        // balls turn faster.
        ballTransform.Rotate(new Vector3(currentRotX, 0f, 0f), Space.Self);
        
        Vector3 v = rb.velocity;
        Quaternion rot;
        // Below a speed of 0.01 there is no reliable direction to look along, so the current
        // heading is kept.
        if (v.magnitude > 0.01f)
        {
            // ballYRot faces the travel direction, with ballGravityRot's up as its up. Boost
            // pushes along this facing.
            rot = Quaternion.LookRotation(v, ballGravityRot.up);
        }
        else
        {
            rot = ballYRot.rotation;
        }
        ballYRot.rotation = rot;

    }

    public void UpdateSpin()
    {
        //Use your saved amount of spin to make rolling more Magnus-like
        if (moveAmount > 0)
        {
            // Spin builds faster at higher speed. For example, spinInput 1, spinSpeed 0.5 and
            // speed 4 add 2 per step, reaching the clamp of 10 within five steps.
            targetSpin += spinInput * spinSpeed * rb.velocity.magnitude;
            targetSpin = Mathf.Clamp(targetSpin, -10, 10);
            //Spin Move Amount Decay
            moveAmount -= Mathf.Abs(spinInput) * Time.deltaTime * 25;
            moveAmount = Mathf.Clamp(moveAmount, 0, Mathf.Infinity);
            // The force is applied every step while budget remains, even with no input. A decaying
            // targetSpin keeps curving the ball until it reaches zero. Acceleration mode ignores
            // mass.
            currentSpin = targetSpin;
            rb.AddForce(camTransform.TransformDirection(new Vector3(currentSpin, 0f, 0f)), ForceMode.Acceleration);
            //If Spinning:
            if (spinInput > 0)
            {
                // The spin particles are pointed by the sign of the input: +90 degrees for
                // positive, -90 for negative.
                particlesSpin.Play();
                particlesSpin.transform.localEulerAngles = new Vector3(90, 0, 0);
                if (!spinSFX.isPlaying)
                {
                    spinSFX.Play();
                }
            }
            if (spinInput < 0)
            {
                particlesSpin.Play();
                particlesSpin.transform.localEulerAngles = new Vector3(-90, 0, 0);
                if (!spinSFX.isPlaying)
                {
                    spinSFX.Play();
                }
            }
        }
        //Return to Straight if inputs stop
        if (spinInput == 0 || moveAmount <= 0)
        {
            targetSpin = Mathf.MoveTowards(targetSpin, 0, spinDecay * Time.deltaTime);
            particlesSpin.Stop();
            spinSFX.Stop();
        }
    }

/////////////BALL INIT////////////////////////////////////////////////

    public void SetBallData(BowlingBallScriptableObject bowlingBallData)
    {
        //Visuals
        ballData = bowlingBallData;
        // Copies the asset's look, size, mass, audio, mechanics and ability onto the ball's
        // components.
        ballMesh.mesh = bowlingBallData.BallModel;
        ballRend.material = bowlingBallData.BallMaterial;
        // Scale also stretches the ground and magnet ranges in FixedUpdate, which multiply by
        // localScale.x.
        transform.localScale = bowlingBallData.BallScale;
        ballCollider.material = bowlingBallData.BallPhysicsMat;
        // Mass feeds later gravity forces, which the SetGravity methods scale by rb.mass.
        rb.mass = bowlingBallData.BallWeight;
        spinSpeed = bowlingBallData.SpinSpeed;
        //SFX
        rollSFX.clip = bowlingBallData.SFXRoll;
        rollVolMult = bowlingBallData.RollVolume;
        rollPitch = bowlingBallData.RollPitch;
        rollPitchRange = bowlingBallData.RollPitchRange;
        bounceSFX.clip = bowlingBallData.SFXBounce;
        bounceSFX.pitch = bowlingBallData.BouncePitch;
        //Game Mechanics
        pinForce = bowlingBallData.PinForce;
        moveAmount = bowlingBallData.MoveAmount;
        bouyancyMult = bowlingBallData.BouyancyMult;
        moveAmountMax = moveAmount;

        ability = bowlingBallData.AbilityType;
        //CHECK IF BALL USES HOLE MATERIAL
        if (bowlingBallData.UseHoleMaterial == false)
        {

            ballRend.materials = new Material[]
    {
                    ballRend.material
    };
        }
        else
        {
            ballRend.materials = new Material[]
    {
                    ballRend.material,
                    bowlingBallData.HoleMaterial
    };
        }

        //Fount Bristlecone Leftover from horrific Paths of Burden hack
        if (bowlingBallData.BallName == "Standard" || bowlingBallData.BallName == "Default")
        {
            // This can run before Start has cached the GameManager, so the reference is fetched
            // here if it is still empty.
            if(!gm)
            {
                gm = GameManager.Instance;
            }
            // Balls named Standard or Default take the default skin. Each audio override applies
            // only when the skin provides that clip.
            if (gm.defaultSkin.BounceClip != null)
            {
                bounceSFX.clip = gm.defaultSkin.BounceClip;
                bounceSFX.pitch = gm.defaultSkin.BouncePitch;
                bounceVolMult = gm.defaultSkin.BounceVolume;
            }
            if (gm.defaultSkin.RollClip != null)
            {
                rollSFX.clip = gm.defaultSkin.RollClip;
                rollPitch = gm.defaultSkin.RollPitch;
                rollVolMult = gm.defaultSkin.RollVolume;
            }
            // A skin prefab replaces the look: the base renderer is hidden and the prefab is
            // parented under its transform.
            if (gm.defaultSkin.Prefab != null)
            {
                ballRend.enabled = false;
                GameObject g = Instantiate(gm.defaultSkin.Prefab, ballRend.transform);
            }
            else { 
            // Otherwise the skin mesh and material go in slot 0, with the hole material in slot 1
            // whatever UseHoleMaterial says. The property block then changes material index 0
            // only.
            ballMesh.mesh = gm.defaultSkin.BallModel;
            ballRend.materials = new Material[]
            {
                gm.defaultSkin.BallMaterial,
                bowlingBallData.HoleMaterial
            };
            MaterialPropertyBlock block = new MaterialPropertyBlock();
            ballRend.GetPropertyBlock(block, 0);
            Debug.Log("Set Texture: " + gm.defaultSkin.BallTexture.name);
            block.SetTexture("_MainTex", gm.defaultSkin.BallTexture);
            block.SetColor("_MainColor", gm.defaultSkin.MainColor);
            // Reflection and emission are optional and are set only when the skin has those maps.
            if (gm.defaultSkin.ReflectionMap != null)
            {
                block.SetTexture("_ReflectionTexture", gm.defaultSkin.ReflectionMap);
            }
            if (gm.defaultSkin.EmissionMap != null)
            {
                block.SetTexture("_EmissionTexture", gm.defaultSkin.EmissionMap);
                block.SetColor("_EmissionColor", gm.defaultSkin.EmissionColor);
            }
            ballRend.SetPropertyBlock(block, 0);
        }
        }
        // Roll audio starts here and keeps playing. FixedUpdate changes only its volume and pitch.
        rollSFX.Play();
    }

    /// <summary>
    /// Matches the one-argument version, but the default-skin branch takes its mesh, material and
    /// textures from ballSkin and keeps the audio from the ball data. The prefab check still reads
    /// gm.defaultSkin.
    /// </summary>
    public void SetBallData(BowlingBallScriptableObject bowlingBallData, SkinScriptableObject ballSkin)
    {
        //Visuals
        ballData = bowlingBallData;
        ballMesh.mesh = bowlingBallData.BallModel;
        ballRend.material = bowlingBallData.BallMaterial;
        transform.localScale = bowlingBallData.BallScale;
        ballCollider.material = bowlingBallData.BallPhysicsMat;
        rb.mass = bowlingBallData.BallWeight;
        spinSpeed = bowlingBallData.SpinSpeed;
        //SFX
        rollSFX.clip = bowlingBallData.SFXRoll;
        rollVolMult = bowlingBallData.RollVolume;
        rollPitch = bowlingBallData.RollPitch;
        rollPitchRange = bowlingBallData.RollPitchRange;
        bounceSFX.clip = bowlingBallData.SFXBounce;
        bounceSFX.pitch = bowlingBallData.BouncePitch;
        //Game Mechanics
        pinForce = bowlingBallData.PinForce;
        moveAmount = bowlingBallData.MoveAmount;
        bouyancyMult = bowlingBallData.BouyancyMult;
        moveAmountMax = moveAmount;

        ability = bowlingBallData.AbilityType;
        //CHECK IF BALL USES HOLE MATERIAL
        if (bowlingBallData.UseHoleMaterial == false)
        {

            ballRend.materials = new Material[]
    {
                    ballRend.material
    };
        }
        else
        {
            ballRend.materials = new Material[]
    {
                    ballRend.material,
                    bowlingBallData.HoleMaterial
    };
        }

        //Fount Bristlecone Leftover from horrific Paths of Burden hack
        if (bowlingBallData.BallName == "Standard" || bowlingBallData.BallName == "Default")
        {
            if (!gm)
            {
                gm = GameManager.Instance;
            }
            if (gm.defaultSkin.Prefab != null)
            {
                ballRend.enabled = false;
                GameObject g = Instantiate(gm.defaultSkin.Prefab, ballRend.transform);
            }
            else
            {
                ballMesh.mesh = ballSkin.BallModel;
                ballRend.materials = new Material[]
                {
                ballSkin.BallMaterial,
                bowlingBallData.HoleMaterial
                };
                MaterialPropertyBlock block = new MaterialPropertyBlock();
                ballRend.GetPropertyBlock(block, 0);
                Debug.Log("Set Texture: " + ballSkin.BallTexture.name);
                block.SetTexture("_MainTex", ballSkin.BallTexture);
                block.SetColor("_MainColor", ballSkin.MainColor);
                if (ballSkin.ReflectionMap != null)
                {
                    block.SetTexture("_ReflectionTexture", ballSkin.ReflectionMap);
                }
                if (ballSkin.EmissionMap != null)
                {
                    block.SetTexture("_EmissionTexture", ballSkin.EmissionMap);
                    block.SetColor("_EmissionColor", ballSkin.EmissionColor);
                }
                ballRend.SetPropertyBlock(block, 0);
            }
        }
        rollSFX.Play();
    }

    public void PlayBounceSFX(float hitVelocity)
    {
        // Hit speed normalized between 0 and 30 drives both the rumble strength and the volume.
        float velocity = NormalizeValue.Normalize(hitVelocity, 0f, 30f);
        if (gm.currentState != GameState.Nursery)
        {
            gm.DoRumble(1f * velocity, 0.075f);
        }
        // With the default range 0.05..0.7, a hit normalized to 0.9 plays at 0.7 and one at 0.01
        // plays at 0.05, before bounceVolMult.
        bounceSFX.volume = Mathf.Clamp(velocity, bounceVolRange.x, bounceVolRange.y) * bounceVolMult;
        bounceSFX.Play();
    }

    /// <summary>
    /// Priority 15 against 0 picks the live camera. true shows the ball-look camera.
    /// </summary>
    public void ToggleBallCam(bool b)
    {
        if (b == true)
        {
            vCam.Priority = 0;
            vCamBallLook.Priority = 15;
        }
        else
        {
            vCam.Priority = 15;
            vCamBallLook.Priority = 0;
        }
    }


    //////ABILITIES//////////////////////////////////////////
    public void UseAbility()
    {
        switch (ability)
        {
            case BallAbilityType.Jump:

                Jump();
                break;
            case BallAbilityType.Boost:
                Boost();
                break;
            case BallAbilityType.Explode:
                // Explode waits through a countdown first. AbilityCooldown is truncated to whole
                // seconds, so 2.7 gives two beats, and 0 or less explodes at once.
                StartCoroutine(ExplodeTimer((int)ballData.AbilityCooldown));
                break;
            case BallAbilityType.Grow:
                Grow();
                break;
            case BallAbilityType.Gravity:
                AntiGrav();
                break;
            case BallAbilityType.JumpBlast:
                JumpBlast();
                break;
                
        }
    }

    /// <summary>
    /// Starts the particle system for the given type. AntiGrav uses this path for Sparkle2.
    /// </summary>
    public void PlayFX(BallFXType fxType)
    {
        switch (fxType)
        {
            case BallFXType.Flame:
                particlesFlame.Play();
                break;
            case BallFXType.Sparkle:
                particlesSparkle.Play();
                break;
            case BallFXType.Sparkle2:
                particlesSparkle2.Play();
                break;
            case BallFXType.Boost:
                particlesBoost.Play();
                break;
            case BallFXType.Spore:
                particlesSpore.Play();
                break;
        }
    }

    //Ability Functions
    private void Jump()
    {
        //Multiply by -gravity orientation
        rb.AddForce(-gm.currentBallGravityVec * ballData.AbilityPower, ForceMode.VelocityChange);
        gm.audioManager.PlayPositioned(ballData.SFXAbility, transform.position, ballData.AbilityVol, ballData.AbilityPitch);
        particlesSparkle.Play();
        gm.DoRumble(0.5f, 0.25f);

    }
    private void JumpBlast()
    {
        // Same upward velocity change as Jump, away from the stored gravity direction, so it also
        // works on walls and ceilings. It then arms impactBlast for the next lane hit.
        rb.AddForce(-gm.currentBallGravityVec * ballData.AbilityPower, ForceMode.VelocityChange);
        gm.audioManager.PlayPositioned(ballData.SFXAbility, transform.position, ballData.AbilityVol, ballData.AbilityPitch);
        particlesSparkle.Play();
        impactBlast = true;
        gm.DoRumble(0.5f, 0.25f);
    }
    private void Boost()
    {
        // Adds AbilityPower directly to velocity along the travel facing. It then opens a
        // 0.35-second window in which a pin hit explodes the pins.
        rb.AddForce(ballYRot.forward * ballData.AbilityPower, ForceMode.VelocityChange);
        gm.audioManager.PlayPositioned(ballData.SFXAbility, transform.position, ballData.AbilityVol, ballData.AbilityPitch);
        particlesBoost.Play();
        lensFlare.SetActive(true);
        gm.DoRumble(0.5f, 0.5f);
        StartCoroutine(PinBlastCooldown(0.35f));
    }
    private void Explode()
    {
        // Ends the ball's part in the throw. It explodes the pins and reports the end reached. It
        // then freezes the ball and turns off its collider, audio, gravity pivot and shadow.
        gm.laneManager.pinSetScript.ExplodePins(500, transform.position, ballData.AbilityPower);
        gm.audioManager.PlayPositioned(ballData.SFXAbility, transform.position, ballData.AbilityVol, ballData.AbilityPitch);
        gm.GetPoolExplosion(transform.position);
        gm.turnFlowFSM.SendEvent("EndReached"); //If a ball explodes, it counts as an End Reach and switches to post-turn cameras
        rb.isKinematic = true;
        ballCollider.enabled = false;
        rollSFX.Stop();
        spinSFX.Stop();
        ballGravityRot.gameObject.SetActive(false);
        shadowScript.gameObject.SetActive(false);
        lensFlare.SetActive(true);
        gm.DoRumble(1, 2);
    }
    IEnumerator ExplodeTimer(int seconds)
    {
        // Plays the second ability sound once per remaining second, then explodes.
        for (int i = seconds; i > 0; i--)
        {
            gm.audioManager.PlayPositioned(ballData.SFXAbility2, transform.position, ballData.AbilityVol2, ballData.AbilityPitch2);
            yield return new WaitForSeconds(1);
        }
        Explode();
        yield return null;
    }
    private void Grow()
    {
        // Tweens the scale uniformly to AbilityPower over 0.5 s. Larger scale also widens the
        // grounded and magnet ranges.
        transform.DOScale(ballData.AbilityPower, 0.5f);
        gm.audioManager.PlayPositioned(ballData.SFXAbility, transform.position, ballData.AbilityVol, ballData.AbilityPitch);
        particlesSparkle.Play();
    }

    private void AntiGrav()
    {
        // Each use toggles, and the off sound plays 0.2 lower in pitch. When on, AbilityPower 1.5
        // leaves a net pull of half gravity pointing away from the gravity direction.
        abilityToggle = !abilityToggle;
        if (abilityToggle == true)
        {
            gm.audioManager.PlayPositioned(ballData.SFXAbility, transform.position, ballData.AbilityVol, ballData.AbilityPitch);
        }
        else
        {
            gm.audioManager.PlayPositioned(ballData.SFXAbility, transform.position, ballData.AbilityVol, ballData.AbilityPitch - 0.2f);
        }
        if (abilityToggle == true)
        {
            gravityMultAbility = ballData.AbilityPower;
            PlayFX(BallFXType.Sparkle2);
            lensFlare.SetActive(true);
        }
        else
        {
            gravityMultAbility = 0;
        }
    }

/////RELATIVE GRAVITY/CAMERA ORIENTATION/////////////////
///
    public void SwitchCameraDirection(Transform t)
    {
        // Keeps the ball's forward and takes -t.up as up, tweened over 0.5 s. The rotation is
        // stored in lastCameraRot.
        Quaternion rot = Quaternion.LookRotation(transform.forward, -t.up);
        ballGravityRot.DORotateQuaternion(rot, 0.5f).SetEase(Ease.Linear);
        lastCameraRot = rot.eulerAngles;
        Debug.Log("Switch Cam Direction: " + t);
    }
    public void SwitchCameraTemp(Transform t)
    {
        // Stops any tween running on ballGravityRot before this one starts.
        ballGravityRot.DOKill();
        Quaternion rot = Quaternion.LookRotation(transform.forward, -t.up);
        ballGravityRot.DORotateQuaternion(rot, 0.5f).SetEase(Ease.Linear);
    }
    public void SwitchCameraTemp(Vector3 v)
    {
        // Uses the travel heading as forward and v as up, over 0.6 s.
        Quaternion rot = Quaternion.LookRotation(ballYRot.forward, v);
        ballGravityRot.DORotateQuaternion(rot, 0.6f).SetEase(Ease.Linear);
    }
    public void SwitchCameraHard(Vector3 v)
    {
        // Tweens ballGravityRot's Euler angles to v over 0.6 s.
        ballGravityRot.DORotate(v, 0.6f).SetEase(Ease.Linear);
    }

    /// <summary>
    /// Gravity follows t.up at gravityMult times mass, and the camera pivot is tilted with -t.up as
    /// its up.
    /// </summary>
    public void SetGravity(Transform t)
    {
        gm.currentBallGravityVec = t.up;
        gravityForce.force = gravityMult * rb.mass * t.up;
        SwitchCameraDirection(t);
    }

    /// <summary>
    /// Locks the ability for the cooldown. If the end has been reached by then, it stays locked.
    /// </summary>
    IEnumerator AbilityCooldown()
    {
        abilityActivated = true;
        yield return new WaitForSeconds(ballData.AbilityCooldown);
        if (gm.currentState == GameState.EndReached)
        {
            yield break;
        }
        else
        {
            abilityActivated = false;
        }
        yield return null;
    }
    IEnumerator AbilityCooldown(float time)
    {
        // Locks the ability for the given time, then unlocks it.
        abilityActivated = true;
        yield return new WaitForSeconds(time);
        if (gm.currentState == GameState.ResetReady)
        {
            yield return null;
        }
        abilityActivated = false;
        yield return null;
    }
    IEnumerator PinBlastCooldown(float time)
    {
        // Opens the pin-blast window for the given time. OnCollisionEnter may close it sooner.
        pinBlast = true;
        yield return new WaitForSeconds(time);
        pinBlast = false;
        yield return null;
    }

///BOUYANCY & FLOATING/////////////////////////////
    void FloatOnWater()
    {
        // Depth below waterLevel, clamped to -1..1, drives lift. For example, depth 0.5,
        // floatHeight 1 and weight 2 give (1 + 0.5) * 100 / 2 = 75.
        if(antiGrav == false)
        {
            Vector3 actionPoint = transform.position;
            //invert the heightdifferences so we get a positive value
            float height = Mathf.Clamp(waterLevel - actionPoint.y, -1, 1);

            float floatForce = (1 + height / floatHeight) * 100 / ballData.BallWeight;
            if (floatForce > 0f)
            {
                // Lift points against gravity, which already includes mass. Upward speed times
                // bounceDamp reduces it, and bouyancyMult scales it.
                Vector3 buoyancy = -gravityForce.force * (floatForce - rb.velocity.y * bounceDamp) * bouyancyMult;
                rb.AddForce(buoyancy);
                // Velocity eases toward itself plus the current, capped at the current's speed, so
                // a floating ball tends toward the flow speed.
                rb.velocity = Vector3.Lerp(rb.velocity, Vector3.ClampMagnitude(rb.velocity + flowCurrent, flowCurrent.magnitude), waterflowDamp * Time.deltaTime);
            }
            // The underwater flag follows the camera brain's height against waterLevel.
            if(gm.cameraBrain.transform.position.y < waterLevel)
            {
                gm.camUnderwater = true;
            }
            else
            {
                gm.camUnderwater = false;
            }
        }
        else
        {
            // With antiGrav set, no lift is applied and only the current acts.
            rb.velocity = Vector3.Lerp(rb.velocity, Vector3.ClampMagnitude(rb.velocity + flowCurrent, flowCurrent.magnitude), waterflowDamp * Time.deltaTime);
        }
    }

    public void ToggleGravity(bool val)
    {
        // true clears the cancel factor, giving normal gravity. false sets 1, which fully cancels
        // gravity in FixedUpdate. Either way abilityToggle is left unchanged.
        if (val)
        {
            gravityMultAbility = 0;
        }
        else
        {
            gravityMultAbility = 1;
        }
    }

    public void ResetBall()
    {
        // Hands the reset to GameManager, then freezes physics and hides the gravity pivot.
        gm.ResetThrow();
        rb.isKinematic = true;
        ballGravityRot.gameObject.SetActive(false);
        gm.DoRumble(1, 0.5f);
    }

    
}

/// <summary>
/// Effects PlayFX can start, one particle system each.
/// </summary>
public enum BallFXType {
    Flame,
    Sparkle,
    Sparkle2,
    Boost,
    Spore
}
