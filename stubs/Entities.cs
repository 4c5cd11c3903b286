// Stand-in for ScriptHookVDotNet's GTA.Entity, GTA.Ped, GTA.Vehicle and GTA.Model. A vehicle's memory is real:
// at +0x850 of MemoryAddress lies a pointer to its model's handling block, as the game lays it out.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using GTA.Math;

namespace GTA
{
    public struct Model
    {
        public Model(int hash)
        {
            Hash = hash;
        }

        public int Hash { get; }
    }

    public abstract class Entity
    {
        public abstract Vector3 Position { get; }

        // Degrees: X pitch, Y roll, Z heading.
        public abstract Vector3 Rotation { get; }

        public Vector3 ForwardVector => Axis(0f, 1f, 0f);
        public Vector3 RightVector => Axis(1f, 0f, 0f);
        public Vector3 UpVector => Axis(0f, 0f, 1f);

        public Vector3 GetOffsetInWorldCoords(Vector3 offset) => Position + RightVector * offset.X + ForwardVector * offset.Y + UpVector * offset.Z;

        public Vector3 GetOffsetFromWorldCoords(Vector3 world)
        {
            Vector3 d = world - Position;
            return new Vector3(d.Dot(RightVector), d.Dot(ForwardVector), d.Dot(UpVector));
        }

        // Turns a local axis by roll (Y), then pitch (X), then heading (Z).
        private Vector3 Axis(float x, float y, float z)
        {
            Vector3 r = Rotation * (float)(System.Math.PI / 180);
            double cr = System.Math.Cos(r.Y), sr = System.Math.Sin(r.Y);
            double cp = System.Math.Cos(r.X), sp = System.Math.Sin(r.X);
            double ch = System.Math.Cos(r.Z), sh = System.Math.Sin(r.Z);
            double x1 = x * cr + z * sr, z1 = -x * sr + z * cr;
            double y2 = y * cp - z1 * sp, z2 = y * sp + z1 * cp;
            return new Vector3((float)(x1 * ch - y2 * sh), (float)(x1 * sh + y2 * ch), (float)z2);
        }
    }

    public sealed class Ped : Entity
    {
        private static readonly Vector3 DriverSeat = new Vector3(-0.4f, -0.2f, 0.4f);

        internal Vector3 FootPosition;

        public Vehicle CurrentVehicle { get; internal set; }

        public bool IsInVehicle() => CurrentVehicle != null;

        public override Vector3 Position => CurrentVehicle != null ? CurrentVehicle.GetOffsetInWorldCoords(DriverSeat) : FootPosition;

        public override Vector3 Rotation => CurrentVehicle != null ? CurrentVehicle.Rotation : new Vector3();
    }

    public sealed class Vehicle : Entity
    {
        // The handling fields at their offsets, with the stock values every model starts from.
        internal static readonly (string Name, int Offset, float Stock)[] Handling =
        {
            ("fSteeringLock", 0x80, 0.6981317f), ("fSteeringLockRatio", 0x84, 1.4323945f),
            ("fTractionCurveMax", 0x88, 2.5f), ("fTractionCurveMaxRatio", 0x8C, 0.4f),
            ("fTractionCurveMin", 0x90, 2.0f), ("fTractionCurveMinRatio", 0x94, 2.0f),
            ("fTractionCurveLateral", 0x98, 0.3926991f), ("fTractionCurveLateralRatio", 0x9C, 2.5464790f),
            ("fSuspensionForce", 0xBC, 2.2f), ("fSuspensionCompDamp", 0xC0, 0.14f),
            ("fSuspensionReboundDamp", 0xC4, 0.21f), ("fSuspensionUpperLimit", 0xC8, 0.1f),
            ("fSuspensionLowerLimit", 0xCC, -0.12f), ("fSuspensionBiasFront", 0xD4, 1.04f),
            ("fSuspensionBiasRear", 0xD8, 0.96f), ("fAntiRollBarForce", 0xDC, 0.8f),
            ("fAntiRollBarBiasFront", 0xE0, 1.2f), ("fAntiRollBarBiasRear", 0xE4, 0.8f),
            ("fRollCentreHeightFront", 0xE8, 0.32f), ("fRollCentreHeightRear", 0xEC, 0.3f)
        };

        // Handling data belongs to the model, so every vehicle of a model shares one block.
        private static readonly Dictionary<int, IntPtr> ModelHandling = new Dictionary<int, IntPtr>();

        private float speed;

        internal Vehicle(int modelHash)
        {
            Model = new Model(modelHash);
            IntPtr handling;
            if (!ModelHandling.TryGetValue(modelHash, out handling))
            {
                handling = Marshal.AllocHGlobal(0x100);
                foreach (var field in Handling)
                {
                    Marshal.WriteInt32(handling, field.Offset, BitConverter.ToInt32(BitConverter.GetBytes(field.Stock), 0));
                }
                ModelHandling[modelHash] = handling;
            }
            MemoryAddress = Marshal.AllocHGlobal(0x900);
            Marshal.WriteIntPtr(MemoryAddress, 0x850, handling);
        }

        public Model Model { get; }
        public IntPtr MemoryAddress { get; }

        // The game holds a vehicle under its max speed.
        public float Speed
        {
            get { return System.Math.Min(speed, MaxSpeed); }
            internal set { speed = value; }
        }

        public float MaxSpeed { get; set; } = 50f;

        internal bool EngineRunning = true;
        internal float TorqueMultiplier = 1f;
        internal float PowerMultiplier = 1f;
        internal int SuspensionRefits;

        // The vehicle stands level at the world's origin, facing north.
        public override Vector3 Position => new Vector3();
        public override Vector3 Rotation => new Vector3();

        internal float ReadHandling(int offset) => BitConverter.ToSingle(BitConverter.GetBytes(Marshal.ReadInt32(Marshal.ReadIntPtr(MemoryAddress, 0x850), offset)), 0);
    }
}
