// Plain stand-in for the Unity engine, written for this project: not Unity's code. What a coroutine
// can wait on: the next frame, stand-in seconds, the end of the frame, another coroutine, a WWW or an
// AsyncOperation.
using System;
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

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string method;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float resumeAt;
        internal int steppedFrame;
        internal bool finished;

        internal void Stop() { finished = true; owner.routines.Remove(this); }

        internal bool Ready(bool endOfFrame)
        {
            if (finished) return false;
            if (wait is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || steppedFrame >= Time.frameCount) return false;
            if (wait is WaitForSeconds) return Time.time >= resumeAt;
            if (wait is Coroutine) return ((Coroutine)wait).finished;
            if (wait is WWW) return ((WWW)wait).isDone;
            if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
            // WaitForFixedUpdate falls through to here like any other yielded value, so the
            // routine resumes on the next frame; Unity instead resumes it after the next physics
            // step.
            return true;
        }

        /// <summary>Runs the routine to its next yield; nested IEnumerators run inside it.</summary>
        internal void Advance()
        {
            steppedFrame = Time.frameCount;
            while (!finished)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Engine.Report(e, owner, method ?? "coroutine"); Stop(); return; }
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Stop(); return; }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator) { stack.Push((IEnumerator)current); continue; }
                wait = current;
                if (current is WaitForSeconds) resumeAt = Time.time + ((WaitForSeconds)current).seconds;
                return;
            }
        }
    }
}
