// Stand-in for the GAF animation runtime, not the real one: what src/GAF calls and the host gives a clip.
using GAFInternal.Data;
using GAFInternal.Objects;
using UnityEngine;

namespace GAFInternal.Assets
{
    public class GAFAnimationAssetInternal { }
    public class GAFTexturesResourceInternal { }
}

namespace GAFInternal.Data
{
    public class GAFObjectStateData { public uint id; public float a = 1, b, c, d = 1; public Vector2 localPosition; public Vector3[] vertices; }
}

namespace GAFInternal.Objects
{
    public interface IGAFObject { IGAFObjectImpl impl { get; } }
    public interface IGAFObjectImpl { GAFObjectProperties serializedProperties { get; } Vector3[] initialVertices { get; } }
    public class GAFObjectProperties { public Vector2 offset; }
}

namespace GAF.Objects
{
    public class GAFObjectsManager : MonoBehaviour { }
    public class GAFBakedObjectsManager : MonoBehaviour { }

    // An object of a clip, with the data that the host gives it.
    public class GAFObject : IGAFObject, IGAFObjectImpl
    {
        public IGAFObjectImpl impl => this;
        public GAFObjectProperties serializedProperties { get; } = new();
        public Vector3[] initialVertices { get; set; }
    }
}

namespace GAFInternal.Core
{
    public class GAFClipSettings
    {
        public bool cacheStates = true;
        public float pixelsPerUnit = 100, scale = 1;
        public Vector2 pivotOffset;
        public Color animationColorMultiplier = new(1, 1, 1, 1);
    }

    public abstract class GAFMovieClipInternal<TManager> : MonoBehaviour
    {
        public GAFClipSettings settings = new();
        public Dictionary<uint, IGAFObject> objects = new();
        public List<GAFObjectStateData[]> frames = new();
        public uint currentFrame;
        public bool isPlaying;

        public void gotoAndPlay(uint frameNumber)
        {
            currentFrame = frameNumber;
            isPlaying = true;
            var states = frames[(int)frameNumber];
            for (int i = 0; i < states.Length; i++) setState(ref states[i], objects);
        }

        protected abstract void setState(ref GAFObjectStateData _State, Dictionary<uint, IGAFObject> _Objects);
    }
}

// Namespaces that src/ names and nothing fills: a type each, as an empty namespace does not reach another assembly.
namespace GAF.Animation.Constants { class Placeholder { } }
namespace GAF.Network.Constants { class Placeholder { } }
namespace GAFInternal.Debugging { class Placeholder { } }
