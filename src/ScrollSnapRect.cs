using UnityEngine;

/// <summary>
/// Pages a scroll view: its first child holds the pages side by side, each as wide as the view.
/// </summary>
public class ScrollSnapRect : MonoBehaviour {

	public void ChangePage (int page) {
		RectTransform view = transform as RectTransform;
		RectTransform content = transform.GetChild (0) as RectTransform;
		content.anchoredPosition = new Vector2 (-page * view.rect.width, content.anchoredPosition.y);
	}
}
