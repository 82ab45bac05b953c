/*
 * For regular movie clips, fills each state's cached vertices when cacheStates is set. Only the
 * state's a, b, c, d linear transform is applied to the object's initial vertices. Unlike the
 * baked clip, no translation, pixel scaling or pivot offset is added here, and without caching the
 * vertices are cleared.
 */
using GAF.Assets;
using GAF.Network;
using GAF.Network.Constants;
using GAF.Objects;
using GAFInternal.Assets;
using GAFInternal.Core;
using GAFInternal.Data;
using GAFInternal.Debugging;
using GAFInternal.Objects;
using System.Collections.Generic;
using UnityEngine;

namespace GAF.Core
{
    /// <summary>
    /// Class, which serves Movie Clips.
    /// </summary>
    [AddComponentMenu("GAF/GAFMovieClip")]
    [RequireComponent(typeof(GAFObjectsManager))]
    [ExecuteInEditMode]
    public class GAFMovieClip : GAFMovieClipInternal<GAFObjectsManager>
    {
        protected override void setState(ref GAFObjectStateData _State, Dictionary<uint, GAFInternal.Objects.IGAFObject> _Objects)
        {
            if (settings.cacheStates)
            {
                _State.vertices = new Vector3[4];

                Matrix4x4 matrix = Matrix4x4.identity;

                GAFInternal.Objects.IGAFObjectImpl currentObject = _Objects[_State.id].impl;


                // Placed so that x' = a·x + c·y and y' = b·x + d·y, while z and the zero
                // translation column stay as in the identity.
                matrix[0, 0] = _State.a;
                matrix[0, 1] = _State.c;
                matrix[1, 0] = _State.b;
                matrix[1, 1] = _State.d;

                // Example: a=2, d=1, b=c=0 maps vertex (1,1,0) to (2,1,0).
                for (var i = 0; i < currentObject.initialVertices.Length; ++i)
                {
                    _State.vertices[i] = matrix.MultiplyPoint3x4(currentObject.initialVertices[i]);

                }
            }
            else
            {
                _State.vertices = null;
            }
        }


    }
}
