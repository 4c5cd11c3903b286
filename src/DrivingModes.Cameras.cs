/*
 * Lets the player tune a vehicle and its cameras from menus, and renders a scripted camera in
 * place of the game's own. The anti-roll bar and roll-centre edit methods change a value only
 * while its menu item is selected, write it into handling, and then force a vehicle reload. The
 * drive-mode and camera "show" methods copy the preset or camera fields selected by modeCounter or
 * camCurrentMode into menu item texts. ManageHUD and ManageCam adjust fields on left/right input
 * and fetch settings again when their menu is exited. ManageCam then hands off to ShowCam, which
 * picks a render method per camera mode and sets World.RenderingCamera back to null whenever
 * CustomVehicleCam should not be shown.
 */
using System;
using System.Windows.Forms;
using Math = System.Math;
using GTA;
using GTA.Math;
using GTA.Native;

namespace DrivingModes
{
	public partial class DrivingModes : Script
	{
		//Edit simulated Anti-Roll Bar Force value and apply it to handling
		private float EditAntiRollBarForce(float modefloat, NativeUI.UIMenuItem highlighted)
		{
			// The value changes only while this menu item is selected; otherwise the incoming
			// value comes back untouched. The edited result is rounded to 4 decimals (0.123456
			// becomes 0.1235) before it goes to handling. forceReloadVeh runs after the handling
			// write, so the reload picks up the new value.
			if (highlighted.Selected)
			{
				modefloat = (float)Math.Round(EditMemoryItem(ItemfAntiRollBarForce, modefloat), 4);
				setAntiRollBarForce(modefloat);
				forceReloadVeh();
			}
			return modefloat;
		}

		//Set simulated Anti-Roll Bar Force value to handling
		private void setAntiRollBarForce(float value)
		{
			// Unlike the front bias, this value is written to handling unchanged.
			setHandlingValue(fAntiRollBarForce, value);
		}

		//Edit simulated Anti-Roll Bar Bias Front value and apply it to handling
		private float EditAntiRollBarBiasFront(float modefloat, NativeUI.UIMenuItem highlighted)
		{
			if (highlighted.Selected)
			{
				// Same select, round to 4 decimals, apply, reload sequence as the anti-roll bar
				// force edit.
				modefloat = (float)Math.Round(EditMemoryItem(ItemfAntiRollBarBiasFront, modefloat), 4);
				setAntiRollBarBiasFront(modefloat);
				forceReloadVeh();
			}
			return modefloat;
		}

		//Set simulated Anti-Roll Bar Bias Front value to handling
		private void setAntiRollBarBiasFront(float value)
		{
			// One menu value drives two handling fields: rear = 2(1 - v) and front = 2v, so the
			// pair always sums to 2. For example, v = 0.6 gives rear 0.8 and front 1.2, and v =
			// 0.5 splits them evenly at 1 and 1.
			setHandlingValue(fAntiRollBarBiasRear, 2f * (1f - value));
			setHandlingValue(fAntiRollBarBiasFront, value * 2f);
		}

		//Edit simulated Roll Centre Height Front value and apply it to handling
		private float EditRollCentreHeightFront(float modefloat, NativeUI.UIMenuItem highlighted)
		{
			if (highlighted.Selected)
			{
				// Rounded to 4 decimals, written to handling, then the vehicle is reloaded. The
				// order matches the other edit methods.
				modefloat = (float)Math.Round(EditMemoryItem(ItemfRollCentreHeightFront, modefloat), 4);
				setRollCentreHeightFront(modefloat);
				forceReloadVeh();
			}
			return modefloat;
		}

		//Set simulated Roll Centre Height Front value to handling
		private void setRollCentreHeightFront(float value)
		{
			// Passed through to handling with no scaling.
			setHandlingValue(fRollCentreHeightFront, value);
		}

		//Edit simulated Roll Centre Height Rear value and apply it to handling
		private float EditRollCentreHeightRear(float modefloat, NativeUI.UIMenuItem highlighted)
		{
			if (highlighted.Selected)
			{
				// Same select, round, apply, reload pattern for the rear roll-centre height.
				modefloat = (float)Math.Round(EditMemoryItem(ItemfRollCentreHeightRear, modefloat), 4);
				setRollCentreHeightRear(modefloat);
				forceReloadVeh();
			}
			return modefloat;
		}

		//Set simulated Roll Centre Height Rear value to handling
		private void setRollCentreHeightRear(float value)
		{
			// Passed through to handling with no scaling.
			setHandlingValue(fRollCentreHeightRear, value);
		}

		//Show Drive Mode name
		private void showCurrentDMode()
		{
			//Show Drive Mode
			switch (modeCounter)
			{
				// The label is written only when it differs, so calling this every tick does not
				// reassign unchanged text. Any modeCounter outside -2..2 leaves the previous label
				// in place.
				case -2:
					if (CurrentDMode.Text != "Current Drive Mode: Eco Pro")
					{
						CurrentDMode.Text = "Current Drive Mode: Eco Pro";
					}
					break;
				case -1:
					if (CurrentDMode.Text != "Current Drive Mode: Comfort")
					{
						CurrentDMode.Text = "Current Drive Mode: Comfort";
					}
					break;
				case 0:
					if (CurrentDMode.Text != "Current Drive Mode: Default")
					{
						CurrentDMode.Text = "Current Drive Mode: Default";
					}
					break;
				case 1:
					if (CurrentDMode.Text != "Current Drive Mode: Sport")
					{
						CurrentDMode.Text = "Current Drive Mode: Sport";
					}
					break;
				case 2:
					if (CurrentDMode.Text != "Current Drive Mode: Sport+")
					{
						CurrentDMode.Text = "Current Drive Mode: Sport+";
					}
					break;
			}
		}

		/// <summary>
		/// Fills every drive-setting menu item with the preset fields of the mode in modeCounter. A
		/// value outside -2..2 updates nothing, so the items keep the texts from the last valid
		/// mode.
		/// </summary>
		private void showCurrentDriveSettings()
		{
			//Show Drive Mode Settings
			if (modeCounter == -2)
			{
				// Eco Pro (-2) is the only mode that shows a numeric Speed Limit. Every other mode
				// shows the string "Default" for it.
				SetVehValuesMenuText(ItemfSteeringLock, "fSteeringLock", EcofSteeringLock);
				SetVehValuesMenuText(ItemfTractionCurveMax, "fTractionCurveMax", EcofTractionCurveMax);
				SetVehValuesMenuText(ItemfTractionCurveMin, "fTractionCurveMin", EcofTractionCurveMin);
				SetVehValuesMenuText(ItemfTractionCurveLateral, "fTractionCurveLateral", EcofTractionCurveLateral);
				SetVehValuesMenuText(ItemfSuspensionForce, "fSuspensionForce", EcofSuspensionForce);
				SetVehValuesMenuText(ItemfSuspensionCompDamp, "fSuspensionCompDamp", EcofSuspensionCompDamp);
				SetVehValuesMenuText(ItemfSuspensionReboundDamp, "fSuspensionReboundDamp", EcofSuspensionReboundDamp);
				SetVehValuesMenuText(ItemfSuspensionUpperLimit, "fSuspensionUpperLimit", EcofSuspensionUpperLimit);
				SetVehValuesMenuText(ItemfSuspensionLowerLimit, "fSuspensionLowerLimit", EcofSuspensionLowerLimit);
				SetVehValuesMenuText(ItemfSuspensionBiasFront, "fSuspensionBiasFront", EcofSuspensionBiasFront);
				SetVehValuesMenuText(ItemfAntiRollBarForce, "fAntiRollBarForce", EcofAntiRollBarForce);
				SetVehValuesMenuText(ItemfAntiRollBarBiasFront, "fAntiRollBarBiasFront", EcofAntiRollBarBiasFront);
				SetVehValuesMenuText(ItemfRollCentreHeightFront, "fRollCentreHeightFront", EcofRollCentreHeightFront);
				SetVehValuesMenuText(ItemfRollCentreHeightRear, "fRollCentreHeightRear", EcofRollCentreHeightRear);
				SetVehValuesMenuText(ItemTorqueMult, "Torque Multiplier", EcoTorqueMult);
				SetVehValuesMenuText(ItemEngPowMult, "Engine Power Multiplier", EcoEngPowMult);
				SetVehValuesMenuText(ItemSpeed, "Speed Limit", EcoSpeed);
			}
			else if (modeCounter == -1)
			{
				// Comfort shows its own torque and engine-power multipliers but no speed limit
				// value.
				SetVehValuesMenuText(ItemfSteeringLock, "fSteeringLock", ComffSteeringLock);
				SetVehValuesMenuText(ItemfTractionCurveMax, "fTractionCurveMax", ComffTractionCurveMax);
				SetVehValuesMenuText(ItemfTractionCurveMin, "fTractionCurveMin", ComffTractionCurveMin);
				SetVehValuesMenuText(ItemfTractionCurveLateral, "fTractionCurveLateral", ComffTractionCurveLateral);
				SetVehValuesMenuText(ItemfSuspensionForce, "fSuspensionForce", ComffSuspensionForce);
				SetVehValuesMenuText(ItemfSuspensionCompDamp, "fSuspensionCompDamp", ComffSuspensionCompDamp);
				SetVehValuesMenuText(ItemfSuspensionReboundDamp, "fSuspensionReboundDamp", ComffSuspensionReboundDamp);
				SetVehValuesMenuText(ItemfSuspensionUpperLimit, "fSuspensionUpperLimit", ComffSuspensionUpperLimit);
				SetVehValuesMenuText(ItemfSuspensionLowerLimit, "fSuspensionLowerLimit", ComffSuspensionLowerLimit);
				SetVehValuesMenuText(ItemfSuspensionBiasFront, "fSuspensionBiasFront", ComffSuspensionBiasFront);
				SetVehValuesMenuText(ItemfAntiRollBarForce, "fAntiRollBarForce", ComffAntiRollBarForce);
				SetVehValuesMenuText(ItemfAntiRollBarBiasFront, "fAntiRollBarBiasFront", ComffAntiRollBarBiasFront);
				SetVehValuesMenuText(ItemfRollCentreHeightFront, "fRollCentreHeightFront", ComffRollCentreHeightFront);
				SetVehValuesMenuText(ItemfRollCentreHeightRear, "fRollCentreHeightRear", ComffRollCentreHeightRear);
				SetVehValuesMenuText(ItemTorqueMult, "Torque Multiplier", ComfTorqueMult);
				SetVehValuesMenuText(ItemEngPowMult, "Engine Power Multiplier", ComfEngPowMult);
				SetVehStringMenuText(ItemSpeed, "Speed Limit", "Default");
			}
			else if (modeCounter == 0)
			{
				// Default mode (0) shows numeric handling presets, but the torque multiplier,
				// engine-power multiplier and speed limit all show "Default" instead of a number.
				SetVehValuesMenuText(ItemfSteeringLock, "fSteeringLock", DefaultfSteeringLock);
				SetVehValuesMenuText(ItemfTractionCurveMax, "fTractionCurveMax", DefaultfTractionCurveMax);
				SetVehValuesMenuText(ItemfTractionCurveMin, "fTractionCurveMin", DefaultfTractionCurveMin);
				SetVehValuesMenuText(ItemfTractionCurveLateral, "fTractionCurveLateral", DefaultfTractionCurveLateral);
				SetVehValuesMenuText(ItemfSuspensionForce, "fSuspensionForce", DefaultfSuspensionForce);
				SetVehValuesMenuText(ItemfSuspensionCompDamp, "fSuspensionCompDamp", DefaultfSuspensionCompDamp);
				SetVehValuesMenuText(ItemfSuspensionReboundDamp, "fSuspensionReboundDamp", DefaultfSuspensionReboundDamp);
				SetVehValuesMenuText(ItemfSuspensionUpperLimit, "fSuspensionUpperLimit", DefaultfSuspensionUpperLimit);
				SetVehValuesMenuText(ItemfSuspensionLowerLimit, "fSuspensionLowerLimit", DefaultfSuspensionLowerLimit);
				SetVehValuesMenuText(ItemfSuspensionBiasFront, "fSuspensionBiasFront", DefaultfSuspensionBiasFront);
				SetVehValuesMenuText(ItemfAntiRollBarForce, "fAntiRollBarForce", DefaultfAntiRollBarForce);
				SetVehValuesMenuText(ItemfAntiRollBarBiasFront, "fAntiRollBarBiasFront", DefaultfAntiRollBarBiasFront);
				SetVehValuesMenuText(ItemfRollCentreHeightFront, "fRollCentreHeightFront", DefaultfRollCentreHeightFront);
				SetVehValuesMenuText(ItemfRollCentreHeightRear, "fRollCentreHeightRear", DefaultfRollCentreHeightRear);
				SetVehStringMenuText(ItemTorqueMult, "Torque Multiplier", "Default");
				SetVehStringMenuText(ItemEngPowMult, "Engine Power Multiplier", "Default");
				SetVehStringMenuText(ItemSpeed, "Speed Limit", "Default");
			}
			else if (modeCounter == 1)
			{
				// Sport follows the same layout as Comfort, with numeric multipliers and a
				// "Default" speed limit.
				SetVehValuesMenuText(ItemfSteeringLock, "fSteeringLock", SportfSteeringLock);
				SetVehValuesMenuText(ItemfTractionCurveMax, "fTractionCurveMax", SportfTractionCurveMax);
				SetVehValuesMenuText(ItemfTractionCurveMin, "fTractionCurveMin", SportfTractionCurveMin);
				SetVehValuesMenuText(ItemfTractionCurveLateral, "fTractionCurveLateral", SportfTractionCurveLateral);
				SetVehValuesMenuText(ItemfSuspensionForce, "fSuspensionForce", SportfSuspensionForce);
				SetVehValuesMenuText(ItemfSuspensionCompDamp, "fSuspensionCompDamp", SportfSuspensionCompDamp);
				SetVehValuesMenuText(ItemfSuspensionReboundDamp, "fSuspensionReboundDamp", SportfSuspensionReboundDamp);
				SetVehValuesMenuText(ItemfSuspensionUpperLimit, "fSuspensionUpperLimit", SportfSuspensionUpperLimit);
				SetVehValuesMenuText(ItemfSuspensionLowerLimit, "fSuspensionLowerLimit", SportfSuspensionLowerLimit);
				SetVehValuesMenuText(ItemfSuspensionBiasFront, "fSuspensionBiasFront", SportfSuspensionBiasFront);
				SetVehValuesMenuText(ItemfAntiRollBarForce, "fAntiRollBarForce", SportfAntiRollBarForce);
				SetVehValuesMenuText(ItemfAntiRollBarBiasFront, "fAntiRollBarBiasFront", SportfAntiRollBarBiasFront);
				SetVehValuesMenuText(ItemfRollCentreHeightFront, "fRollCentreHeightFront", SportfRollCentreHeightFront);
				SetVehValuesMenuText(ItemfRollCentreHeightRear, "fRollCentreHeightRear", SportfRollCentreHeightRear);
				SetVehValuesMenuText(ItemTorqueMult, "Torque Multiplier", SportTorqueMult);
				SetVehValuesMenuText(ItemEngPowMult, "Engine Power Multiplier", SportEngPowMult);
				SetVehStringMenuText(ItemSpeed, "Speed Limit", "Default");
			}
			else if (modeCounter == 2)
			{
				// Sport+ follows the same layout as Sport, reading its own preset fields.
				SetVehValuesMenuText(ItemfSteeringLock, "fSteeringLock", SportPlusfSteeringLock);
				SetVehValuesMenuText(ItemfTractionCurveMax, "fTractionCurveMax", SportPlusfTractionCurveMax);
				SetVehValuesMenuText(ItemfTractionCurveMin, "fTractionCurveMin", SportPlusfTractionCurveMin);
				SetVehValuesMenuText(ItemfTractionCurveLateral, "fTractionCurveLateral", SportPlusfTractionCurveLateral);
				SetVehValuesMenuText(ItemfSuspensionForce, "fSuspensionForce", SportPlusfSuspensionForce);
				SetVehValuesMenuText(ItemfSuspensionCompDamp, "fSuspensionCompDamp", SportPlusfSuspensionCompDamp);
				SetVehValuesMenuText(ItemfSuspensionReboundDamp, "fSuspensionReboundDamp", SportPlusfSuspensionReboundDamp);
				SetVehValuesMenuText(ItemfSuspensionUpperLimit, "fSuspensionUpperLimit", SportPlusfSuspensionUpperLimit);
				SetVehValuesMenuText(ItemfSuspensionLowerLimit, "fSuspensionLowerLimit", SportPlusfSuspensionLowerLimit);
				SetVehValuesMenuText(ItemfSuspensionBiasFront, "fSuspensionBiasFront", SportPlusfSuspensionBiasFront);
				SetVehValuesMenuText(ItemfAntiRollBarForce, "fAntiRollBarForce", SportPlusfAntiRollBarForce);
				SetVehValuesMenuText(ItemfAntiRollBarBiasFront, "fAntiRollBarBiasFront", SportPlusfAntiRollBarBiasFront);
				SetVehValuesMenuText(ItemfRollCentreHeightFront, "fRollCentreHeightFront", SportPlusfRollCentreHeightFront);
				SetVehValuesMenuText(ItemfRollCentreHeightRear, "fRollCentreHeightRear", SportPlusfRollCentreHeightRear);
				SetVehValuesMenuText(ItemTorqueMult, "Torque Multiplier", SportPlusTorqueMult);
				SetVehValuesMenuText(ItemEngPowMult, "Engine Power Multiplier", SportPlusEngPowMult);
				SetVehStringMenuText(ItemSpeed, "Speed Limit", "Default");
			}
		}

		//The whole function is to set editing values in HUD Editor and show them
		private void ManageHUD()
		{
			// Nothing here runs unless the HUD editor menu is visible, so the fields are neither
			// displayed nor edited while it is closed.
			if (HUDeditor.Visible)
			{
				//Show setting values
				ShowHudValues(ItemBgXpos, "Background X Position", BgXpos);
				// Each ShowHudValues call pairs a menu item with its label and the current field
				// value, so the menu reflects edits made on earlier ticks.
				ShowHudValues(ItemBgYpos, "Background Y Position", BgYpos);
				ShowHudValues(ItemBgWidth, "Background Width", BgWidth);
				ShowHudValues(ItemBgHeight, "Background Height", BgHeight);
				ShowHudValues(ItemFontType, "Font Type", FontType);
				ShowHudValues(ItemFontSize, "Font Size", FontSize);
				ShowHudValues(ItemModeNameXPos, "Text X Position", ModeNameXPos);
				ShowHudValues(ItemModeNameYPos, "Text Y Position", ModeNameYPos);
				ShowHudValues(ItemModeNameOffset, "Text Offset Position", ModeNameOffset);

				//Set Keyboard and Gamepad values
				if (isPressingLeft()
					|| isPressingRight())
				{
					// Each edit call is given its own menu item, so only the
					// highlighted one changes value; the true flag marks the font type as a whole
					// number before the cast to int.
					BgXpos = EditHUDItem(ItemBgXpos, BgXpos, false);
					BgYpos = EditHUDItem(ItemBgYpos, BgYpos, false);
					BgWidth = EditHUDItem(ItemBgWidth, BgWidth, false);
					BgHeight = EditHUDItem(ItemBgHeight, BgHeight, false);
					FontType = (int)EditHUDItem(ItemFontType, FontType, true);
					FontSize = EditHUDItem(ItemFontSize, FontSize, false);
					ModeNameXPos = EditHUDItem(ItemModeNameXPos, ModeNameXPos, false);
					ModeNameYPos = EditHUDItem(ItemModeNameYPos, ModeNameYPos, false);
					ModeNameOffset = EditHUDItem(ItemModeNameOffset, ModeNameOffset, false);
				}

				// Settings are fetched again only on the tick the HUD menu is exited, not after
				// each individual edit.
				if (justExitHUDMenu())
				{
					GetHudSettings();
				}
			}
		}

		//The whole function is to set editing values in CamEditor and show them
		private void ManageCam()
		{
			// The editor section shows and edits only the field set that belongs to
			// camCurrentMode. Mode 0 and any other value skip both showing and editing.
			if (CamEditor.Visible)
			{
				if (camCurrentMode == 1)
				{
					ShowCamValues(ItemCamFOV, "Camera FOV", CamFOV1);
					ShowCamValues(ItemCamXpos, "Camera X Position", CamXpos);
					ShowCamValues(ItemCamYpos, "Camera Y Position", CamYpos);
					ShowCamValues(ItemCamZpos, "Camera Z Position", CamZpos);
					ShowCamValues(ItemCamXrot, "Camera X Rotation", CamXrot);
					ShowCamValues(ItemCamYrot, "Camera Y Rotation", CamYrot);
					ShowCamValues(ItemCamZrot, "Camera Z Rotation", CamZrot);
				}
				else if (camCurrentMode == 2)
				{
					// Mode 2 has its own FOV, position and rotation fields, separate from mode 1.
					ShowCamValues(ItemCamFOV, "Camera FOV", CamFOV2);
					ShowCamValues(ItemCamXpos, "Camera X Position", CamXpos2);
					ShowCamValues(ItemCamYpos, "Camera Y Position", CamYpos2);
					ShowCamValues(ItemCamZpos, "Camera Z Position", CamZpos2);
					ShowCamValues(ItemCamXrot, "Camera X Rotation", CamXrot2);
					ShowCamValues(ItemCamYrot, "Camera Y Rotation", CamYrot2);
					ShowCamValues(ItemCamZrot, "Camera Z Rotation", CamZrot2);
				}
				else if (camCurrentMode == 3)
				{
					// Mode 3 has no FOV or rotation items. It uses a look-at point
					// (CamXpoint/Ypoint/Zpoint) instead.
					ShowCamValues(ItemCamXpos, "Camera X Position", CamXpos3);
					ShowCamValues(ItemCamYpos, "Camera Y Position", CamYpos3);
					ShowCamValues(ItemCamZpos, "Camera Z Position", CamZpos3);
					ShowCamValues(ItemCamXpoint, "Camera X Point", CamXpoint);
					ShowCamValues(ItemCamYpoint, "Camera Y Point", CamYpoint);
					ShowCamValues(ItemCamZpoint, "Camera Z Point", CamZpoint);
				}

				if (isPressingLeft()
					|| isPressingRight())
				{
					if (camCurrentMode == 1)
					{
						// Each edited camera value is rounded to 2 decimals, so 0.456 is stored as
						// 0.46. Every field is passed together with its own menu item.
						CamFOV1 = (float)Math.Round(EditCamItem(ItemCamFOV, CamFOV1), 2);
						CamXpos = (float)Math.Round(EditCamItem(ItemCamXpos, CamXpos), 2);
						CamYpos = (float)Math.Round(EditCamItem(ItemCamYpos, CamYpos), 2);
						CamZpos = (float)Math.Round(EditCamItem(ItemCamZpos, CamZpos), 2);
						CamXrot = (float)Math.Round(EditCamItem(ItemCamXrot, CamXrot), 2);
						CamYrot = (float)Math.Round(EditCamItem(ItemCamYrot, CamYrot), 2);
						CamZrot = (float)Math.Round(EditCamItem(ItemCamZrot, CamZrot), 2);
					}
					else if (camCurrentMode == 2)
					{
						// Mode 2 edits write back to the *2 fields, so mode 1 values are left
						// unchanged.
						CamFOV2 = (float)Math.Round(EditCamItem(ItemCamFOV, CamFOV2), 2);
						CamXpos2 = (float)Math.Round(EditCamItem(ItemCamXpos, CamXpos2), 2);
						CamYpos2 = (float)Math.Round(EditCamItem(ItemCamYpos, CamYpos2), 2);
						CamZpos2 = (float)Math.Round(EditCamItem(ItemCamZpos, CamZpos2), 2);
						CamXrot2 = (float)Math.Round(EditCamItem(ItemCamXrot, CamXrot2), 2);
						CamYrot2 = (float)Math.Round(EditCamItem(ItemCamYrot, CamYrot2), 2);
						CamZrot2 = (float)Math.Round(EditCamItem(ItemCamZrot, CamZrot2), 2);
					}
					else if (camCurrentMode == 3)
					{
						// Mode 3 edits only the position offsets and the look-at point, matching
						// the items it displays.
						CamXpos3 = (float)Math.Round(EditCamItem(ItemCamXpos, CamXpos3), 2);
						CamYpos3 = (float)Math.Round(EditCamItem(ItemCamYpos, CamYpos3), 2);
						CamZpos3 = (float)Math.Round(EditCamItem(ItemCamZpos, CamZpos3), 2);
						CamXpoint = (float)Math.Round(EditCamItem(ItemCamXpoint, CamXpoint), 2);
						CamYpoint = (float)Math.Round(EditCamItem(ItemCamYpoint, CamYpoint), 2);
						CamZpoint = (float)Math.Round(EditCamItem(ItemCamZpoint, CamZpoint), 2);
					}
				}

				// Camera settings are fetched again only on the tick the camera menu is exited.
				if (justExitCamMenu())
				{
					GetCamSettings();
				}
			}

			// These two calls sit outside the visibility check, so view-mode handling and camera
			// rendering run on every call, whether or not the editor is open.
			ManageGameplayCamViewMode();
			ShowCam();
		}

		//To avoid creating new cameras
		private void SetupCameraOnce()
		{
			// A camera reference whose game camera no longer exists resets the timer to 50. That
			// reset makes the block below create a fresh camera. A null reference does not trigger
			// the reset.
			if (CustomVehicleCam != null
				&& !CustomVehicleCam.Exists())
			{
				CameraCreationTimer = 50;
			}

			// The timer counts up to 200 and then stops. The camera is created only on the tick
			// the timer equals 50. Starting from 0, that happens after 50 calls. After a reset to
			// 50, it happens on the very next call.
			if (CameraCreationTimer < 200)
			{
				if (CameraCreationTimer == 50)
				{
					// The new camera starts at the vehicle's position and rotation, using the
					// gameplay camera's current field of view.
					CustomVehicleCam = World.CreateCamera(veh.Position, veh.Rotation, GameplayCamera.FieldOfView);
				}

				CameraCreationTimer++;
			}
		}

		//Show Camera Mode name
		private void showCurrentCamMode()
		{
			//Show Camera
			switch (camCurrentMode)
			{
				// The label is written only when it differs. A camCurrentMode outside 0..3 leaves
				// the previous label.
				case 0:
					if (CurrentCamera.Text != "Current Camera: Default Camera")
					{
						CurrentCamera.Text = "Current Camera: Default Camera";
					}
					break;
				case 1:
					if (CurrentCamera.Text != "Current Camera: First-Person Camera")
					{
						CurrentCamera.Text = "Current Camera: First-Person Camera";
					}
					break;
				case 2:
					if (CurrentCamera.Text != "Current Camera: Bonnet Camera")
					{
						CurrentCamera.Text = "Current Camera: Bonnet Camera";
					}
					break;
				case 3:
					if (CurrentCamera.Text != "Current Camera: Third-Person Camera")
					{
						CurrentCamera.Text = "Current Camera: Third-Person Camera";
					}
					break;
			}
		}

		/// <summary>
		/// Fills the camera menu texts for camCurrentMode. Items a mode does not use get a notice
		/// string instead of a number. Mode 0 and any other value update nothing.
		/// </summary>
		private void showCurrentCamSettings()
		{
			//Show Camera Settings
			if (camCurrentMode == 1)
			{
				SetCamValuesMenuText(ItemCamFOV, "Camera FOV", CamFOV1);
				SetCamValuesMenuText(ItemCamXpos, "Camera X Position", CamXpos);
				SetCamValuesMenuText(ItemCamYpos, "Camera Y Position", CamYpos);
				SetCamValuesMenuText(ItemCamZpos, "Camera Z Position", CamZpos);
				SetCamValuesMenuText(ItemCamXrot, "Camera X Rotation", CamXrot);
				SetCamValuesMenuText(ItemCamYrot, "Camera Y Rotation", CamYrot);
				SetCamValuesMenuText(ItemCamZrot, "Camera Z Rotation", CamZrot);
				// First-person mode has no look-at point, so the point items show a text notice.
				SetCamStringMenuText(ItemCamXpoint, "Camera X Point", "Third-Person mode ONLY");
				SetCamStringMenuText(ItemCamYpoint, "Camera Y Point", "Third-Person mode ONLY");
				SetCamStringMenuText(ItemCamZpoint, "Camera Z Point", "Third-Person mode ONLY");
			}
			else if (camCurrentMode == 2)
			{
				SetCamValuesMenuText(ItemCamFOV, "Camera FOV", CamFOV2);
				SetCamValuesMenuText(ItemCamXpos, "Camera X Position", CamXpos2);
				SetCamValuesMenuText(ItemCamYpos, "Camera Y Position", CamYpos2);
				SetCamValuesMenuText(ItemCamZpos, "Camera Z Position", CamZpos2);
				SetCamValuesMenuText(ItemCamXrot, "Camera X Rotation", CamXrot2);
				SetCamValuesMenuText(ItemCamYrot, "Camera Y Rotation", CamYrot2);
				SetCamValuesMenuText(ItemCamZrot, "Camera Z Rotation", CamZrot2);
				// Bonnet mode also has no look-at point.
				SetCamStringMenuText(ItemCamXpoint, "Camera X Point", "Third-Person mode ONLY");
				SetCamStringMenuText(ItemCamYpoint, "Camera Y Point", "Third-Person mode ONLY");
				SetCamStringMenuText(ItemCamZpoint, "Camera Z Point", "Third-Person mode ONLY");
			}
			else if (camCurrentMode == 3)
			{
				// Third-person mode has no fixed FOV or rotation of its own, since RenderTPPCam
				// copies the gameplay FOV and points at the vehicle. Those items therefore read
				// "Not Supported".
				SetCamStringMenuText(ItemCamFOV, "Camera FOV", "Not Supported");
				SetCamValuesMenuText(ItemCamXpos, "Camera X Position", CamXpos3);
				SetCamValuesMenuText(ItemCamYpos, "Camera Y Position", CamYpos3);
				SetCamValuesMenuText(ItemCamZpos, "Camera Z Position", CamZpos3);
				SetCamStringMenuText(ItemCamXrot, "Camera X Rotation", "Not Supported");
				SetCamStringMenuText(ItemCamYrot, "Camera Y Rotation", "Not Supported");
				SetCamStringMenuText(ItemCamZrot, "Camera Z Rotation", "Not Supported");
				SetCamValuesMenuText(ItemCamXpoint, "Camera X Point", CamXpoint);
				SetCamValuesMenuText(ItemCamYpoint, "Camera Y Point", CamYpoint);
				SetCamValuesMenuText(ItemCamZpoint, "Camera Z Point", CamZpoint);
			}
		}

		private void ShowCam()
		{
			// Every branch where the custom camera should not be shown clears
			// World.RenderingCamera only if it currently equals CustomVehicleCam. A camera set as
			// rendering by other code is left in place.
			if (player.IsInVehicle())
			{
				// Called on every tick spent in a vehicle, before the vehicle check and before any
				// render method reads the look values.
				ResetUpDownLeftRightCamView();
				if (isVehicleSpecial(veh))
				{
					// Called before CamOn is tested on every tick in a qualifying vehicle.
					camSwitchIsPressed();

					if (CamOn)
					{
						if (!GameplayCamera.IsLookingBehind)
						{
							// camCurrentMode 0, or any value other than 1 to 3, calls no render
							// method and leaves World.RenderingCamera as it was.
							if (camCurrentMode == 1)
							{
								RenderFPPCam();
							}
							else if (camCurrentMode == 2)
							{
								RenderBonnCam();
							}
							else if (camCurrentMode == 3)
							{
								RenderTPPCam();
							}
						}
						else
						{
							// Game.GameTime is in milliseconds. This keeps AimWaitTimer 100 ms
							// ahead for as long as the player looks behind, so it expires 100 ms
							// after they stop.
							AimWaitTimer = Game.GameTime + 100;

							if (World.RenderingCamera == CustomVehicleCam)
							{
								World.RenderingCamera = null;
							}
						}
					}
					else
					{
						if (World.RenderingCamera == CustomVehicleCam)
						{
							World.RenderingCamera = null;
						}
					}
				}
				else
				{
					if (World.RenderingCamera == CustomVehicleCam)
					{
						World.RenderingCamera = null;
					}
				}
			}
			else
			{
				if (World.RenderingCamera == CustomVehicleCam)
				{
					World.RenderingCamera = null;
				}
			}
		}

		/// <summary>
		/// Shown only while LookBackAim is false. In that case the camera is set as rendering and
		/// reconfigured every tick.
		/// </summary>
		private void RenderFPPCam()
		{
			if (!LookBackAim)
			{
				World.RenderingCamera = CustomVehicleCam;
				CustomVehicleCam.FieldOfView = CamFOV1;
				Function.Call(Hash.SET_CAM_AFFECTS_AIMING, CustomVehicleCam, true);
				// Clears any point-at target, such as the one RenderTPPCam sets with PointAt.
				// Without it, a previous look-at could override the rotation set below.
				CustomVehicleCam.StopPointing();
				// The eye position is converted into an offset local to the player. The user
				// offsets are then added before attaching, so the camera follows the player's
				// body.
				FPCamOffset = player.GetOffsetFromWorldCoords(eyePosition());
				CustomVehicleCam.AttachTo(player, FPCamOffset + new Vector3(CamXpos, CamYpos, CamZpos));

				// When vehNoRoll() is true, the roll (Y) comes only from CamYrot, so vehicle roll
				// is dropped. In both branches, pitch = vehicle X + CamXrot + look up/down. For
				// example, vehicle X 5, CamXrot -2 and look sum 10 give a pitch of 13.
				if (vehNoRoll())
				{
					CustomVehicleCam.Rotation = new Vector3(veh.Rotation.X + CamXrot + FPLookUpDownValue(), CamYrot,
						veh.Rotation.Z + CamZrot + FPLookLeftRightValue());
				}
				else
				{
					CustomVehicleCam.Rotation = new Vector3(veh.Rotation.X + CamXrot + FPLookUpDownValue(), veh.Rotation.Y + CamYrot,
						veh.Rotation.Z + CamZrot + FPLookLeftRightValue());
				}

				// This native call repeats on every tick the aim control is held, not once per
				// press.
				if (Game.IsControlPressed(2, GTA.Control.VehicleAim))
				{
					Function.Call((Hash)0x0B4DF1FA60C0E664, 14);
				}
			}
			else
			{
				if (World.RenderingCamera == CustomVehicleCam)
				{
					World.RenderingCamera = null;
				}
			}
		}

		/// <summary>
		/// Shown only while LookBackAim is false. The camera is placed in world space on every tick
		/// instead of being attached.
		/// </summary>
		private void RenderBonnCam()
		{
			if (!LookBackAim)
			{
				World.RenderingCamera = CustomVehicleCam;

				// Detaching is needed because first- and third-person modes attach the same
				// camera. Otherwise an earlier attachment would override the position set below.
				CustomVehicleCam.Detach();

				CustomVehicleCam.FieldOfView = CamFOV2;
				Function.Call(Hash.SET_CAM_AFFECTS_AIMING, CustomVehicleCam, true);
				// The offsets run along the vehicle's own axes: CamXpos2 along forward, CamYpos2
				// along right and CamZpos2 along up. With a forward vector of (0,1,0) and CamXpos2
				// = 2, the camera sits 2 units ahead of the vehicle origin.
				CustomVehicleCam.Position = veh.Position + veh.ForwardVector * CamXpos2 + veh.RightVector * CamYpos2 +
											veh.UpVector * CamZpos2;

				// Unlike first-person mode, vehicle roll is always included here, with no
				// vehNoRoll check.
				CustomVehicleCam.Rotation = new Vector3(veh.Rotation.X + CamXrot2 + FPLookUpDownValue(), veh.Rotation.Y + CamYrot2,
					veh.Rotation.Z + CamZrot2 + FPLookLeftRightValue());

				// The same native call as first-person mode, repeated on every tick the aim
				// control is held.
				if (Game.IsControlPressed(2, GTA.Control.VehicleAim))
				{
					Function.Call((Hash)0x0B4DF1FA60C0E664, 14);
				}
			}
			else
			{
				if (World.RenderingCamera == CustomVehicleCam)
				{
					World.RenderingCamera = null;
				}
			}
		}

		/// <summary>
		/// This mode is gated on the aim control rather than on LookBackAim. Holding aim hands the
		/// view back to the game's camera.
		/// </summary>
		private void RenderTPPCam()
		{
			if (!Game.IsControlPressed(2, GTA.Control.VehicleAim))
			{
				World.RenderingCamera = CustomVehicleCam;
				// The FOV is copied from the gameplay camera on every tick, which is why mode 3
				// has no FOV setting of its own.
				CustomVehicleCam.FieldOfView = GameplayCamera.FieldOfView;
				// The gameplay camera's position is taken as an offset local to the player, and
				// the user offsets are added to it. The custom camera therefore tracks the game's
				// third-person placement shifted by CamXpos3..Z.
				TPCamOffset = player.GetOffsetFromWorldCoords(GameplayCamera.Position);
				CustomVehicleCam.AttachTo(player, TPCamOffset + new Vector3(CamXpos3, CamYpos3, CamZpos3));
				// Aims the camera at the vehicle, shifted by the look-at point offsets. This
				// replaces any manual rotation.
				CustomVehicleCam.PointAt(veh, new Vector3(CamXpoint, CamYpoint, CamZpoint));
			}
			else
			{
				if (World.RenderingCamera == CustomVehicleCam)
				{
					World.RenderingCamera = null;
				}
			}
		}

		/// <summary>
		/// Accumulates vertical look input into UpDownSum, which persists across calls, and returns
		/// it as a pitch offset in degrees. Positive input lowers the sum and negative input raises
		/// it. The step is scaled by 7 for keyboard input, by 1 while aiming, and by 3 otherwise.
		/// </summary>
		private float FPLookUpDownValue()
		{
			UpDown = Game.GetControlNormal(2, GTA.Control.LookUpDown);//Mouse Y and Right Stick Y axis

			if (UpDown > 0.0f)
			{
				// The ±45 limit is checked before stepping, so the result can overshoot by one
				// step. For example, -44 with keyboard input 1 becomes -51.
				if (UpDownSum > -45.0f)
				{
					if (isKeyboardInput())
					{
						UpDownSum -= UpDown * 7.0f;
					}
					else if (isAiming())
					{
						UpDownSum -= UpDown * 1.0f;
					}
					else
					{
						UpDownSum -= UpDown * 3.0f;
					}
				}
			}
			else if (UpDown == 0.0f)
			{
				// With no input, the sum is returned unchanged and does not drift back toward zero
				// here.
				return UpDownSum;
			}
			else
			{
				// Mirror of the positive branch. Input is negative here, so subtracting it raises
				// the sum toward the +45 limit.
				if (UpDownSum < 45.0f)
				{
					if (isKeyboardInput())
					{
						UpDownSum -= UpDown * 7.0f;
					}
					else if (isAiming())
					{
						UpDownSum -= UpDown * 1.0f;
					}
					else
					{
						UpDownSum -= UpDown * 3.0f;
					}
				}
			}

			// Returns the possibly updated running sum.
			return UpDownSum;
		}
	}
}
