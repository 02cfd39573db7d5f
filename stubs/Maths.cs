// A plain stand-in for the Unity engine, not a rebuild: maths (rotations by System.Numerics), Random and Debug.
using System;
using Rotation = System.Numerics.Quaternion;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 up => new Vector3(0, 1, 0);

    public static Vector3 operator *(float d, Vector3 v) => new Vector3(d * v.x, d * v.y, d * v.z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

    public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime) => new Vector3(
        Mathf.SmoothDamp(current.x, target.x, ref currentVelocity.x, smoothTime),
        Mathf.SmoothDamp(current.y, target.y, ref currentVelocity.y, smoothTime),
        Mathf.SmoothDamp(current.z, target.z, ref currentVelocity.z, smoothTime));

    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion
{
    const float degrees = 180 / MathF.PI;
    Rotation value;

    Quaternion(Rotation value) => this.value = value;

    // Unity's order, z then x then y, is that of yaw (y), pitch (x) and roll (z).
    public static Quaternion Euler(float x, float y, float z) => new Quaternion(Rotation.CreateFromYawPitchRoll(y / degrees, x / degrees, z / degrees));

    public Vector3 eulerAngles
    {
        get
        {
            Rotation q = value;
            float x = MathF.Asin(Math.Clamp(2 * (q.W * q.X - q.Y * q.Z), -1, 1));
            float y = MathF.Atan2(2 * (q.X * q.Z + q.W * q.Y), 1 - 2 * (q.X * q.X + q.Y * q.Y));
            float z = MathF.Atan2(2 * (q.X * q.Y + q.W * q.Z), 1 - 2 * (q.X * q.X + q.Z * q.Z));
            return new Vector3(Wrap(x), Wrap(y), Wrap(z));
        }
    }

    static float Wrap(float radians) => (radians * degrees % 360 + 360) % 360;

    public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
    {
        float angle = 2 * MathF.Acos(Math.Min(1, Math.Abs(Rotation.Dot(from.value, to.value)))) * degrees;
        return angle <= maxDegreesDelta ? to : new Quaternion(Rotation.Slerp(from.value, to.value, maxDegreesDelta / angle));
    }
}

public static class Mathf
{
    public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime)
    {
        float delta = ((target - current) % 360 + 540) % 360 - 180;
        return SmoothDamp(current, current + delta, ref currentVelocity, smoothTime);
    }

    // One Time.deltaTime step of a critically damped spring that closes on target in about smoothTime.
    internal static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
    {
        // Unlike Unity's Mathf.SmoothDamp, this step has no maxSpeed limit and no guard against
        // passing the target, and it uses MathF.Exp where Unity uses a polynomial approximation of
        // the decay.
        float omega = 2 / smoothTime;
        float decay = MathF.Exp(-omega * Time.deltaTime);
        float offset = current - target;
        float push = (currentVelocity + omega * offset) * Time.deltaTime;
        currentVelocity = (currentVelocity - omega * push) * decay;
        return target + (offset + push) * decay;
    }
}

public static class Random
{
    static System.Random random = new System.Random();

    public static void InitState(int seed) => random = new System.Random(seed);

    public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}
