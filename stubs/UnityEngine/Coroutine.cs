// Stand-in for Unity's coroutines: Coroutine, YieldInstruction, WaitForSeconds and WaitForEndOfFrame.
// A coroutine runs at once up to its first yield, then is resumed by the host's frame loop: after a
// `null` in the next frame, after WaitForSeconds once the time has passed, after a nested IEnumerator
// or Coroutine once that has ended. It ends with its object, and when the object is deactivated.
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

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal bool done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        double resumeAt;
        int yieldFrame;
        bool atEndOfFrame;
        Coroutine waitingFor;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy || !owner.gameObject.IsLive)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            Engine.coroutines.Add(co);
            co.Advance();
            return co;
        }

        internal void Stop()
        {
            done = true;
            Engine.coroutines.Remove(this);
        }

        // Whether the frame loop may resume it now (endOfFrame: the pass after LateUpdate).
        internal bool IsDue(bool endOfFrame)
        {
            if (done || endOfFrame != atEndOfFrame) return false;
            if (waitingFor != null) return waitingFor.done;
            return (endOfFrame || Time.frameCount > yieldFrame) && Engine.clock >= resumeAt - 1e-6;
        }

        // Runs the innermost routine up to its next yield; a finished nested routine hands on to its parent at once.
        internal void Advance()
        {
            waitingFor = null;
            atEndOfFrame = false;
            resumeAt = 0;
            yieldFrame = Time.frameCount;
            while (!done)
            {
                bool moved;
                try { moved = stack.Peek().MoveNext(); }
                catch (System.Exception e) { Debug.LogException(e); Stop(); return; }
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Stop(); return; }
                    continue;
                }
                switch (stack.Peek().Current)
                {
                    case WaitForSeconds w: resumeAt = Engine.clock + w.seconds; return;
                    case WaitForEndOfFrame _: atEndOfFrame = true; return;
                    case Coroutine c: if (c.done) continue; waitingFor = c; return;
                    case IEnumerator nested: stack.Push(nested); continue;
                    default: return;   // null or anything else: the next frame
                }
            }
        }
    }
}
