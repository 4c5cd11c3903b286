// Stand-in for ScriptHookVDotNet's GTA.Camera, GTA.World and GTA.GameplayCamera: scripted cameras keep where
// they are placed, attached or pointed, and the host prints the one rendering.
using System;
using GTA.Math;

namespace GTA
{
    public sealed class Camera
    {
        private Vector3 position;
        private Entity attachedTo;
        private Vector3 attachOffset;
        private Entity pointedAt;
        private Vector3 pointOffset;

        internal Camera(Vector3 position, Vector3 rotation, float fieldOfView)
        {
            this.position = position;
            Rotation = rotation;
            FieldOfView = fieldOfView;
        }

        public float FieldOfView { get; set; }

        public Vector3 Position
        {
            get { return attachedTo != null ? attachedTo.GetOffsetInWorldCoords(attachOffset) : position; }
            set { position = value; }
        }

        // A camera pointed at an entity turns to face it: pitch, no roll, heading.
        private Vector3 rotation;
        public Vector3 Rotation
        {
            get
            {
                if (pointedAt == null)
                {
                    return rotation;
                }
                Vector3 d = pointedAt.GetOffsetInWorldCoords(pointOffset) - Position;
                double toDegrees = 180 / System.Math.PI;
                return new Vector3((float)(System.Math.Atan2(d.Z, System.Math.Sqrt(d.X * d.X + d.Y * d.Y)) * toDegrees), 0f,
                    (float)(System.Math.Atan2(-d.X, d.Y) * toDegrees));
            }
            set { rotation = value; }
        }

        public bool Exists() => true;

        public void AttachTo(Entity entity, Vector3 offset)
        {
            attachedTo = entity;
            attachOffset = offset;
        }

        public void Detach() => attachedTo = null;

        public void PointAt(Entity target, Vector3 offset)
        {
            pointedAt = target;
            pointOffset = offset;
        }

        public void StopPointing() => pointedAt = null;

        public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture,
            "position {0} rotation {1} fov {2:F2}", Position, Rotation, FieldOfView);
    }

    public static class World
    {
        // null while the game's own camera renders.
        public static Camera RenderingCamera { get; set; }

        public static Camera CreateCamera(Vector3 position, Vector3 rotation, float fieldOfView) => new Camera(position, rotation, fieldOfView);
    }

    public static class GameplayCamera
    {
        public static float FieldOfView => 50f;

        // The chase position: behind and above the player's vehicle, or the player.
        public static Vector3 Position
        {
            get
            {
                Ped player = Game.Player.Character;
                return player.CurrentVehicle != null
                    ? player.CurrentVehicle.GetOffsetInWorldCoords(new Vector3(0f, -5.5f, 1.6f))
                    : player.GetOffsetInWorldCoords(new Vector3(0f, -3f, 0.8f));
            }
        }

        public static bool IsLookingBehind => Game.IsControlPressed(0, Control.VehicleLookBehind);

        // The game's own vehicle view: 0 to 2 third-person distances, 4 first-person.
        internal static int ViewMode;
    }
}
