using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scrolls a RawImage's texture by shifting its UV rectangle along x, y or both, at speed units per
/// second.
/// </summary>
public class Scrolling : MonoBehaviour {
	
	public bool scrollY = false;
	public float speed = 10f;
	public bool scrollX = true;

	private Rect offset = new Rect();
	
	/// <summary>
	/// The offset is reset on every enable, so scrolling restarts from the start.
	/// </summary>
	void OnEnable () {
		offset.x = 0;
		offset.y = 0;
		offset.width = 1;
		offset.height = 1;
	}
	
	void Update () {
		if (scrollX) {
			// The offset keeps growing without wrapping back.
			offset.x += Time.deltaTime*speed;
			transform.GetComponent<RawImage>().uvRect = offset;
		}
		if (scrollY) {
			offset.y += Time.deltaTime*speed;
			transform.GetComponent<RawImage>().uvRect = offset;
		}
	}
}
