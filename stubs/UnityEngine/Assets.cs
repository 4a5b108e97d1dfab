// Stand-ins for Unity's asset types (Material, Mesh, Texture, Texture2D, RenderTexture, Sprite)
// and MeshFilter. They hold no data; `new` makes a blank placeholder the host can hand to the game.
namespace UnityEngine {
    public class Material : Object {
        public Material() { }

        public Material(Material source) {
            if (source != null) name = source.name;
        }
    }

    public class Mesh : Object { }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class RenderTexture : Texture { }

    public class Sprite : Object { }

    public class MeshFilter : Component {
        // Unity gives the filter its own copy of a shared mesh when `mesh` is read; a stand-in
        // mesh has no data, so the assigned one is returned as is.
        public Mesh mesh;
    }
}
