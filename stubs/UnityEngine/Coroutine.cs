// Engine stand-in: coroutine handles and the yield instructions the loop understands.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public sealed class Coroutine
    {
        internal enum Wait { Frame, EndOfFrame }

        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        private object waitingFor;
        private float resumeAt;
        private int yieldedFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal void SetWait(object instruction)
        {
            waitingFor = instruction;
            yieldedFrame = Time.frameCount;
            if (instruction is WaitForSeconds w) resumeAt = Time.time + w.seconds;
        }

        /// <summary>Whether the instruction it yielded lets it go on in this phase of the frame.</summary>
        internal bool Ready(Wait phase)
        {
            if (waitingFor is WaitForEndOfFrame) return phase == Wait.EndOfFrame;
            if (phase != Wait.Frame || Time.frameCount <= yieldedFrame) return false;
            switch (waitingFor)
            {
                case WaitForSeconds _: return Time.time >= resumeAt;
                case Coroutine other: return other.done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }
    }

    /// <summary>
    /// Only isDone is kept here; Unity's AsyncOperation also has progress, priority,
    /// allowSceneActivation and a completed event.
    /// </summary>
    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }
}
