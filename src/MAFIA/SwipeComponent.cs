/*
 * Rotates this object about its local Y axis as the first touch drags horizontally, and eases it
 * back when swiping is turned off. SwipeEnable records the current rotation as the base, and
 * Update sets the yaw from that base each frame while a touch is in progress. SwipeDisable stops
 * input handling and tweens back to the recorded base. SetSwipeEnable only flips input handling,
 * without recording or restoring a rotation.
 */
using UnityEngine;

namespace MAFIA
{
    public class SwipeComponent : MonoBehaviour
    {
        private bool isActivated = false;

        Quaternion startRotation ;
        private bool isSwipe = false;

        private float yaw;

        private float swipeReturnTime = 0.15f;

        void Update()
        {
            if (!isActivated)
            {
                return;
            }

            if (Input.touchCount > 0)
            {
                Touch touchs = Input.touches[0];

                //터치 했을때
                if (touchs.phase == TouchPhase.Began)
                {
                    yaw = 0;
                    isSwipe = true;
                }

                if (touchs.phase == TouchPhase.Moved)
                {
                    // Adds up horizontal pixel movement since the touch began, at one degree per
                    // pixel. A 30 pixel drag to the right turns the object to base y minus 30.
                    yaw += touchs.deltaPosition.x;
                }

                if (touchs.phase == TouchPhase.Ended)
                {
                    isSwipe = false;                       
                }
            }

            if (isSwipe)
            {
                // Rebuilt from the base every frame rather than added to, so x and z stay at their
                // base values.
                transform.localEulerAngles = new Vector3(startRotation.eulerAngles.x, startRotation.eulerAngles.y - yaw, startRotation.eulerAngles.z);
            }
        }

        private void SwipeReturnToInitPosition()
        {
            TweenRotation.Begin(gameObject, swipeReturnTime, startRotation);
        }

        private void InitSwipePosition()
        {
            // Stores the current local rotation as the base that swipes offset from and that the
            // return tween targets.
            startRotation = new Quaternion(
                    transform.localRotation.x,
                    transform.localRotation.y,
                    transform.localRotation.z,
                    transform.localRotation.w);
        }


        public void SetSwipeEnable(bool value)
        {
            isActivated = value;
        }

        public void SwipeDisable()
        {
            isActivated = false;
            SwipeReturnToInitPosition();
        }

        public void SwipeEnable()
        {
            isActivated = true;
            InitSwipePosition();
        }
    }
}
