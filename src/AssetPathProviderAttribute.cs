/*
 * Marks a class whose constants are addressable asset ids (generated from the project's assets).
 */
using System;

[AttributeUsage(AttributeTargets.Class)]
public class AssetPathProviderAttribute : Attribute
{
}
