// Stand-in for DOTween Pro's DOTweenAnimation (DG.Tweening): no values are animated; a restart counts
// the tween's duration from now and invokes onComplete once when it has passed.
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public float duration = 1;
        public UnityEvent onComplete = new UnityEvent();
        float _endsAt = float.NaN;

        public void DORestart()
        {
            DORestart(false);
        }

        public void DORestart(bool fromHere)
        {
            _endsAt = Time.time + duration;
        }

        void Update()
        {
            if (Time.time >= _endsAt)
            {
                _endsAt = float.NaN;
                onComplete.Invoke();
            }
        }
    }
}
