/*
 * Static helpers for slope tests, finding the material under a raycast hit, player-relative
 * position checks, easing curves, dead-zone checks, a zero-aware sign and random list picks. Every
 * helper except DirectionWorks is plain math or Unity queries; DirectionWorks reads the player
 * from GlobalHub.
 */
using System.Collections.Generic;
using UnityEngine;


    public class CastleLibrary
    {

        /// <summary>
        /// Curve shapes applied by GetTransition.
        /// </summary>
        public enum ZoomType
        {
            STEADY,
            SLOWDOWN,
            SPEEDUP,
            EASE,
        }

        public enum PlayerRelativePosition
        {
            X_LESS,
            X_MORE,
            Z_LESS,
            Z_MORE,
            DONT_CARE,

        }

        public static bool IsBetweenGivenSlopes(Vector3 normal,float min,float max)
        {
            // The angle from up divided by 90: flat ground is 0, a vertical wall 1, a 45° slope
            // 0.5. min is inclusive and max exclusive.
            float normalSlope = Vector3.Angle(Vector3.up, normal) / 90.0f;
            return normalSlope >= min && normalSlope < max;
        }

        public static Material GetColliderMaterial(RaycastHit hit)
        {
            Material r = null;
            MeshCollider m = hit.collider as MeshCollider;

            if (m && m.sharedMesh)
            {
                Mesh mesh = m.sharedMesh;
                // A non-readable mesh returns null with no message.
                if (mesh.isReadable)
                {
                    // triangleIndex counts across all submeshes, and ×3 gives an offset into their
                    // concatenated index lists. The loop subtracts each submesh's index count
                    // until the offset fits. Example: submesh 0 with 30 indices and hit triangle
                    // 12 gives offset 36, which lands in submesh 1.
                    int subIndex = hit.triangleIndex * 3;
                    int i = 0;
                    while (i < mesh.subMeshCount)
                    {
                        int numIndices = mesh.GetTriangles(i).Length;
                        if (numIndices > subIndex)
                        {
                            break;
                        }
                        subIndex -= numIndices;
                        i++;
                    }
                    // Expects a MeshRenderer on the same object with one material per submesh.
                    r = m.GetComponent<MeshRenderer>().sharedMaterials[i];
                }
            }
            else
            {
                // Uses Unity's overloaded bool comparison, so destroyed objects count as missing.
                if (m==false)
                {
                    MonoBehaviour.print("Collider does not exist");
                } else
                {
                    if (m.sharedMesh == false)
                    {
                        MonoBehaviour.print("Collider sharedmesh does not exist");
                    } else
                    {
                        MonoBehaviour.print("Couldn't find material from hit!");
                    }
                }
            }
            return r;
        }

        public static bool DirectionWorks(Transform trans,PlayerRelativePosition prp)
        {
            Player player = GlobalHub.Instance.player;

            switch (prp)
            {
                case PlayerRelativePosition.X_LESS:
                    return player.transform.position.x < trans.position.x;
                case PlayerRelativePosition.X_MORE:
                    return player.transform.position.x > trans.position.x;
                case PlayerRelativePosition.Z_LESS:
                    return player.transform.position.z < trans.position.z;
                case PlayerRelativePosition.Z_MORE:
                    return player.transform.position.z > trans.position.z;
                case PlayerRelativePosition.DONT_CARE:
                    // DONT_CARE, and any value outside the listed cases, returns true.
                    break;
            }
            return true;
        }

        public static float GetTransition(float t,ZoomType zoomType)
        {


            // STEADY leaves t unchanged apart from the clamp. Example: t 0.25 gives 0.5 with
            // SLOWDOWN and 0.03125 with SPEEDUP.
            if (zoomType.Equals(ZoomType.SLOWDOWN))
            {
                t = Mathf.Pow(t, .5f);
            }
            else if (zoomType.Equals(ZoomType.SPEEDUP))
            {
                t = Mathf.Pow(t, 2.5f);
            }
            else if (zoomType.Equals(ZoomType.EASE))
            {
                t = EaseInAndOut(t);
            }

            t = Mathf.Clamp(t, 0, 1);

            return t;
        }

        public static float EaseInAndOut(float t)
        {


            // First half is 2t²; the second half rises as 2u(1−u)+0.5 with u = t−0.5. Examples:
            // 0.25 gives 0.125 and 0.75 gives 0.875. Input above 1 clamps to 1; negative input
            // takes the first branch, so −0.5 gives 0.5.
            if (t <= .5)
            {

                t = 2f * t * t;

            }
            else if (t <= 1)
            {
                t -= .5f;
                t = 2f * t * (1f - t) + .5f;
            }

            t = Mathf.Clamp(t, 0, 1);

            return t;
        }

        public static bool DoesInputExceedDeadZones(Vector2 input)
        {
            // True when either axis exceeds 0.1 in magnitude.
            return Mathf.Abs(input.x) > .1f || Mathf.Abs(input.y) > .1f;
        }

        //Allowed to return 0 whereas unity's original doesnt
        public static int Sign(float n)
        {
            if (n==0)
            {
                return 0;
            }

            if (n > 0)
            {
                return 1;
            }
            return -1;
        }
        public static T GetRandomElementFromList<T>(List<T> lst)
        {
            // Random.value can return exactly 1, which would index one past the end; an empty list
            // also reaches the guard and yields default(T).
            int index = (int)(Random.value * ((float)lst.Count));
            if (index>=lst.Count)
            {
                Debug.LogError("GetRandomElementFromList got illegal index " + index + " from list of size " + lst.Count);
                return default(T);
            }
            return lst[index];
        }

    }
