using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Utilities used to add CustomYieldInstructions to DOTween
    /// </summary>
    public static class DOTweenCYInstruction
    {
        /// <summary>
        /// Waits until the tween is killed or complete
        /// </summary>
        public class WaitForCompletion : CustomYieldInstruction
        {
            public WaitForCompletion(Tween tween)
            {
                t = tween;
            }

            private readonly Tween t;
            /// <summary>
            /// Stops waiting once the tween is killed (no longer active) or has completed.
            /// </summary>
            public override bool keepWaiting => t.active && !t.IsComplete();
        }

        /// <summary>
        /// Waits until the tween is killed or rewinded
        /// </summary>
        public class WaitForRewind : CustomYieldInstruction
        {
            public WaitForRewind(Tween tween)
            {
                t = tween;
            }

            private readonly Tween t;
            /// <summary>
            /// Keeps waiting until the tween has played at least once and its position is back at
            /// 0. Killing the tween also ends the wait.
            /// </summary>
            public override bool keepWaiting => t.active && (!t.playedOnce || t.position * (t.CompletedLoops() + 1) > 0);
        }

        /// <summary>
        /// Waits until the tween is killed
        /// </summary>
        public class WaitForKill : CustomYieldInstruction
        {
            public WaitForKill(Tween tween)
            {
                t = tween;
            }

            private readonly Tween t;
            public override bool keepWaiting => t.active;
        }

        /// <summary>
        /// Waits until the tween has elapsed a certain amount of loops (loop cycle must be completed).
        /// This means that if the tween is set with infinite loops, this will return true as well.
        /// </summary>
        public class WaitForElapsedLoops : CustomYieldInstruction
        {
            public WaitForElapsedLoops(Tween tween, int elapsedLoops)
            {
                t = tween;
                this.elapsedLoops = elapsedLoops;
            }

            private readonly Tween t;
            private readonly int elapsedLoops;
            /// <summary>
            /// Even a tween with infinite loops ends the wait once this many loops have completed.
            /// </summary>
            public override bool keepWaiting => t.active && t.CompletedLoops() < elapsedLoops;
        }

        /// <summary>
        /// Waits until the tween's duration reaches the given position (loop included).
        /// If the tween has not started, this will wait until the tween's position is greater than the given position.
        /// Also, if the tween has yoyo looping, this will wait only during the first loop cycle.
        /// </summary>
        public class WaitForPosition : CustomYieldInstruction
        {
            public WaitForPosition(Tween tween, float position)
            {
                t = tween;
                this.position = position;
            }

            private readonly Tween t;
            private readonly float position;
            /// <summary>
            /// Position is scaled by completed loops plus one, so position 0.5 after 1 completed
            /// loop counts as 1.0.
            /// </summary>
            public override bool keepWaiting => t.active && t.position * (t.CompletedLoops() + 1) < position;
        }

        /// <summary>
        /// Waits until the tween's starts (unless it's killed first)
        /// </summary>
        public class WaitForStart : CustomYieldInstruction
        {
            public WaitForStart(Tween tween)
            {
                t = tween;
            }

            private readonly Tween t;
            /// <summary>
            /// playedOnce becomes true on the first start. A kill before that also ends the wait.
            /// </summary>
            public override bool keepWaiting => t.active && !t.playedOnce;
        }
    }
}
