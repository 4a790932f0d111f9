/*
 * Turns pointer presses and drags into a zoom value from 0 to 1 by moving a knob image along an
 * arc on the scope's positive-x side. Awake sizes the arc and finds the knob, and each press or
 * drag places the knob and writes the shared static zoomValue.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ZoomSlider : MonoBehaviour, IDragHandler, IPointerDownHandler {
	public RectTransform
		scope;

	private Image
		sliderIMG;

	private float 
		sliderRadius;

	public static float 
		zoomValue;

	private float
		maxSliderY;

	private float oldPosX;

	void Start() {
		ZoomSlider.zoomValue = 0f;
		oldPosX = sliderIMG.rectTransform.anchoredPosition.x;
		sliderIMG.rectTransform.sizeDelta = new Vector2 (scope.rect.width / 12.1f, 0.75f* (scope.rect.width / 12.1f));
	}

	/// <summary>
	/// Runs before OnEnable and Start, so the knob and radii are ready when they use them.
	/// </summary>
	void Awake() {
		sliderRadius = scope.rect.width * 0.215f;
		maxSliderY = sliderRadius / 2.75f;
		sliderIMG = transform.GetChild (0).GetComponent<Image>();
	}

	void OnEnable() {
		ZoomSlider.zoomValue = 0f;
		// Sets the knob on the arc toward its lower end and points it outward.
		Vector2 v = new Vector2(sliderRadius, -maxSliderY);
		v = v.normalized;
		sliderIMG.rectTransform.anchoredPosition = v * sliderRadius;
		sliderIMG.rectTransform.right = sliderIMG.rectTransform.anchoredPosition;
	}

	public virtual void OnPointerDown(PointerEventData data) {
		OnDrag (data);
	}

	public virtual void OnDrag(PointerEventData data) {
		float posY = data.position.y - Screen.height / 2;
		float posX = data.position.x - Screen.width / 2;
		Vector2 posXY = new Vector2 (posX, posY);
		posXY = posXY.normalized;
		posY = Mathf.Abs (posXY.y * sliderRadius);
		posY = posY <= maxSliderY ? posY : maxSliderY;
		// At the cap, x keeps its last value so the knob stops at the arc end.
		posX = posY == maxSliderY ? oldPosX : Mathf.Abs (posXY.x * sliderRadius);
		posXY = new Vector2 (posX, Mathf.Sign (posXY.y) * posY);
		sliderIMG.rectTransform.anchoredPosition = posXY;
		sliderIMG.rectTransform.right = sliderIMG.rectTransform.anchoredPosition;
		oldPosX = posXY.x;
		// Maps y from -maxSliderY..maxSliderY to 0..1, e.g. y = maxSliderY/2 gives 0.75.
		zoomValue = ((posXY.y / 2) / maxSliderY + .5f); 
	}
}
