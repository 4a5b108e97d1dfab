// Stand-in for Unity's Renderer family: nothing is drawn. Materials follow Unity's rules
// (reading material/materials gives this renderer its own copies; materials returns a new
// array), and property blocks are kept per renderer and per material index and copied in
// and out by Get/SetPropertyBlock.
using System.Collections.Generic;

namespace UnityEngine {
    public class Renderer : Component {
        Material[] _materials = new Material[0];
        bool[] _owned = new bool[0];
        // Property blocks by material index; -1 is the whole-renderer block.
        readonly Dictionary<int, Dictionary<string, object>> _blocks = new Dictionary<int, Dictionary<string, object>>();

        public bool enabled { get; set; } = true;

        public Material sharedMaterial {
            get => _materials.Length > 0 ? _materials[0] : null;
            set => SetSlot0(value);
        }

        public Material[] sharedMaterials {
            get => (Material[])_materials.Clone();
            set {
                _materials = value == null ? new Material[0] : (Material[])value.Clone();
                _owned = new bool[_materials.Length];
            }
        }

        public Material material {
            get {
                if (_materials.Length == 0) return null;
                MakeOwned(0);
                return _materials[0];
            }
            set => SetSlot0(value);
        }

        public Material[] materials {
            get {
                for (int i = 0; i < _materials.Length; i++) MakeOwned(i);
                return (Material[])_materials.Clone();
            }
            set => sharedMaterials = value;
        }

        void SetSlot0(Material value) {
            if (_materials.Length == 0) {
                _materials = new Material[1];
                _owned = new bool[1];
            }
            _materials[0] = value;
            _owned[0] = false;
        }

        // Reading material(s) gives the renderer its own copy of each shared material, once.
        void MakeOwned(int i) {
            if (_owned[i] || _materials[i] == null) return;
            Material copy = new Material(_materials[i]);
            copy.name = _materials[i].name + " (Instance)";
            _materials[i] = copy;
            _owned[i] = true;
        }

        public void GetPropertyBlock(MaterialPropertyBlock properties) => GetBlock(properties, -1);
        public void GetPropertyBlock(MaterialPropertyBlock properties, int materialIndex) => GetBlock(properties, materialIndex);
        public void SetPropertyBlock(MaterialPropertyBlock properties) => SetBlock(properties, -1);
        public void SetPropertyBlock(MaterialPropertyBlock properties, int materialIndex) => SetBlock(properties, materialIndex);

        void GetBlock(MaterialPropertyBlock properties, int index) {
            _blocks.TryGetValue(index, out Dictionary<string, object> stored);
            properties.CopyFrom(stored);
        }

        void SetBlock(MaterialPropertyBlock properties, int index) {
            if (properties == null) _blocks.Remove(index);
            else _blocks[index] = properties.Snapshot();
        }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer {
        /// <summary>
        /// Always two points: Unity lets positionCount resize this array, but this stub has no
        /// positionCount, so SetPosition with any index other than 0 or 1 only logs an error.
        /// </summary>
        Vector3[] _positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) {
            if (index < 0 || index >= _positions.Length) {
                Debug.LogError("LineRenderer.SetPosition index " + index + " out of bounds");
                return;
            }
            _positions[index] = position;
        }

        public Vector3 GetPosition(int index) => _positions[index];
    }

    // Unity's per-renderer material overrides; values are kept by property name.
    public class MaterialPropertyBlock {
        Dictionary<string, object> _values = new Dictionary<string, object>();

        public void SetColor(string name, Color value) => _values[name] = value;
        public void SetTexture(string name, Texture value) => _values[name] = value;
        public void SetVector(string name, Vector4 value) => _values[name] = value;

        public Color GetColor(string name) => _values.TryGetValue(name, out object v) && v is Color c ? c : default;
        public Texture GetTexture(string name) => _values.TryGetValue(name, out object v) ? v as Texture : null;
        public Vector4 GetVector(string name) => _values.TryGetValue(name, out object v) && v is Vector4 c ? c : default;

        internal void CopyFrom(Dictionary<string, object> values) {
            _values = values == null ? new Dictionary<string, object>() : new Dictionary<string, object>(values);
        }

        internal Dictionary<string, object> Snapshot() => new Dictionary<string, object>(_values);
    }
}
