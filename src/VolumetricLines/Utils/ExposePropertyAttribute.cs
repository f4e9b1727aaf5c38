/*
 * A data-free marker attribute that may be applied only to properties.
 */
using System;

namespace VolumetricLines.Utils
{ 
	[AttributeUsage(AttributeTargets.Property)]
	public class ExposePropertyAttribute : Attribute
	{
	}
}
