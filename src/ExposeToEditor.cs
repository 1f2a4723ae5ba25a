/*
 * Marker attribute with no data, allowed on classes and methods.
 */
using System;

[AttributeUsage(AttributeTargets.Method | AttributeTargets.Class)]
public class ExposeToEditor : Attribute { }
