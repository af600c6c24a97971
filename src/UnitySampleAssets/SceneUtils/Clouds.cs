/*
 * Fills a box collider's volume with cloud particles on start, using Perlin noise over a grid in
 * the horizontal plane to decide where clouds appear. A coroutine walks the box's x and z range in
 * stepSize steps and emits a particle wherever the noise falls below density. Each particle is
 * larger the lower the noise is. The random generator is reseeded with zero, so heights and
 * offsets repeat on each run.
 */
using System;
using System.Collections;
using UnityEngine;

namespace UnitySampleAssets.SceneUtils
{
    [RequireComponent(typeof (BoxCollider))]
    public class Clouds : MonoBehaviour
    {
        [SerializeField]
        [Range(0, 1)]
        private float density;

        private Bounds area;

        [SerializeField]
        private float noiseScale = 0.0003f;
        [SerializeField]
        private float minSize = 2000f;
        [SerializeField]
        private float maxSize = 4000f;
        [SerializeField]
        private float stepSize = 500f;
        

        private void Start()
        {
            area = (collider as BoxCollider).bounds;

            StartCoroutine(GenerateClouds());
        }


        public IEnumerator GenerateClouds()
        {
            var system = GetComponent<ParticleSystem>();
            system.Clear();
            UnityEngine.Random.seed = 0;

            for (float i = area.min.x; i < area.max.x; i += stepSize)
            {
                for (float j = area.min.z; j < area.max.z; j += stepSize)
                {
                    float thresh = Mathf.PerlinNoise(i*noiseScale + area.min.x,
                                                     j*noiseScale + area.min.z);
                    if (thresh < density)
                    {
                        // At thresh 0 the size is maxSize, and as thresh nears density it shrinks
                        // toward minSize.
                        float size = Mathf.Lerp(minSize, maxSize,
                                                      Mathf.InverseLerp(density, 0, thresh));
                        // The product of two centred random values spans plus or minus a quarter
                        // of the box height, clustered near its middle.
                        float height = area.center.y +
                                       area.size.y*(UnityEngine.Random.value - 0.5f) *
                                       (UnityEngine.Random.value - 0.5f);
                        var pos = new Vector3(i, height, j);
                        pos += new Vector3(UnityEngine.Random.value*stepSize, 0,
                                           UnityEngine.Random.value*stepSize);
                        system.Emit(pos, Vector3.zero, size, 99999f, Color.white);
                    }
                }
            }

            yield return null;
        }
    }
}
