// Stand-in for the Unity engine's built-in components and assets (plain): camera, colliders, rigidbody,
// renderer, audio, textures and animator. Nothing is drawn or heard; what is played or set is recorded.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public RenderTexture targetTexture;

        public static Camera main
        {
            get
            {
                // Does not check whether the camera is enabled, unlike Unity, whose Camera.main is
                // the first enabled camera tagged MainCamera.
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        // Screen pixel (x, y) is world (x, y); the camera looks along +z.
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(new Vector3(position.x, position.y, transform.position.z), new Vector3(0, 0, 1));
        }

        /// <summary>
        /// Draws nothing, unlike Unity, which renders the camera's view into its target.
        /// </summary>
        public void Render()
        {
        }
    }

    public class Collision
    {
    }

    public class Collider : Component
    {
        internal virtual Vector3 Center { get { return Vector3.zero; } }
        internal virtual Vector3 Size { get { return Vector3.one; } }

        // Against the box from the transform's position and scale; rotation is left out.
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 s = transform.localScale;
            Vector3 half = new Vector3(Size.x * s.x, Size.y * s.y, Size.z * s.z) * 0.5f;
            Vector3 c = transform.position + new Vector3(Center.x * s.x, Center.y * s.y, Center.z * s.z);
            float near = 0, far = maxDistance;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
            float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] min = { c.x - half.x, c.y - half.y, c.z - half.z };
            float[] max = { c.x + half.x, c.y + half.y, c.z + half.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-6f)
                {
                    if (o[i] < min[i] || o[i] > max[i])
                        return false;
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far)
                    return false;
            }
            // A ray that starts inside the box hits at its own origin, because near starts at 0,
            // unlike Unity, whose raycasts miss colliders they start inside; only the point of
            // hitInfo is set, not its distance, normal or collider.
            hitInfo.point = ray.GetPoint(near);
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Vector3 Center { get { return center; } }
        internal override Vector3 Size { get { return size; } }
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// Unlike Unity's rigidbody, nothing adds gravity here, so the body moves only by the
        /// forces given to AddForce.
        /// </summary>
        internal Vector3 Velocity;

        // A continuous force on a mass of 1; the host's fixed step moves the body.
        public void AddForce(Vector3 force)
        {
            Velocity += force * Host.FrameTime;
        }
    }

    public class Material : Object
    {
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        // Every clip started, for the host to read.
        public static readonly List<AudioClip> Played = new List<AudioClip>();

        public AudioClip clip;
        public bool mute;
        public float volume = 1;
        float _end;

        // A clip plays for its length in game time, then stops on its own.
        public bool isPlaying { get { return Time.time < _end; } }

        public void Play()
        {
            _end = Time.time + (clip == null ? 0 : clip.length);
            Played.Add(clip);
        }

        public void Stop()
        {
            _end = 0;
        }

        public void PlayOneShot(AudioClip clip)
        {
            Played.Add(clip);
        }

        /// <summary>
        /// Only records the clip, unlike Unity, which makes a temporary object with an AudioSource
        /// to play it.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1)
        {
            Played.Add(clip);
        }
    }

    public class Sprite : Object
    {
    }

    public enum TextureFormat
    {
        RGB24
    }

    public class RenderTexture : Object
    {
        public static RenderTexture active;

        public RenderTexture(int width, int height, int depth)
        {
        }
    }

    public class Texture2D : Object
    {
        // Every texture made, for the host to read; a destroyed one equals null.
        public static readonly List<Texture2D> Made = new List<Texture2D>();

        readonly int _width;
        readonly int _height;
        readonly byte[] _pixels;

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            _width = width;
            _height = height;
            _pixels = new byte[width * height * 3];
            Made.Add(this);
        }

        // Nothing is rendered here, so the pixels read stay black.
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public byte[] EncodeToPNG()
        {
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true))
                for (int y = _height - 1; y >= 0; y--)
                {
                    z.WriteByte(0);
                    z.Write(_pixels, y * _width * 3, _width * 3);
                }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            Put(header, 0, _width);
            Put(header, 4, _height);
            header[8] = 8;
            header[9] = 2;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Put(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] b = new byte[data.Length + 12];
            Put(b, 0, data.Length);
            for (int i = 0; i < 4; i++)
                b[4 + i] = (byte)type[i];
            Array.Copy(data, 0, b, 8, data.Length);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < data.Length + 8; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            Put(b, data.Length + 8, (int)~crc);
            s.Write(b, 0, b.Length);
        }
    }

    public class Animator : Behaviour
    {
        // Every trigger set, for the host to read.
        public readonly List<string> Triggers = new List<string>();

        public void SetTrigger(string name)
        {
            Triggers.Add(name);
        }
    }
}
