/*
 * Loads the on-screen HUD layout and colours from HUD.ini, and writes per-vehicle handling
 * profiles into an ini file named after the vehicle's model hash. SetDefaultValues fills the "Eco
 * Pro", "Comfort", "Default", "Sport" and "Sport+" sections with the same base handling set. That
 * set comes from the live values returned by getHandlingValue when DefaultfSteeringLock is 0, and
 * from the Default* fields otherwise; each mode then gets its own fixed engine multipliers. After
 * saving, it calls ReadVehicleValues so the in-memory per-mode fields match the file.
 * SaveEditedValues writes those per-mode fields back unchanged. Both methods need the file to
 * exist already; SaveEditedValues creates an empty one when it is missing and asks the user to
 * retry.
 */
using System;
using GTA;
using NativeUI;
using GTA.Math;
using GTA.Native;
using System.Windows.Forms;
using System.IO;
using System.Drawing;

namespace DrivingModes
{
    public partial class DrivingModes : Script
    {
		#region HUD/OSD

		/// <summary>
		/// Reads every HUD setting from the "HUD" section into class fields. Each GetValue call
		/// falls back to its third argument when the key is absent, so a partial HUD.ini still
		/// gives a complete layout. No value is clamped or checked here, so a colour above 255 or a
		/// negative size reaches the drawing code as written.
		/// </summary>
		void GetHudSettings()
		{
			// The path is relative, so it resolves against the process working directory and not
			// against this script's own folder.
			ScriptSettings config = ScriptSettings.Load("scripts\\DrivingModes\\HUD.ini");

			//Background
			BgXpos = config.GetValue<float>("HUD", "Background X Position", 0.1897008f);
			// Position and size values are plain floats taken as written; the four background
			// values are independent keys with no link between them.
			BgYpos = config.GetValue<float>("HUD", "Background Y Position", 0.8413774f);
			BgWidth = config.GetValue<float>("HUD", "Background Width", 0.03729971f);
			BgHeight = config.GetValue<float>("HUD", "Background Height", 0.09620109f);

			//Text
			FontType = config.GetValue<int>("HUD", "Font Type", 10);
			// Font type is read as an int and font size as a float; both go straight into fields
			// with no check on their range.
			FontSize = config.GetValue<float>("HUD", "Font Size", 0.2843016f);
			ModeNameXPos = config.GetValue<float>("HUD", "Text X Position", 0.1724994f);
			ModeNameYPos = config.GetValue<float>("HUD", "Text Y Position", 0.7904706f);
			// The text offset is a separate key from the text position, so changing one does not
			// shift the other.
			ModeNameOffset = config.GetValue<float>("HUD", "Text Offset Position", 0.0193f);

			//BG Colour
			bgR = config.GetValue<int>("HUD", "Background Red", 0);
			bgG = config.GetValue<int>("HUD", "Background Green", 0);
			bgB = config.GetValue<int>("HUD", "Background Blue", 0);
			// The background alpha defaults to 144 while its RGB defaults to 0, which gives a
			// part-transparent black backing.
			bgA = config.GetValue<int>("HUD", "Background Transparency", 144);

			//Selected Text Colour
			selR = config.GetValue<int>("HUD", "Current Mode Text Red", 255);
			selG = config.GetValue<int>("HUD", "Current Mode Text Green", 0);
			selB = config.GetValue<int>("HUD", "Current Mode Text Blue", 0);
			// The current-mode text defaults to opaque red (255, 0, 0, 255).
			selA = config.GetValue<int>("HUD", "Current Mode Text Transparency", 255);

			//Unselcted Text Colour
			unselR = config.GetValue<int>("HUD", "Other Text Red", 255);
			unselG = config.GetValue<int>("HUD", "Other Text Green", 255);
			unselB = config.GetValue<int>("HUD", "Other Text Blue", 255);
			// Other mode names default to white with alpha 100, so they show fainter than the
			// current mode.
			unselA = config.GetValue<int>("HUD", "Other Text Transparency", 100);
		}

		#endregion

		/// <summary>
		/// Rewrites all mode sections of the vehicle's ini with base handling values plus fixed
		/// per-mode engine multipliers, then reloads them. It does nothing but show a red notice
		/// when the file does not exist, so the vehicle must already have a file.
		/// </summary>
		void SetDefaultValues(string ModelHash)
		{
			// The file name is the ModelHash string joined directly into the path, so the same
			// string must be used when the file is created.
			if (File.Exists("scripts\\DrivingModes\\VehicleLists\\" + ModelHash + ".ini"))
			{
				ScriptSettings Settings = ScriptSettings.Load("scripts\\DrivingModes\\VehicleLists\\" + ModelHash + ".ini");

				#region Set Eco Default Values

				// A DefaultfSteeringLock of 0 is treated as "no stored defaults", and the live
				// handling values are read instead. The same test is repeated before each mode
				// section below.
				if (DefaultfSteeringLock == 0)
				{
					// 57.29578 is 180/π, so this stores the steering lock in degrees; for example,
					// 0.7 from getHandlingValue is written as about 40.1.
					Settings.SetValue("Eco Pro", "fSteeringLock", getHandlingValue(this.fSteeringLock) * 57.29578f);
					Settings.SetValue("Eco Pro", "fTractionCurveMax", getHandlingValue(this.fTractionCurveMax));
					Settings.SetValue("Eco Pro", "fTractionCurveMin", getHandlingValue(this.fTractionCurveMin));
					// Lateral traction gets the same radians-to-degrees factor as steering lock,
					// and only these two keys are converted this way.
					Settings.SetValue("Eco Pro", "fTractionCurveLateral", getHandlingValue(this.fTractionCurveLateral) * 57.29578f);
					Settings.SetValue("Eco Pro", "fSuspensionForce", getHandlingValue(this.fSuspensionForce));
					// Both damping values are stored at ten times the returned value; for example,
					// 0.14 is written as 1.4.
					Settings.SetValue("Eco Pro", "fSuspensionCompDamp", getHandlingValue(this.fSuspensionCompDamp) * 10);
					Settings.SetValue("Eco Pro", "fSuspensionReboundDamp", getHandlingValue(this.fSuspensionReboundDamp) * 10);
					Settings.SetValue("Eco Pro", "fSuspensionUpperLimit", getHandlingValue(this.fSuspensionUpperLimit));
					Settings.SetValue("Eco Pro", "fSuspensionLowerLimit", getHandlingValue(this.fSuspensionLowerLimit));
					// The file keeps a front bias derived from the rear reading as 1 − rear/2; a
					// rear value of 1.0 gives 0.5, and 0.8 gives 0.6.
					Settings.SetValue("Eco Pro", "fSuspensionBiasFront", 1.0f - (getHandlingValue(this.fSuspensionBiasRear) / 2));
					Settings.SetValue("Eco Pro", "fAntiRollBarForce", getHandlingValue(this.fAntiRollBarForce));
					// The anti-roll bar front bias uses the same 1 − rear/2 formula as the
					// suspension bias.
					Settings.SetValue("Eco Pro", "fAntiRollBarBiasFront", 1.0f - (getHandlingValue(this.fAntiRollBarBiasRear) / 2));
					Settings.SetValue("Eco Pro", "fRollCentreHeightFront", getHandlingValue(this.fRollCentreHeightFront));
					Settings.SetValue("Eco Pro", "fRollCentreHeightRear", getHandlingValue(this.fRollCentreHeightRear));
				}
				else
				{
					// The stored Default* fields are written as they are, with no degree, ×10 or
					// bias conversion. They must therefore already hold values in the units the
					// file uses.
					Settings.SetValue("Eco Pro", "fSteeringLock", DefaultfSteeringLock);
					Settings.SetValue("Eco Pro", "fTractionCurveMax", DefaultfTractionCurveMax);
					Settings.SetValue("Eco Pro", "fTractionCurveMin", DefaultfTractionCurveMin);
					Settings.SetValue("Eco Pro", "fTractionCurveLateral", DefaultfTractionCurveLateral);
					Settings.SetValue("Eco Pro", "fSuspensionForce", DefaultfSuspensionForce);
					Settings.SetValue("Eco Pro", "fSuspensionCompDamp", DefaultfSuspensionCompDamp);
					Settings.SetValue("Eco Pro", "fSuspensionReboundDamp", DefaultfSuspensionReboundDamp);
					Settings.SetValue("Eco Pro", "fSuspensionUpperLimit", DefaultfSuspensionUpperLimit);
					Settings.SetValue("Eco Pro", "fSuspensionLowerLimit", DefaultfSuspensionLowerLimit);
					Settings.SetValue("Eco Pro", "fSuspensionBiasFront", DefaultfSuspensionBiasFront);
					Settings.SetValue("Eco Pro", "fAntiRollBarForce", DefaultfAntiRollBarForce);
					Settings.SetValue("Eco Pro", "fAntiRollBarBiasFront", DefaultfAntiRollBarBiasFront);
					Settings.SetValue("Eco Pro", "fRollCentreHeightFront", DefaultfRollCentreHeightFront);
					Settings.SetValue("Eco Pro", "fRollCentreHeightRear", DefaultfRollCentreHeightRear);
				}

				// Engine multipliers are fixed per mode and do not depend on the branch above. Eco
				// Pro uses torque 0.5 and power 1.0.
				Settings.SetValue("Eco Pro", "Engine Torque Multiplier", 0.5f);
				Settings.SetValue("Eco Pro", "Engine Power Multiplier", 1.0f);
				// Only Eco Pro gets a speed cap key, and it is written as the integer 65.
				Settings.SetValue("Eco Pro", "Max Speed in MPH", 65);

				#endregion

				#region Set Comfort Default Values

				// The Comfort section takes the same base handling set as Eco Pro; the modes
				// differ here only in their engine multipliers.
				if (DefaultfSteeringLock == 0)
				{
					Settings.SetValue("Comfort", "fSteeringLock", getHandlingValue(this.fSteeringLock) * 57.29578f);
					Settings.SetValue("Comfort", "fTractionCurveMax", getHandlingValue(this.fTractionCurveMax));
					Settings.SetValue("Comfort", "fTractionCurveMin", getHandlingValue(this.fTractionCurveMin));
					Settings.SetValue("Comfort", "fTractionCurveLateral", getHandlingValue(this.fTractionCurveLateral) * 57.29578f);
					Settings.SetValue("Comfort", "fSuspensionForce", getHandlingValue(this.fSuspensionForce));
					Settings.SetValue("Comfort", "fSuspensionCompDamp", getHandlingValue(this.fSuspensionCompDamp) * 10);
					Settings.SetValue("Comfort", "fSuspensionReboundDamp", getHandlingValue(this.fSuspensionReboundDamp) * 10);
					Settings.SetValue("Comfort", "fSuspensionUpperLimit", getHandlingValue(this.fSuspensionUpperLimit));
					Settings.SetValue("Comfort", "fSuspensionLowerLimit", getHandlingValue(this.fSuspensionLowerLimit));
					Settings.SetValue("Comfort", "fSuspensionBiasFront", 1.0f - (getHandlingValue(this.fSuspensionBiasRear) / 2));
					Settings.SetValue("Comfort", "fAntiRollBarForce", getHandlingValue(this.fAntiRollBarForce));
					Settings.SetValue("Comfort", "fAntiRollBarBiasFront", 1.0f - (getHandlingValue(this.fAntiRollBarBiasRear) / 2));
					Settings.SetValue("Comfort", "fRollCentreHeightFront", getHandlingValue(this.fRollCentreHeightFront));
					Settings.SetValue("Comfort", "fRollCentreHeightRear", getHandlingValue(this.fRollCentreHeightRear));
				}
				else
				{
					Settings.SetValue("Comfort", "fSteeringLock", DefaultfSteeringLock);
					Settings.SetValue("Comfort", "fTractionCurveMax", DefaultfTractionCurveMax);
					Settings.SetValue("Comfort", "fTractionCurveMin", DefaultfTractionCurveMin);
					Settings.SetValue("Comfort", "fTractionCurveLateral", DefaultfTractionCurveLateral);
					Settings.SetValue("Comfort", "fSuspensionForce", DefaultfSuspensionForce);
					Settings.SetValue("Comfort", "fSuspensionCompDamp", DefaultfSuspensionCompDamp);
					Settings.SetValue("Comfort", "fSuspensionReboundDamp", DefaultfSuspensionReboundDamp);
					Settings.SetValue("Comfort", "fSuspensionUpperLimit", DefaultfSuspensionUpperLimit);
					Settings.SetValue("Comfort", "fSuspensionLowerLimit", DefaultfSuspensionLowerLimit);
					Settings.SetValue("Comfort", "fSuspensionBiasFront", DefaultfSuspensionBiasFront);
					Settings.SetValue("Comfort", "fAntiRollBarForce", DefaultfAntiRollBarForce);
					Settings.SetValue("Comfort", "fAntiRollBarBiasFront", DefaultfAntiRollBarBiasFront);
					Settings.SetValue("Comfort", "fRollCentreHeightFront", DefaultfRollCentreHeightFront);
					Settings.SetValue("Comfort", "fRollCentreHeightRear", DefaultfRollCentreHeightRear);
				}

				// Comfort uses torque 1.05 and power 1.0, and no speed key.
				Settings.SetValue("Comfort", "Engine Torque Multiplier", 1.05f);
				Settings.SetValue("Comfort", "Engine Power Multiplier", 1.0f);

				#endregion

				#region Set Default Values

				// The "Default" section receives only the base handling set and no engine
				// multiplier keys.
				if (DefaultfSteeringLock == 0)
				{
					Settings.SetValue("Default", "fSteeringLock", getHandlingValue(this.fSteeringLock) * 57.29578f);
					Settings.SetValue("Default", "fTractionCurveMax", getHandlingValue(this.fTractionCurveMax));
					Settings.SetValue("Default", "fTractionCurveMin", getHandlingValue(this.fTractionCurveMin));
					Settings.SetValue("Default", "fTractionCurveLateral", getHandlingValue(this.fTractionCurveLateral) * 57.29578f);
					Settings.SetValue("Default", "fSuspensionForce", getHandlingValue(this.fSuspensionForce));
					Settings.SetValue("Default", "fSuspensionCompDamp", getHandlingValue(this.fSuspensionCompDamp) * 10);
					Settings.SetValue("Default", "fSuspensionReboundDamp", getHandlingValue(this.fSuspensionReboundDamp) * 10);
					Settings.SetValue("Default", "fSuspensionUpperLimit", getHandlingValue(this.fSuspensionUpperLimit));
					Settings.SetValue("Default", "fSuspensionLowerLimit", getHandlingValue(this.fSuspensionLowerLimit));
					Settings.SetValue("Default", "fSuspensionBiasFront", 1.0f - (getHandlingValue(this.fSuspensionBiasRear) / 2));
					Settings.SetValue("Default", "fAntiRollBarForce", getHandlingValue(this.fAntiRollBarForce));
					Settings.SetValue("Default", "fAntiRollBarBiasFront", 1.0f - (getHandlingValue(this.fAntiRollBarBiasRear) / 2));
					Settings.SetValue("Default", "fRollCentreHeightFront", getHandlingValue(this.fRollCentreHeightFront));
					Settings.SetValue("Default", "fRollCentreHeightRear", getHandlingValue(this.fRollCentreHeightRear));
				}
				else
				{
					Settings.SetValue("Default", "fSteeringLock", DefaultfSteeringLock);
					Settings.SetValue("Default", "fTractionCurveMax", DefaultfTractionCurveMax);
					Settings.SetValue("Default", "fTractionCurveMin", DefaultfTractionCurveMin);
					Settings.SetValue("Default", "fTractionCurveLateral", DefaultfTractionCurveLateral);
					Settings.SetValue("Default", "fSuspensionForce", DefaultfSuspensionForce);
					Settings.SetValue("Default", "fSuspensionCompDamp", DefaultfSuspensionCompDamp);
					Settings.SetValue("Default", "fSuspensionReboundDamp", DefaultfSuspensionReboundDamp);
					Settings.SetValue("Default", "fSuspensionUpperLimit", DefaultfSuspensionUpperLimit);
					Settings.SetValue("Default", "fSuspensionLowerLimit", DefaultfSuspensionLowerLimit);
					Settings.SetValue("Default", "fSuspensionBiasFront", DefaultfSuspensionBiasFront);
					Settings.SetValue("Default", "fAntiRollBarForce", DefaultfAntiRollBarForce);
					Settings.SetValue("Default", "fAntiRollBarBiasFront", DefaultfAntiRollBarBiasFront);
					Settings.SetValue("Default", "fRollCentreHeightFront", DefaultfRollCentreHeightFront);
					Settings.SetValue("Default", "fRollCentreHeightRear", DefaultfRollCentreHeightRear);
				}

				#endregion

				#region Set Sport Default Values

				// The Sport section is filled from the same source as the sections above.
				if (DefaultfSteeringLock == 0)
				{
					Settings.SetValue("Sport", "fSteeringLock", getHandlingValue(this.fSteeringLock) * 57.29578f);
					Settings.SetValue("Sport", "fTractionCurveMax", getHandlingValue(this.fTractionCurveMax));
					Settings.SetValue("Sport", "fTractionCurveMin", getHandlingValue(this.fTractionCurveMin));
					Settings.SetValue("Sport", "fTractionCurveLateral", getHandlingValue(this.fTractionCurveLateral) * 57.29578f);
					Settings.SetValue("Sport", "fSuspensionForce", getHandlingValue(this.fSuspensionForce));
					Settings.SetValue("Sport", "fSuspensionCompDamp", getHandlingValue(this.fSuspensionCompDamp) * 10);
					Settings.SetValue("Sport", "fSuspensionReboundDamp", getHandlingValue(this.fSuspensionReboundDamp) * 10);
					Settings.SetValue("Sport", "fSuspensionUpperLimit", getHandlingValue(this.fSuspensionUpperLimit));
					Settings.SetValue("Sport", "fSuspensionLowerLimit", getHandlingValue(this.fSuspensionLowerLimit));
					Settings.SetValue("Sport", "fSuspensionBiasFront", 1.0f - (getHandlingValue(this.fSuspensionBiasRear) / 2));
					Settings.SetValue("Sport", "fAntiRollBarForce", getHandlingValue(this.fAntiRollBarForce));
					Settings.SetValue("Sport", "fAntiRollBarBiasFront", 1.0f - (getHandlingValue(this.fAntiRollBarBiasRear) / 2));
					Settings.SetValue("Sport", "fRollCentreHeightFront", getHandlingValue(this.fRollCentreHeightFront));
					Settings.SetValue("Sport", "fRollCentreHeightRear", getHandlingValue(this.fRollCentreHeightRear));
				}
				else
				{
					Settings.SetValue("Sport", "fSteeringLock", DefaultfSteeringLock);
					Settings.SetValue("Sport", "fTractionCurveMax", DefaultfTractionCurveMax);
					Settings.SetValue("Sport", "fTractionCurveMin", DefaultfTractionCurveMin);
					Settings.SetValue("Sport", "fTractionCurveLateral", DefaultfTractionCurveLateral);
					Settings.SetValue("Sport", "fSuspensionForce", DefaultfSuspensionForce);
					Settings.SetValue("Sport", "fSuspensionCompDamp", DefaultfSuspensionCompDamp);
					Settings.SetValue("Sport", "fSuspensionReboundDamp", DefaultfSuspensionReboundDamp);
					Settings.SetValue("Sport", "fSuspensionUpperLimit", DefaultfSuspensionUpperLimit);
					Settings.SetValue("Sport", "fSuspensionLowerLimit", DefaultfSuspensionLowerLimit);
					Settings.SetValue("Sport", "fSuspensionBiasFront", DefaultfSuspensionBiasFront);
					Settings.SetValue("Sport", "fAntiRollBarForce", DefaultfAntiRollBarForce);
					Settings.SetValue("Sport", "fAntiRollBarBiasFront", DefaultfAntiRollBarBiasFront);
					Settings.SetValue("Sport", "fRollCentreHeightFront", DefaultfRollCentreHeightFront);
					Settings.SetValue("Sport", "fRollCentreHeightRear", DefaultfRollCentreHeightRear);
				}

				// Sport leaves both multipliers at 1.0.
				Settings.SetValue("Sport", "Engine Torque Multiplier", 1.0f);
				Settings.SetValue("Sport", "Engine Power Multiplier", 1.0f);

				#endregion

				#region Set Sport+ Default Values

				// The Sport+ section is filled from the same source as the sections above.
				if (DefaultfSteeringLock == 0)
				{
					Settings.SetValue("Sport+", "fSteeringLock", getHandlingValue(this.fSteeringLock) * 57.29578f);
					Settings.SetValue("Sport+", "fTractionCurveMax", getHandlingValue(this.fTractionCurveMax));
					Settings.SetValue("Sport+", "fTractionCurveMin", getHandlingValue(this.fTractionCurveMin));
					Settings.SetValue("Sport+", "fTractionCurveLateral", getHandlingValue(this.fTractionCurveLateral) * 57.29578f);
					Settings.SetValue("Sport+", "fSuspensionForce", getHandlingValue(this.fSuspensionForce));
					Settings.SetValue("Sport+", "fSuspensionCompDamp", getHandlingValue(this.fSuspensionCompDamp) * 10);
					Settings.SetValue("Sport+", "fSuspensionReboundDamp", getHandlingValue(this.fSuspensionReboundDamp) * 10);
					Settings.SetValue("Sport+", "fSuspensionUpperLimit", getHandlingValue(this.fSuspensionUpperLimit));
					Settings.SetValue("Sport+", "fSuspensionLowerLimit", getHandlingValue(this.fSuspensionLowerLimit));
					// Without parentheses, division still binds before subtraction, so this is the
					// same 1 − rear/2 as the other sections.
					Settings.SetValue("Sport+", "fSuspensionBiasFront", 1.0f - getHandlingValue(this.fSuspensionBiasRear) / 2);
					Settings.SetValue("Sport+", "fAntiRollBarForce", getHandlingValue(this.fAntiRollBarForce));
					Settings.SetValue("Sport+", "fAntiRollBarBiasFront", 1.0f - getHandlingValue(this.fAntiRollBarBiasRear) / 2);
					Settings.SetValue("Sport+", "fRollCentreHeightFront", getHandlingValue(this.fRollCentreHeightFront));
					Settings.SetValue("Sport+", "fRollCentreHeightRear", getHandlingValue(this.fRollCentreHeightRear));
				}
				else
				{
					Settings.SetValue("Sport+", "fSteeringLock", DefaultfSteeringLock);
					Settings.SetValue("Sport+", "fTractionCurveMax", DefaultfTractionCurveMax);
					Settings.SetValue("Sport+", "fTractionCurveMin", DefaultfTractionCurveMin);
					Settings.SetValue("Sport+", "fTractionCurveLateral", DefaultfTractionCurveLateral);
					Settings.SetValue("Sport+", "fSuspensionForce", DefaultfSuspensionForce);
					Settings.SetValue("Sport+", "fSuspensionCompDamp", DefaultfSuspensionCompDamp);
					Settings.SetValue("Sport+", "fSuspensionReboundDamp", DefaultfSuspensionReboundDamp);
					Settings.SetValue("Sport+", "fSuspensionUpperLimit", DefaultfSuspensionUpperLimit);
					Settings.SetValue("Sport+", "fSuspensionLowerLimit", DefaultfSuspensionLowerLimit);
					Settings.SetValue("Sport+", "fSuspensionBiasFront", DefaultfSuspensionBiasFront);
					Settings.SetValue("Sport+", "fAntiRollBarForce", DefaultfAntiRollBarForce);
					Settings.SetValue("Sport+", "fAntiRollBarBiasFront", DefaultfAntiRollBarBiasFront);
					Settings.SetValue("Sport+", "fRollCentreHeightFront", DefaultfRollCentreHeightFront);
					Settings.SetValue("Sport+", "fRollCentreHeightRear", DefaultfRollCentreHeightRear);
				}

				// Sport+ is the only mode with both multipliers above 1: torque 1.3 and power 1.1.
				Settings.SetValue("Sport+", "Engine Torque Multiplier", 1.3f);
				Settings.SetValue("Sport+", "Engine Power Multiplier", 1.1f);

				#endregion

				#region Set Miscellaneous

				// Restoring defaults also turns the start-stop option off.
				Settings.SetValue("Systems", "Start-Stop System", false);

				#endregion

				// The save must come before ReadVehicleValues so the reread picks up the values
				// just written, not the old file contents.
				Settings.Save();
				// This call refreshes the in-memory per-mode fields that SaveEditedValues later
				// writes back.
				ReadVehicleValues();

				// The "~g~" prefix is a game text colour code that shows the message in green.
				UI.Notify("~g~ Default settings for this vehicle has been set!");
				// Returning here keeps the failure notice in the else branch from showing after a
				// successful reset.
				return;
			}
			else UI.Notify("~r~ No settings files exists, please add vehicle to list first.");
		}

		/// <summary>
		/// Writes the current in-memory per-mode fields into the vehicle's ini file. Unlike
		/// SetDefaultValues, it applies no unit conversion, so the fields must already hold
		/// file-unit values (degrees, ×10 damping, front bias).
		/// </summary>
		void SaveEditedValues(string ModelHash)
		{
			// The file is looked up with the same path pattern as SetDefaultValues, so both
			// methods work on one file per ModelHash.
			if (File.Exists("scripts\\DrivingModes\\VehicleLists\\" + ModelHash + ".ini"))
			{
				// Loading first keeps any keys this method does not write, since only the listed
				// keys are overwritten before saving.
				ScriptSettings Settings = ScriptSettings.Load("scripts\\DrivingModes\\VehicleLists\\" + ModelHash + ".ini");

				#region Eco Pro

				// Each Eco* field is written under the key that ReadVehicleValues and
				// SetDefaultValues use, so the names must stay in step across those methods.
				Settings.SetValue("Eco Pro", "fSteeringLock", EcofSteeringLock);
				Settings.SetValue("Eco Pro", "fTractionCurveMax", EcofTractionCurveMax);
				Settings.SetValue("Eco Pro", "fTractionCurveMin", EcofTractionCurveMin);
				Settings.SetValue("Eco Pro", "fTractionCurveLateral", EcofTractionCurveLateral);
				Settings.SetValue("Eco Pro", "fSuspensionForce", EcofSuspensionForce);
				Settings.SetValue("Eco Pro", "fSuspensionCompDamp", EcofSuspensionCompDamp);
				Settings.SetValue("Eco Pro", "fSuspensionReboundDamp", EcofSuspensionReboundDamp);
				Settings.SetValue("Eco Pro", "fSuspensionUpperLimit", EcofSuspensionUpperLimit);
				Settings.SetValue("Eco Pro", "fSuspensionLowerLimit", EcofSuspensionLowerLimit);
				Settings.SetValue("Eco Pro", "fSuspensionBiasFront", EcofSuspensionBiasFront);
				Settings.SetValue("Eco Pro", "fAntiRollBarForce", EcofAntiRollBarForce);
				Settings.SetValue("Eco Pro", "fAntiRollBarBiasFront", EcofAntiRollBarBiasFront);
				Settings.SetValue("Eco Pro", "fRollCentreHeightFront", EcofRollCentreHeightFront);
				Settings.SetValue("Eco Pro", "fRollCentreHeightRear", EcofRollCentreHeightRear);
				Settings.SetValue("Eco Pro", "Engine Torque Multiplier", EcoTorqueMult);
				Settings.SetValue("Eco Pro", "Engine Power Multiplier", EcoEngPowMult);
				// EcoSpeed is saved only for Eco Pro, matching the one speed key that
				// SetDefaultValues writes.
				Settings.SetValue("Eco Pro", "Max Speed in MPH", EcoSpeed);

				#endregion

				#region Comfort

				// The Comfort fields are written to the same keys that SetDefaultValues fills for
				// this section.
				Settings.SetValue("Comfort", "fSteeringLock", ComffSteeringLock);
				Settings.SetValue("Comfort", "fTractionCurveMax", ComffTractionCurveMax);
				Settings.SetValue("Comfort", "fTractionCurveMin", ComffTractionCurveMin);
				Settings.SetValue("Comfort", "fTractionCurveLateral", ComffTractionCurveLateral);
				Settings.SetValue("Comfort", "fSuspensionForce", ComffSuspensionForce);
				Settings.SetValue("Comfort", "fSuspensionCompDamp", ComffSuspensionCompDamp);
				Settings.SetValue("Comfort", "fSuspensionReboundDamp", ComffSuspensionReboundDamp);
				Settings.SetValue("Comfort", "fSuspensionUpperLimit", ComffSuspensionUpperLimit);
				Settings.SetValue("Comfort", "fSuspensionLowerLimit", ComffSuspensionLowerLimit);
				Settings.SetValue("Comfort", "fSuspensionBiasFront", ComffSuspensionBiasFront);
				Settings.SetValue("Comfort", "fAntiRollBarForce", ComffAntiRollBarForce);
				Settings.SetValue("Comfort", "fAntiRollBarBiasFront", ComffAntiRollBarBiasFront);
				Settings.SetValue("Comfort", "fRollCentreHeightFront", ComffRollCentreHeightFront);
				Settings.SetValue("Comfort", "fRollCentreHeightRear", ComffRollCentreHeightRear);
				Settings.SetValue("Comfort", "Engine Torque Multiplier", ComfTorqueMult);
				Settings.SetValue("Comfort", "Engine Power Multiplier", ComfEngPowMult);

				#endregion

				#region Sport

				// The Sport fields are written to the same keys that SetDefaultValues fills for
				// this section.
				Settings.SetValue("Sport", "fSteeringLock", SportfSteeringLock);
				Settings.SetValue("Sport", "fTractionCurveMax", SportfTractionCurveMax);
				Settings.SetValue("Sport", "fTractionCurveMin", SportfTractionCurveMin);
				Settings.SetValue("Sport", "fTractionCurveLateral", SportfTractionCurveLateral);
				Settings.SetValue("Sport", "fSuspensionForce", SportfSuspensionForce);
				Settings.SetValue("Sport", "fSuspensionCompDamp", SportfSuspensionCompDamp);
				Settings.SetValue("Sport", "fSuspensionReboundDamp", SportfSuspensionReboundDamp);
				Settings.SetValue("Sport", "fSuspensionUpperLimit", SportfSuspensionUpperLimit);
				Settings.SetValue("Sport", "fSuspensionLowerLimit", SportfSuspensionLowerLimit);
				Settings.SetValue("Sport", "fSuspensionBiasFront", SportfSuspensionBiasFront);
				Settings.SetValue("Sport", "fAntiRollBarForce", SportfAntiRollBarForce);
				Settings.SetValue("Sport", "fAntiRollBarBiasFront", SportfAntiRollBarBiasFront);
				Settings.SetValue("Sport", "fRollCentreHeightFront", SportfRollCentreHeightFront);
				Settings.SetValue("Sport", "fRollCentreHeightRear", SportfRollCentreHeightRear);
				Settings.SetValue("Sport", "Engine Torque Multiplier", SportTorqueMult);
				Settings.SetValue("Sport", "Engine Power Multiplier", SportEngPowMult);

				#endregion

				#region Sport+

				// The Sport+ fields are written to the same keys that SetDefaultValues fills for
				// this section.
				Settings.SetValue("Sport+", "fSteeringLock", SportPlusfSteeringLock);
				Settings.SetValue("Sport+", "fTractionCurveMax", SportPlusfTractionCurveMax);
				Settings.SetValue("Sport+", "fTractionCurveMin", SportPlusfTractionCurveMin);
				Settings.SetValue("Sport+", "fTractionCurveLateral", SportPlusfTractionCurveLateral);
				Settings.SetValue("Sport+", "fSuspensionForce", SportPlusfSuspensionForce);
				Settings.SetValue("Sport+", "fSuspensionCompDamp", SportPlusfSuspensionCompDamp);
				Settings.SetValue("Sport+", "fSuspensionReboundDamp", SportPlusfSuspensionReboundDamp);
				Settings.SetValue("Sport+", "fSuspensionUpperLimit", SportPlusfSuspensionUpperLimit);
				Settings.SetValue("Sport+", "fSuspensionLowerLimit", SportPlusfSuspensionLowerLimit);
				Settings.SetValue("Sport+", "fSuspensionBiasFront", SportPlusfSuspensionBiasFront);
				Settings.SetValue("Sport+", "fAntiRollBarForce", SportPlusfAntiRollBarForce);
				Settings.SetValue("Sport+", "fAntiRollBarBiasFront", SportPlusfAntiRollBarBiasFront);
				Settings.SetValue("Sport+", "fRollCentreHeightFront", SportPlusfRollCentreHeightFront);
				Settings.SetValue("Sport+", "fRollCentreHeightRear", SportPlusfRollCentreHeightRear);
				Settings.SetValue("Sport+", "Engine Torque Multiplier", SportPlusTorqueMult);
				Settings.SetValue("Sport+", "Engine Power Multiplier", SportPlusEngPowMult);

				#endregion

				#region Miscellaneous

				// The in-memory canUseAutoEngine flag is stored under the same key that
				// SetDefaultValues resets to false.
				Settings.SetValue("Systems", "Start-Stop System", canUseAutoEngine);

				#endregion

				// Nothing reaches disk until this Save, so an exception in any earlier SetValue
				// call leaves the file unchanged.
				Settings.Save();
				UI.Notify("~g~ Settings saved!");
				return;
			}

			// When the file is missing, an empty one is created and disposed at once to release
			// its handle. Nothing is saved on this call, so the user must retry, and the retry
			// takes the branch above.
			File.Create("scripts\\DrivingModes\\VehicleLists\\" + ModelHash + ".ini").Dispose();
			UI.Notify("~r~ Please try again!");
		}
	}
}
