// Stand-in for DOTween (DG.Tweening), which cannot be had here: only Transform.DOMove, which moves
// the transform to its target over the duration, frame by frame.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static void DOMove(this Transform target, Vector3 endValue, float duration)
        {
            var tween = target.gameObject.AddComponent<MoveTween>();
            tween.from = target.position;
            tween.to = endValue;
            tween.duration = duration;
        }
    }

    class MoveTween : MonoBehaviour
    {
        public Vector3 from, to;
        public float duration, elapsed;

        void Update()
        {
            elapsed += Time.deltaTime;
            float done = elapsed >= duration ? 1 : elapsed / duration;
            transform.position = from + (to - from) * done;
            if (done >= 1)
            {
                Destroy(this);
            }
        }
    }
}
