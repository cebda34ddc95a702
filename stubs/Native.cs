// Plain stand-in for ScriptHookVDotNet's v2 vectors and natives.
using System;

namespace GTA.Math
{
    public record struct Vector3(float X, float Y, float Z)
    {
        public static readonly Vector3 Zero;
        public override string ToString() => $"({X}, {Y}, {Z})";
    }
}

namespace GTA.Native
{
    public enum Hash { SET_ENTITY_PROOFS, GET_PED_BONE_INDEX }

    public static class Function
    {
        public static void Call(Hash hash, params object[] arguments) =>
            Console.WriteLine($"native {hash}({string.Join(", ", arguments)})");
        public static T Call<T>(Hash hash, params object[] arguments)
        {
            Call(hash, arguments);
            // Gives default, such as 0, instead of the native's result.
            return default;
        }
    }
}
