/*
 * Contract for setting, or reading back, the camera an implementer renders with.
 */
using UnityEngine;

public interface IUseCamera {
	void SetCamera();
	void SetCamera(Camera c);
	Camera RenderCamera { get; set; }
}
