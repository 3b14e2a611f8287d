/*
 * Extension method that reports whether a Type is an enum, forwarding to Type.IsEnum.
 */
using System;

static public class RuntimeExtensions
{
	static public bool IsEnum(this Type typeObject)
	{
		return typeObject.IsEnum;
	}
}
