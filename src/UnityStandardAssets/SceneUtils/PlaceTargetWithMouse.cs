/*
 * On each left click, moves this object to the surface point under the mouse and passes its
 * transform to the chosen object's SetTarget handler.
 */
using UnityEngine;

namespace UnityStandardAssets.SceneUtils
{
    public class PlaceTargetWithMouse : MonoBehaviour
    {
        public GameObject setTargetOn;
        public float surfaceOffset = 1.5f;

        // Update is called once per frame
        void Update()
        {
            if (!Input.GetMouseButtonDown(0))
            {
                return;
            }

            var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (!Physics.Raycast(ray, out hit))
            {
                return;
            }

            // Lifts the object off the surface along its normal; with the default offset it sits
            // 1.5 units out.
            transform.position = hit.point + hit.normal*surfaceOffset;

            if (setTargetOn != null)
            {
                setTargetOn.SendMessage("SetTarget", transform);
            }
        }
    }
}
