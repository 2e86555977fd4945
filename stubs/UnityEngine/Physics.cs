// Stand-in for the Unity engine, not Unity itself: box colliders, the raycast, and the renderer with
// its texture. There is no renderer behind them; a texture is only its pixels.
using System;

namespace UnityEngine {
    /// <summary>A 3D box centred on its object's position.</summary>
    public class Collider : Component {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    /// <summary>A 2D axis-aligned box centred on its object's position; the frame loop sends its triggers.</summary>
    public class Collider2D : Component {
        public Vector2 size = new Vector2(1, 1);

        internal bool Overlaps(Collider2D other) {
            Vector3 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y;
        }
    }

    public struct Ray {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit {
        public Collider collider;
        public Vector2 textureCoord;
    }

    public static class Physics {
        /// <summary>The nearest active 3D collider ahead whose box the ray crosses at its depth;
        /// textureCoord is where in the box, 0..1 on x and y.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit) {
            hit = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (GameObject o in Engine.objects) {
                Collider box = o.GetComponent<Collider>();
                if (box == null || !o.activeInHierarchy) { continue; }
                Vector3 centre = box.transform.position;
                float distance = (centre.z - ray.origin.z) / ray.direction.z;
                Vector3 point = ray.origin + ray.direction * distance;
                float u = (point.x - centre.x) / box.size.x + 0.5f;
                float v = (point.y - centre.y) / box.size.y + 0.5f;
                if (distance >= 0 && distance < nearest && u >= 0 && u <= 1 && v >= 0 && v <= 1) {
                    nearest = distance;
                    hit.collider = box;
                    hit.textureCoord = new Vector2(u, v);
                }
            }
            return hit.collider != null;
        }
    }

    public class Renderer : Component {
        public Material material;
    }

    public class Material : Object {
        public Texture mainTexture;
    }

    public class Texture : Object {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    /// <summary>Pixels start transparent black; reads past an edge take the edge's pixel.</summary>
    public class Texture2D : Texture {
        readonly Color[] pixels;

        public Texture2D(int width, int height) {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color) { pixels[Index(x, y)] = color; }
        public Color GetPixel(int x, int y) { return pixels[Index(x, y)]; }

        int Index(int x, int y) { return Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1); }
    }

    /// <summary>Keeps the parameters it is given, so that the host can show them.</summary>
    public class Animator : Component {
        public RuntimeAnimatorController runtimeAnimatorController;
        public readonly System.Collections.Generic.Dictionary<string, int> integers = new System.Collections.Generic.Dictionary<string, int>();
        public readonly System.Collections.Generic.List<string> triggers = new System.Collections.Generic.List<string>();

        public void SetInteger(string name, int value) { integers[name] = value; }
        public void SetTrigger(string name) { triggers.Add(name); }
    }

    public class RuntimeAnimatorController : Object { }
}
