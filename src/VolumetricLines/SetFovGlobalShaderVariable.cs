/*
 * Enables the FOV_SCALING_ON shader keyword once, then before each cull publishes this camera's
 * field of view to all shaders as _CAMERA_FOV.
 */
using UnityEngine;
using VolumetricLines.Utils;

namespace VolumetricLines
{
	[RequireComponent(typeof(Camera))]
	public class SetFovGlobalShaderVariable : MonoBehaviour {

		private Camera m_camera;

		void Awake() {
			m_camera = GetComponent<Camera>();

			Shader.EnableKeyword("FOV_SCALING_ON");
		}

		// Called before the camera culls the scene
		void OnPreCull () {
			Shader.SetGlobalFloat( "_CAMERA_FOV", m_camera.fieldOfView );
		}
	}
}
