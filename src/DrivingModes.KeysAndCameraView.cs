using System;
using System.Windows.Forms;
using GTA;
using GTA.Math;
using GTA.Native;

namespace DrivingModes
{
    public partial class DrivingModes : Script
    {
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// The menu key opens the main menu, or closes whichever menu is open. It acts when the key is let
        /// go, because the editors' exit checks look for the key held while their menu is still visible.
        /// </summary>
        private void OnKeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == MenuKey)
            {
                if (modMenuPool.IsAnyMenuOpen())
                {
                    modMenuPool.CloseAllMenus();
                }
                else
                {
                    mainMenu.Visible = true;
                }
            }
        }

        /// <summary>
        /// Handling written into memory only reaches the wheels when the game rebuilds them, so the
        /// vehicle's own suspension part (mod type 15) is fitted again.
        /// </summary>
        private void forceReloadVeh()
        {
            Function.Call(Hash.SET_VEHICLE_MOD_KIT, veh, 0);
            Function.Call(Hash.SET_VEHICLE_MOD, veh, 15, Function.Call<int>(Hash.GET_VEHICLE_MOD, veh, 15), false);
        }

        // Lets the game run between batches of handling writes.
        private void Pause(int time)
        {
            Wait(time);
        }

        /// <summary>
        /// The left/right twin of FPLookUpDownValue: accumulates look input into a heading offset in degrees
        /// kept roughly within -90..90, with the same scaling per input device.
        /// </summary>
        private float FPLookLeftRightValue()
        {
            LeftRight = Game.GetControlNormal(2, GTA.Control.LookLeftRight);//Mouse X and Right Stick X axis

            // Input either way moves the sum until it passes its bound on that side.
            if ((LeftRight > 0.0f && LeftRightSum > -90.0f) || (LeftRight < 0.0f && LeftRightSum < 90.0f))
            {
                if (isKeyboardInput())
                {
                    LeftRightSum -= LeftRight * 7.0f;
                }
                else if (isAiming())
                {
                    LeftRightSum -= LeftRight * 1.0f;
                }
                else
                {
                    LeftRightSum -= LeftRight * 3.0f;
                }
            }

            return LeftRightSum;
        }

        private bool isAiming()
        {
            return Game.IsControlPressed(2, GTA.Control.VehicleAim);
        }

        // The head bone (SKEL_Head), where the player's eyes are.
        private Vector3 eyePosition()
        {
            return Function.Call<Vector3>(Hash.GET_PED_BONE_COORDS, player, 31086, 0f, 0f, 0f);
        }

        /// <summary>
        /// The vehicle's roll is left out of the first-person view, keeping the horizon level, while the
        /// vehicle leans less than 45 degrees either way; past that it takes the camera with it.
        /// </summary>
        private bool vehNoRoll()
        {
            return Math.Abs(veh.Rotation.Y) < 45.0f;
        }

        /// <summary>
        /// Counts the frames without look input; after 100 of them the look offsets ease back to centre a
        /// tenth each frame. Any look input starts the count again.
        /// </summary>
        private void ResetUpDownLeftRightCamView()
        {
            if (Game.GetControlNormal(2, GTA.Control.LookUpDown) != 0.0f || Game.GetControlNormal(2, GTA.Control.LookLeftRight) != 0.0f)
            {
                CameraAdjustTimer = 0;
            }
            else if (CameraAdjustTimer < 100)
            {
                CameraAdjustTimer++;
            }
            else
            {
                UpDownSum *= 0.9f;
                LeftRightSum *= 0.9f;
            }
        }

        /// <summary>
        /// While a custom camera is on, the game's own first-person vehicle view (mode 4) would draw over it,
        /// so a third-person view is held instead. The mode found when the camera came on is kept in
        /// lastViewMode and put back when it goes off; 100 means none is kept.
        /// </summary>
        private void ManageGameplayCamViewMode()
        {
            if (CamOn)
            {
                int viewMode = Function.Call<int>(Hash.GET_FOLLOW_VEHICLE_CAM_VIEW_MODE);
                if (lastViewMode == 100)
                {
                    lastViewMode = viewMode;
                }
                if (viewMode == 4)
                {
                    Function.Call(Hash.SET_FOLLOW_VEHICLE_CAM_VIEW_MODE, 0);
                }
            }
            else if (lastViewMode != 100)
            {
                Function.Call(Hash.SET_FOLLOW_VEHICLE_CAM_VIEW_MODE, lastViewMode);
                lastViewMode = 100;
            }
        }

        // The first-person and bonnet cameras stand aside while AimWaitTimer, pushed on by looking behind,
        // has not run out.
        private void EnableBehindAimNow()
        {
            LookBackAim = Game.GameTime < AimWaitTimer;
        }
    }
}
