/*
 * One glowing line of a trampoline. LineSpawn sets its width as the trampoline is drawn.
 */
using UnityEngine;
using VolumetricLines.Utils;

namespace VolumetricLines
{
	public class VolumetricLineBehavior : MonoBehaviour {

		private float m_lineWidth = 1f;

		[ExposeProperty]
		public float LineWidth {
			get { return m_lineWidth; }
			set { m_lineWidth = value; }
		}
	}
}
