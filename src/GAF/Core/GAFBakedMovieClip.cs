/*
 * Builds cached vertices for baked movie clips. When cacheStates is on, each object's initial
 * vertices go through the state's 2x2 transform plus a translation from its pixel position, the
 * object offset and the clip pivot offset. When it is off, the state's vertices are cleared.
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
    /// Class, which serves Movie Clips, which contents were baked via GAF Baker.
    /// </summary>
    [AddComponentMenu("GAF/GAFBakedMovieClip")]
    [RequireComponent(typeof(GAFBakedObjectsManager))]
    [ExecuteInEditMode]
    public class GAFBakedMovieClip : GAFMovieClipInternal<GAFBakedObjectsManager>
    {
        protected override void setState(ref GAFObjectStateData _State, Dictionary<uint, GAFInternal.Objects.IGAFObject> _Objects)
        {
            if (settings.cacheStates)
            {
                _State.vertices = new Vector3[4];
                // Pixels per world unit after scaling; for example, pixelsPerUnit 100 and scale 2
                // give 50.
                float ppu = settings.pixelsPerUnit / settings.scale;

                Matrix4x4 matrix = Matrix4x4.identity;


                GAFInternal.Objects.IGAFObjectImpl currentObject = _Objects[_State.id].impl;

                matrix[0, 0] = _State.a; matrix[0, 1] = _State.c; matrix[1, 0] = _State.b; matrix[1, 1] = _State.d;
                // The translation converts the pixel position to units, then adds the object's
                // offset and the clip's pivot offset; on the next line Y is negated before the
                // offsets are added.
                matrix[0, 3] = (_State.localPosition.x) / ppu + currentObject.serializedProperties.offset.x + settings.pivotOffset.x;
                matrix[1, 3] = -(_State.localPosition.y) / ppu + currentObject.serializedProperties.offset.y + settings.pivotOffset.y;
                matrix[2, 3] = 0;

                // The target array has four slots, one per initial vertex.
                for (var i = 0; i < currentObject.initialVertices.Length; ++i)
                {
                    _State.vertices[i] = matrix.MultiplyPoint3x4( currentObject.initialVertices[i]);

                }
            }
            else
            {
                _State.vertices = null;
            }
        }
    }
}
