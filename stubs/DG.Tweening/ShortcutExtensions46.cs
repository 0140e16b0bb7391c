// Stand-in for the DOTween kit's RectTransform shortcut, written from its callers: a straight move of
// anchoredPosition.x over scaled time, stepped by the engine stand-in's frame loop.
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions46
	{
		public static void DOAnchorPosX(this RectTransform target, float endValue, float duration)
		{
			float startValue = target.anchoredPosition.x, elapsed = 0f;
			Engine.AddTween(() =>
			{
				if (target == null)
					return false;
				elapsed += Time.deltaTime;
				target.anchoredPosition = new Vector2(Mathf.Lerp(startValue, endValue, elapsed / duration), target.anchoredPosition.y);
				return elapsed < duration;
			});
		}
	}
}
