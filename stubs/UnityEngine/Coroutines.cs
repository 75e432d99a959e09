// Stands in for Unity's YieldInstruction, WaitForSeconds, Coroutine and AsyncOperation: what a coroutine may wait on.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal object wait;
        internal double resumeAt;
        internal int lastFrame;
        internal Coroutine() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool done = true;
        internal AsyncOperation() { }
        /// <summary>
        /// Jumps from 0 to 1; Unity also reports values in between while loading.
        /// </summary>
        public float progress { get { return done ? 1f : 0f; } }
    }
}
