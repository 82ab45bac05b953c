using GAF.Animation.Constants;
using System;
using UnityEngine;

namespace GAF.Assets
{
    /// <summary>
    /// Asset which stores descriptions of all GAF objects contained in SWF file exported by GAF converter.
    /// </summary>
    [Serializable]
    public class GAFAnimationAsset : GAFInternal.Assets.GAFAnimationAssetInternal
    {
    }
}
