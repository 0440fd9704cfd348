// Stand-in for the DOTween plug-in's Tween (DG.Tweening), which is not on these machines: a tween
// of a duration and a loop count (-1 for endless), moved on by elapsed seconds.
namespace DG.Tweening
{
    public class Tween
    {
        private readonly float duration;
        private readonly int loops;
        private int completedLoops;

        public bool active = true;
        public bool playedOnce;
        /// <summary>The time within the current loop.</summary>
        public float position;

        public Tween(float duration, int loops)
        {
            this.duration = duration;
            this.loops = loops;
        }

        public void Update(float elapsed)
        {
            if (!active || IsComplete())
                return;
            playedOnce = true;
            position += elapsed;
            while (position >= duration && !IsComplete())
            {
                completedLoops++;
                position = IsComplete() ? duration : position - duration;
            }
        }

        public bool IsComplete() => loops >= 0 && completedLoops >= loops;

        public int CompletedLoops() => completedLoops;

        public void Rewind()
        {
            position = 0;
            completedLoops = 0;
        }

        public void Kill()
        {
            active = false;
        }
    }
}
