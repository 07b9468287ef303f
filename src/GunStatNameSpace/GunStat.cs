/*
 * Holds a gun's stat block and records the transform it had when enabled. ApplyGunInfo destroys
 * every object tracked in addedParts, clears the list and copies the stat from the given cGunInfo.
 * It leaves the transform where it was before the call.
 */
using UnityEngine;
using MafiaDebug;
namespace GunStatNameSpace
{
    public class GunStat : MonoBehaviour
    {
        public GameObject crossHairPrefab;
        public Transform capturingCameraTransform;

		[SerializeField]
		public cGunStat stat = new cGunStat ( );

        private BetterList<GameObject> addedParts = new BetterList<GameObject>();
        private Vector3 _createdPos;
        private Quaternion _createdRot;

        void OnEnable()
        {
            // Captured on each enable, so ApplyGunInfo briefly moves the gun back to the pose of
            // the latest enable before restoring it.
            _createdPos = transform.position;
            _createdRot = transform.rotation;
        }

        public void InitPrefabPool()
        {
        }

        public void ApplyGunInfo(cGunInfo info)
        {
            for (int i = 0; i < addedParts.size; i++)
            {
                Destroy(addedParts[i]);
            }
            addedParts.Clear();

            stat = info.stat;

            // workaround! Only Move ... instead of Destroy & Instianate
            Vector3 savePos = transform.position;
            Quaternion saveRot = transform.rotation;
            transform.position = _createdPos;
            transform.rotation = _createdRot;

            transform.position = savePos;
            transform.rotation = saveRot;
        }
    }
}
