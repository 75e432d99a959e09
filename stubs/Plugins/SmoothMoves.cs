// Stands in for SmoothMoves' BoneAnimation (bone animation by clip name; headless, only the timing is kept).
using UnityEngine;

namespace SmoothMoves
{
    public class BoneAnimation : MonoBehaviour
    {
        public float clipLength = 1f;   // seconds every clip plays before it stops

        string mClip;
        float mTime;

        public bool Play(string name)
        {
            mClip = name;
            mTime = 0f;
            return true;
        }

        public bool IsPlaying(string name)
        {
            return mClip == name && mTime < clipLength;
        }

        void Update()
        {
            if (mClip != null) mTime += Time.deltaTime;
        }
    }
}
