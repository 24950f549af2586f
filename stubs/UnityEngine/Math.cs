// Stand-in for the game engine, which is not here and is not rebuilt: its vectors, rotations,
// colours and random numbers, with only what the scripts and the host use.
using System;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 zero => new Vector2(0, 0);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 one => new Vector3(1, 1, 1);
    public static Vector3 left => new Vector3(-1, 0, 0);
    public static Vector3 right => new Vector3(1, 0, 0);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    // Equal when closer than the engine's tolerance.
    public static bool operator ==(Vector3 a, Vector3 b) => Length(a - b) < 1e-5f;
    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
    public override string ToString() => $"({x:0.###}, {y:0.###}, {z:0.###})";

    static float Length(Vector3 v) => (float)Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);

    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        float distance = Length(target - current);
        return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
    }
}

// Holds Euler angles, which is all the scripts need of a rotation.
public struct Quaternion
{
    public Vector3 eulerAngles;

    public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };

    /// <summary>
    /// Unlike Unity, which turns along the single shortest arc, this stub steps each Euler axis by
    /// its shortest difference, scaled so the largest axis moves at most maxDegreesDelta.
    /// </summary>
    public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
    {
        Vector3 turn = Turn(from, to);
        float angle = Math.Max(Math.Abs(turn.x), Math.Max(Math.Abs(turn.y), Math.Abs(turn.z)));
        return angle <= maxDegreesDelta ? to : Euler(from.eulerAngles + turn * (maxDegreesDelta / angle));
    }

    public static bool operator ==(Quaternion a, Quaternion b) => Turn(a, b) == Vector3.zero;
    public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);

    // The shortest turn on each axis, in -180 to 180 degrees.
    static Vector3 Turn(Quaternion from, Quaternion to) => new Vector3(
        Angle(to.eulerAngles.x - from.eulerAngles.x), Angle(to.eulerAngles.y - from.eulerAngles.y), Angle(to.eulerAngles.z - from.eulerAngles.z));

    static float Angle(float degrees)
    {
        degrees %= 360;
        return degrees > 180 ? degrees - 360 : degrees <= -180 ? degrees + 360 : degrees;
    }
}

/// <summary>
/// Unlike Unity's Color, this stub has no alpha, so ToString prints RGB with three values.
/// </summary>
public struct Color
{
    public float r, g, b;
    public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; }

    public static Color white => new Color(1, 1, 1);
    public static Color red => new Color(1, 0, 0);

    public static Color Lerp(Color from, Color to, float t)
    {
        t = Math.Clamp(t, 0, 1);
        return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t);
    }

    public static bool operator ==(Color x, Color y) =>
        (x.r - y.r) * (x.r - y.r) + (x.g - y.g) * (x.g - y.g) + (x.b - y.b) * (x.b - y.b) < 1e-10f;
    public static bool operator !=(Color x, Color y) => !(x == y);
    public override string ToString() => $"RGB({r:0.###}, {g:0.###}, {b:0.###})";
}

public static class Mathf
{
    public static float Abs(float f) => Math.Abs(f);
}

public static class Random
{
    static readonly System.Random random = new System.Random();
    /// <summary>
    /// Here the max is excluded, since NextDouble stays below 1; Unity's float Range can return the
    /// max itself.
    /// </summary>
    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    // The maximum is excluded.
    public static int Range(int min, int max) => random.Next(min, max);
}
