/*
 * An asset holding a ball skin: mesh, texture, material, optional reflection and emission maps
 * with colours, an optional prefab, and bounce and roll sounds with their volume and pitch. It is
 * created from the asset menu, filled in the inspector and exposed only through read-only
 * properties.
 */
using UnityEngine;
[CreateAssetMenu(fileName = "New SkinData", menuName = "Skin Data", order = 54)]

    public class SkinScriptableObject : ScriptableObject
    {
        #region Fields
        [SerializeField] string nameOverride;
        [SerializeField] Mesh ballModel;
        [SerializeField] Texture ballTexture;
        [SerializeField] Material ballMaterial;
        [SerializeField, Header("Optional Textures")] Texture refMap;
        [SerializeField] Texture emissionMap; 
        [SerializeField] Color mainColor = Color.white;
        /// <summary>
        /// The preview applies the emission colour only when an emission map is set.
        /// </summary>
        [SerializeField] Color emissionColor = Color.black;
        /// <summary>
        /// When set, the preview instantiates this prefab instead of applying the mesh, materials
        /// and textures.
        /// </summary>
        [SerializeField] GameObject prefab;
        [SerializeField, Header("SFX")] AudioClip bounceClip;
        [SerializeField] float bounceVolume = 1f;
        [SerializeField] float bouncePitch = 1f;
        [SerializeField] AudioClip rollClip;
        [SerializeField] float rollVolume = 1f;
        [SerializeField] float rollPitch = 1f;
        #endregion
        #region Properties
        public string NameOverride => nameOverride;
        public Mesh BallModel => ballModel;
        public Texture BallTexture => ballTexture;
        public Material BallMaterial => ballMaterial;
        public Texture ReflectionMap => refMap;
        public Texture EmissionMap => emissionMap;
        public Color EmissionColor => emissionColor;
        public Color MainColor => mainColor;
        public GameObject Prefab => prefab;
        public AudioClip BounceClip => bounceClip;
        public float BouncePitch => bouncePitch;
        public float BounceVolume => bounceVolume;
        public AudioClip RollClip => rollClip;
        public float RollPitch => rollPitch;
        public float RollVolume => rollVolume;
        #endregion
    }
