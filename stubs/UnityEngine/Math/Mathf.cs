// Stand-in for UnityEngine.Mathf: float maths helpers with the engine's rounding and clamping rules.
using System;

namespace UnityEngine;

public struct Mathf
{
    public const float Deg2Rad = MathF.PI / 180f;
    internal const float Rad2Deg = 180f / MathF.PI;
    internal const float PI = MathF.PI;

    public static float Abs(float f) => MathF.Abs(f);
    public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
    public static float Clamp01(float value) => Clamp(value, 0f, 1f);
    public static float Sin(float f) => MathF.Sin(f);
    public static float Cos(float f) => MathF.Cos(f);
    public static float Pow(float f, float p) => MathF.Pow(f, p);
    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
    public static float LerpUnclamped(float a, float b, float t) => a + (b - a) * t;
    public static int CeilToInt(float f) => (int)Math.Ceiling(f);
    public static int RoundToInt(float f) => (int)Math.Round(f);
    public static int Max(int a, int b) => a > b ? a : b;
    public static int Min(int a, int b) => a < b ? a : b;

    internal static float Max(float a, float b) => a > b ? a : b;
    internal static float Min(float a, float b) => a < b ? a : b;
    internal static float Atan2(float y, float x) => MathF.Atan2(y, x);
    internal static float Sqrt(float f) => MathF.Sqrt(f);
    internal static float Round(float f) => (float)Math.Round(f);
    internal static int FloorToInt(float f) => (int)Math.Floor(f);
    internal static float InverseLerp(float a, float b, float v) => a != b ? Clamp01((v - a) / (b - a)) : 0f;
    internal static float Repeat(float t, float length) => Clamp(t - MathF.Floor(t / length) * length, 0f, length);
    internal static bool Approximately(float a, float b) =>
        MathF.Abs(b - a) < MathF.Max(1e-6f * MathF.Max(MathF.Abs(a), MathF.Abs(b)), float.Epsilon * 8f);
}
