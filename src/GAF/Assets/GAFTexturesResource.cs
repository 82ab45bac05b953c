using GAF.Animation;
using GAF.Assets;
using System;
using UnityEngine;

namespace GAF.Assets
{
    /// <summary>
    /// Asset which stores all textures and other embedded binary files contained in SWF file exported by GAF converter.
    /// </summary>
    [Serializable]
    public class GAFTexturesResource : GAFInternal.Assets.GAFTexturesResourceInternal
    {
    }
}
