/*
 * Reduces a transform's world scale to one number, the mean of its three lossyScale axes; (1, 2,
 * 3) gives 2.
 */
using UnityEngine;

namespace VolumetricLines.Utils
{
	public static class TransformExtensionMethods
	{
		public static float GetGlobalUniformScaleForLineWidth(this Transform trans)
		{
			return (trans.lossyScale.x + trans.lossyScale.y + trans.lossyScale.z) / 3f;
		}
	}
}
