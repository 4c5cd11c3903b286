/*
 * Builds, loads and saves per-model tuning for five driving modes (Eco Pro, Comfort, Default,
 * Sport, Sport+), and applies the mode chosen by modeCounter to the vehicle in veh.
 * assignDefaultVehVarsOnce fills every mode's fields from the vehicle's live handling.
 * ReadVehicleValues then overrides them from an INI file named after the model hash, when that
 * file exists. SaveFirstTimeValues writes the same fields back under the same section and key
 * names, so a saved file reads back into identical fields. Steering lock and lateral traction are
 * held in degrees, damping at ten times the handling value, and bias as a front share derived from
 * the rear value. The Apply methods turn modeCounter (-2 to 2) into max speed, torque and power
 * calls, DecideMode turns it into a label, and switchIsPressed runs the switch, display, apply and
 * reload chain.
 */
using GTA;
using GTA.Math;
using GTA.Native;
using NativeUI;
using System.Windows.Forms;

namespace DrivingModes
{
    public partial class DrivingModes : Script
    {
        /// <summary>
        ///     Read handling values stored in given vehicle model
        /// </summary>
        void ReadVehicleValues()
        {
            //Check if given file exists
            string myModelHash = player.CurrentVehicle.Model.Hash.ToString();
            // The path uses the model hash as a decimal string, so each model has its own file.
            // When no file exists the whole block is skipped and every mode field keeps the value
            // it already held, such as one assigned by assignDefaultVehVarsOnce.
            if (System.IO.File.Exists("scripts\\DrivingModes\\VehicleLists\\" + myModelHash + ".ini"))
            {
                //Load given vehicle model into memory
                ScriptSettings myVehicleValues = ScriptSettings.Load("scripts\\DrivingModes\\VehicleLists\\" + myModelHash + ".ini");
                #region EcoPro
                //Read values for all modes
                //Eco Pro
                EcofSteeringLock = myVehicleValues.GetValue<float>("Eco Pro", "fSteeringLock", getHandlingValue(fSteeringLock) * 57.29578f);
                // Each key falls back to the vehicle's current handling value when it is missing
                // from its section. A file listing only a few keys therefore leaves every other
                // field at the live value rather than zero. The same holds for every section read
                // below.
                EcofTractionCurveMax = myVehicleValues.GetValue<float>("Eco Pro", "fTractionCurveMax", getHandlingValue(fTractionCurveMax));
                EcofTractionCurveMin = myVehicleValues.GetValue<float>("Eco Pro", "fTractionCurveMin", getHandlingValue(fTractionCurveMin));
                // Lateral traction, like steering lock on the line above, is multiplied by
                // 57.29578 (180 divided by pi), which turns radians into degrees. A handling value
                // of 0.35 becomes about 20.05, so values in the file are expected in degrees as
                // well.
                EcofTractionCurveLateral = myVehicleValues.GetValue<float>("Eco Pro", "fTractionCurveLateral", getHandlingValue(fTractionCurveLateral) * 57.29578f);
                EcofSuspensionForce = myVehicleValues.GetValue<float>("Eco Pro", "fSuspensionForce", getHandlingValue(fSuspensionForce));
                // Compression damping, and rebound damping on the next line, are held at ten times
                // the handling value. A value of 1.4 is therefore stored and edited as 14, and the
                // INI uses this same scale.
                EcofSuspensionCompDamp = myVehicleValues.GetValue<float>("Eco Pro", "fSuspensionCompDamp", getHandlingValue(fSuspensionCompDamp) * 10);
                EcofSuspensionReboundDamp = myVehicleValues.GetValue<float>("Eco Pro", "fSuspensionReboundDamp", getHandlingValue(fSuspensionReboundDamp) * 10);
                EcofSuspensionUpperLimit = myVehicleValues.GetValue<float>("Eco Pro", "fSuspensionUpperLimit", getHandlingValue(fSuspensionUpperLimit));
                EcofSuspensionLowerLimit = myVehicleValues.GetValue<float>("Eco Pro", "fSuspensionLowerLimit", getHandlingValue(fSuspensionLowerLimit));
                // The front bias is derived from the rear value as 1 minus half of it. A rear
                // value of 1.0 gives 0.5 and a rear value of 0.8 gives 0.6. The anti-roll bar
                // front bias two lines below uses the same formula.
                EcofSuspensionBiasFront = myVehicleValues.GetValue<float>("Eco Pro", "fSuspensionBiasFront", 1 - getHandlingValue(fSuspensionBiasRear) / 2);
                EcofAntiRollBarForce = myVehicleValues.GetValue<float>("Eco Pro", "fAntiRollBarForce", getHandlingValue(fAntiRollBarForce));
                EcofAntiRollBarBiasFront = myVehicleValues.GetValue<float>("Eco Pro", "fAntiRollBarBiasFront", 1 - getHandlingValue(fAntiRollBarBiasRear) / 2);
                EcofRollCentreHeightFront = myVehicleValues.GetValue<float>("Eco Pro", "fRollCentreHeightFront", getHandlingValue(fRollCentreHeightFront));
                EcofRollCentreHeightRear = myVehicleValues.GetValue<float>("Eco Pro", "fRollCentreHeightRear", getHandlingValue(fRollCentreHeightRear));
                // The engine multipliers fall back to fixed constants instead of handling reads.
                // Eco Pro defaults to half torque and unchanged power.
                EcoTorqueMult = myVehicleValues.GetValue<float>("Eco Pro", "Engine Torque Multiplier", 0.5f);
                EcoEngPowMult = myVehicleValues.GetValue<float>("Eco Pro", "Engine Power Multiplier", 1f);
                // Eco Pro is the only mode with a speed entry. It is read as a whole number of
                // miles per hour, and ApplyRelevantMaxSpeed converts it to metres per second
                // before setting the cap.
                EcoSpeed = myVehicleValues.GetValue<int>("Eco Pro", "Max Speed in MPH", 65);
                #endregion
                #region Comfort
                //Comfort
                ComffSteeringLock = myVehicleValues.GetValue<float>("Comfort", "fSteeringLock", getHandlingValue(fSteeringLock) * 57.29578f);
                // Comfort repeats the Eco Pro key set with the same handling fallbacks, but has no
                // speed-limit key.
                ComffTractionCurveMax = myVehicleValues.GetValue<float>("Comfort", "fTractionCurveMax", getHandlingValue(fTractionCurveMax));
                ComffTractionCurveMin = myVehicleValues.GetValue<float>("Comfort", "fTractionCurveMin", getHandlingValue(fTractionCurveMin));
                ComffTractionCurveLateral = myVehicleValues.GetValue<float>("Comfort", "fTractionCurveLateral", getHandlingValue(fTractionCurveLateral) * 57.29578f);
                ComffSuspensionForce = myVehicleValues.GetValue<float>("Comfort", "fSuspensionForce", getHandlingValue(fSuspensionForce));
                ComffSuspensionCompDamp = myVehicleValues.GetValue<float>("Comfort", "fSuspensionCompDamp", getHandlingValue(fSuspensionCompDamp) * 10);
                ComffSuspensionReboundDamp = myVehicleValues.GetValue<float>("Comfort", "fSuspensionReboundDamp", getHandlingValue(fSuspensionReboundDamp) * 10);
                ComffSuspensionUpperLimit = myVehicleValues.GetValue<float>("Comfort", "fSuspensionUpperLimit", getHandlingValue(fSuspensionUpperLimit));
                ComffSuspensionLowerLimit = myVehicleValues.GetValue<float>("Comfort", "fSuspensionLowerLimit", getHandlingValue(fSuspensionLowerLimit));
                ComffSuspensionBiasFront = myVehicleValues.GetValue<float>("Comfort", "fSuspensionBiasFront", 1 - getHandlingValue(fSuspensionBiasRear) / 2);
                ComffAntiRollBarForce = myVehicleValues.GetValue<float>("Comfort", "fAntiRollBarForce", getHandlingValue(fAntiRollBarForce));
                ComffAntiRollBarBiasFront = myVehicleValues.GetValue<float>("Comfort", "fAntiRollBarBiasFront", 1 - getHandlingValue(fAntiRollBarBiasRear) / 2);
                ComffRollCentreHeightFront = myVehicleValues.GetValue<float>("Comfort", "fRollCentreHeightFront", getHandlingValue(fRollCentreHeightFront));
                ComffRollCentreHeightRear = myVehicleValues.GetValue<float>("Comfort", "fRollCentreHeightRear", getHandlingValue(fRollCentreHeightRear));
                // Comfort's fallback torque of 1.05 is a 5 percent rise. These two values reach
                // SetTorque and SetEngPowConstant while modeCounter is -1.
                ComfTorqueMult = myVehicleValues.GetValue<float>("Comfort", "Engine Torque Multiplier", 1.05f);
                ComfEngPowMult = myVehicleValues.GetValue<float>("Comfort", "Engine Power Multiplier", 1f);
                #endregion
                #region Default
                //Default (for Normal Mode)
                DefaultfSteeringLock = myVehicleValues.GetValue<float>("Default", "fSteeringLock", getHandlingValue(fSteeringLock) * 57.29578f);
                // The Default section holds handling keys only. No torque, power or speed value is
                // read for it, and ApplyRelevantTorque makes no torque call in that mode.
                DefaultfTractionCurveMax = myVehicleValues.GetValue<float>("Default", "fTractionCurveMax", getHandlingValue(fTractionCurveMax));
                DefaultfTractionCurveMin = myVehicleValues.GetValue<float>("Default", "fTractionCurveMin", getHandlingValue(fTractionCurveMin));
                DefaultfTractionCurveLateral = myVehicleValues.GetValue<float>("Default", "fTractionCurveLateral", getHandlingValue(fTractionCurveLateral) * 57.29578f);
                DefaultfSuspensionForce = myVehicleValues.GetValue<float>("Default", "fSuspensionForce", getHandlingValue(fSuspensionForce));
                DefaultfSuspensionCompDamp = myVehicleValues.GetValue<float>("Default", "fSuspensionCompDamp", getHandlingValue(fSuspensionCompDamp) * 10);
                DefaultfSuspensionReboundDamp = myVehicleValues.GetValue<float>("Default", "fSuspensionReboundDamp", getHandlingValue(fSuspensionReboundDamp) * 10);
                DefaultfSuspensionUpperLimit = myVehicleValues.GetValue<float>("Default", "fSuspensionUpperLimit", getHandlingValue(fSuspensionUpperLimit));
                DefaultfSuspensionLowerLimit = myVehicleValues.GetValue<float>("Default", "fSuspensionLowerLimit", getHandlingValue(fSuspensionLowerLimit));
                DefaultfSuspensionBiasFront = myVehicleValues.GetValue<float>("Default", "fSuspensionBiasFront", 1 - getHandlingValue(fSuspensionBiasRear) / 2);
                DefaultfAntiRollBarForce = myVehicleValues.GetValue<float>("Default", "fAntiRollBarForce", getHandlingValue(fAntiRollBarForce));
                DefaultfAntiRollBarBiasFront = myVehicleValues.GetValue<float>("Default", "fAntiRollBarBiasFront", 1 - getHandlingValue(fAntiRollBarBiasRear) / 2);
                DefaultfRollCentreHeightFront = myVehicleValues.GetValue<float>("Default", "fRollCentreHeightFront", getHandlingValue(fRollCentreHeightFront));
                DefaultfRollCentreHeightRear = myVehicleValues.GetValue<float>("Default", "fRollCentreHeightRear", getHandlingValue(fRollCentreHeightRear));
                #endregion
                #region Sport
                //Sport
                SportfSteeringLock = myVehicleValues.GetValue<float>("Sport", "fSteeringLock", getHandlingValue(fSteeringLock) * 57.29578f);
                // Sport and Sport+ use the same handling keys and fallbacks as the sections above.
                // They differ only in their multiplier fallbacks.
                SportfTractionCurveMax = myVehicleValues.GetValue<float>("Sport", "fTractionCurveMax", getHandlingValue(fTractionCurveMax));
                SportfTractionCurveMin = myVehicleValues.GetValue<float>("Sport", "fTractionCurveMin", getHandlingValue(fTractionCurveMin));
                SportfTractionCurveLateral = myVehicleValues.GetValue<float>("Sport", "fTractionCurveLateral", getHandlingValue(fTractionCurveLateral) * 57.29578f);
                SportfSuspensionForce = myVehicleValues.GetValue<float>("Sport", "fSuspensionForce", getHandlingValue(fSuspensionForce));
                SportfSuspensionCompDamp = myVehicleValues.GetValue<float>("Sport", "fSuspensionCompDamp", getHandlingValue(fSuspensionCompDamp) * 10);
                SportfSuspensionReboundDamp = myVehicleValues.GetValue<float>("Sport", "fSuspensionReboundDamp", getHandlingValue(fSuspensionReboundDamp) * 10);
                SportfSuspensionUpperLimit = myVehicleValues.GetValue<float>("Sport", "fSuspensionUpperLimit", getHandlingValue(fSuspensionUpperLimit));
                SportfSuspensionLowerLimit = myVehicleValues.GetValue<float>("Sport", "fSuspensionLowerLimit", getHandlingValue(fSuspensionLowerLimit));
                SportfSuspensionBiasFront = myVehicleValues.GetValue<float>("Sport", "fSuspensionBiasFront", 1 - getHandlingValue(fSuspensionBiasRear) / 2);
                SportfAntiRollBarForce = myVehicleValues.GetValue<float>("Sport", "fAntiRollBarForce", getHandlingValue(fAntiRollBarForce));
                SportfAntiRollBarBiasFront = myVehicleValues.GetValue<float>("Sport", "fAntiRollBarBiasFront", 1 - getHandlingValue(fAntiRollBarBiasRear) / 2);
                SportfRollCentreHeightFront = myVehicleValues.GetValue<float>("Sport", "fRollCentreHeightFront", getHandlingValue(fRollCentreHeightFront));
                SportfRollCentreHeightRear = myVehicleValues.GetValue<float>("Sport", "fRollCentreHeightRear", getHandlingValue(fRollCentreHeightRear));
                // Sport falls back to 1 for both multipliers, so torque and power stay unscaled
                // unless the file sets other values.
                SportTorqueMult = myVehicleValues.GetValue<float>("Sport", "Engine Torque Multiplier", 1f);
                SportEngPowMult = myVehicleValues.GetValue<float>("Sport", "Engine Power Multiplier", 1f);
                #endregion
                #region SportPlus
                //Sport+
                SportPlusfSteeringLock = myVehicleValues.GetValue<float>("Sport+", "fSteeringLock", getHandlingValue(fSteeringLock) * 57.29578f);
                SportPlusfTractionCurveMax = myVehicleValues.GetValue<float>("Sport+", "fTractionCurveMax", getHandlingValue(fTractionCurveMax));
                SportPlusfTractionCurveMin = myVehicleValues.GetValue<float>("Sport+", "fTractionCurveMin", getHandlingValue(fTractionCurveMin));
                SportPlusfTractionCurveLateral = myVehicleValues.GetValue<float>("Sport+", "fTractionCurveLateral", getHandlingValue(fTractionCurveLateral) * 57.29578f);
                SportPlusfSuspensionForce = myVehicleValues.GetValue<float>("Sport+", "fSuspensionForce", getHandlingValue(fSuspensionForce));
                SportPlusfSuspensionCompDamp = myVehicleValues.GetValue<float>("Sport+", "fSuspensionCompDamp", getHandlingValue(fSuspensionCompDamp) * 10);
                SportPlusfSuspensionReboundDamp = myVehicleValues.GetValue<float>("Sport+", "fSuspensionReboundDamp", getHandlingValue(fSuspensionReboundDamp) * 10);
                SportPlusfSuspensionUpperLimit = myVehicleValues.GetValue<float>("Sport+", "fSuspensionUpperLimit", getHandlingValue(fSuspensionUpperLimit));
                SportPlusfSuspensionLowerLimit = myVehicleValues.GetValue<float>("Sport+", "fSuspensionLowerLimit", getHandlingValue(fSuspensionLowerLimit));
                SportPlusfSuspensionBiasFront = myVehicleValues.GetValue<float>("Sport+", "fSuspensionBiasFront", 1 - getHandlingValue(fSuspensionBiasRear) / 2);
                SportPlusfAntiRollBarForce = myVehicleValues.GetValue<float>("Sport+", "fAntiRollBarForce", getHandlingValue(fAntiRollBarForce));
                SportPlusfAntiRollBarBiasFront = myVehicleValues.GetValue<float>("Sport+", "fAntiRollBarBiasFront", 1 - getHandlingValue(fAntiRollBarBiasRear) / 2);
                SportPlusfRollCentreHeightFront = myVehicleValues.GetValue<float>("Sport+", "fRollCentreHeightFront", getHandlingValue(fRollCentreHeightFront));
                SportPlusfRollCentreHeightRear = myVehicleValues.GetValue<float>("Sport+", "fRollCentreHeightRear", getHandlingValue(fRollCentreHeightRear));
                // Sport+ is the only mode whose fallbacks raise both values: torque by 30 percent
                // and power by 10 percent.
                SportPlusTorqueMult = myVehicleValues.GetValue<float>("Sport+", "Engine Torque Multiplier", 1.3f);
                SportPlusEngPowMult = myVehicleValues.GetValue<float>("Sport+", "Engine Power Multiplier", 1.1f);
                #endregion
                #region Systems
                //Systems
                canUseAutoEngine = myVehicleValues.GetValue<bool>("Systems", "Start-Stop System", false);
                #endregion
            }
        }

        /// <summary>
        ///     Assigns baseline modded vehicle values to driving modes
        /// </summary>
        void assignDefaultVehVarsOnce()
        {
            #region Eco Pro
            //Eco Pro
            EcofSteeringLock = getHandlingValue(fSteeringLock) * 57.29578f;
            // Every field here gets the same value its ReadVehicleValues fallback would give. A
            // model without an INI file therefore ends in the same state as one whose file lists
            // no keys. Any change to a fallback in ReadVehicleValues needs the matching change
            // here.
            EcofTractionCurveMax = getHandlingValue(fTractionCurveMax);
            EcofTractionCurveMin = getHandlingValue(fTractionCurveMin);
            // This is the same radians-to-degrees factor used on read. A lateral traction of 0.5
            // becomes about 28.65 here.
            EcofTractionCurveLateral = getHandlingValue(fTractionCurveLateral) * 57.29578f;
            EcofSuspensionForce = getHandlingValue(fSuspensionForce);
            EcofSuspensionCompDamp = getHandlingValue(fSuspensionCompDamp) * 10;
            EcofSuspensionReboundDamp = getHandlingValue(fSuspensionReboundDamp) * 10;
            EcofSuspensionUpperLimit = getHandlingValue(fSuspensionUpperLimit);
            EcofSuspensionLowerLimit = getHandlingValue(fSuspensionLowerLimit);
            // A rear bias of 1.2 gives a front value of 1 - 0.6 = 0.4, the same figure
            // ReadVehicleValues would produce as its fallback.
            EcofSuspensionBiasFront = 1 - getHandlingValue(fSuspensionBiasRear) / 2;
            EcofAntiRollBarForce = getHandlingValue(fAntiRollBarForce);
            EcofAntiRollBarBiasFront = 1 - getHandlingValue(fAntiRollBarBiasRear) / 2;
            EcofRollCentreHeightFront = getHandlingValue(fRollCentreHeightFront);
            EcofRollCentreHeightRear = getHandlingValue(fRollCentreHeightRear);
            // These constants must match the GetValue fallbacks in ReadVehicleValues: 0.5 torque,
            // 1 power and 65 mph.
            EcoTorqueMult = 0.5f;
            EcoEngPowMult = 1f;
            EcoSpeed = 65;
            #endregion
            #region Comfort
            //Comfort
            ComffSteeringLock = getHandlingValue(fSteeringLock) * 57.29578f;
            // Comfort, Default, Sport and Sport+ below repeat the same live-handling reads. Right
            // after this method, all five modes share one handling set and differ only in their
            // multipliers and the Eco Pro speed.
            ComffTractionCurveMax = getHandlingValue(fTractionCurveMax);
            ComffTractionCurveMin = getHandlingValue(fTractionCurveMin);
            ComffTractionCurveLateral = getHandlingValue(fTractionCurveLateral) * 57.29578f;
            ComffSuspensionForce = getHandlingValue(fSuspensionForce);
            ComffSuspensionCompDamp = getHandlingValue(fSuspensionCompDamp) * 10;
            ComffSuspensionReboundDamp = getHandlingValue(fSuspensionReboundDamp) * 10;
            ComffSuspensionUpperLimit = getHandlingValue(fSuspensionUpperLimit);
            ComffSuspensionLowerLimit = getHandlingValue(fSuspensionLowerLimit);
            ComffSuspensionBiasFront = 1 - getHandlingValue(fSuspensionBiasRear) / 2;
            ComffAntiRollBarForce = getHandlingValue(fAntiRollBarForce);
            ComffAntiRollBarBiasFront = 1 - getHandlingValue(fAntiRollBarBiasRear) / 2;
            ComffRollCentreHeightFront = getHandlingValue(fRollCentreHeightFront);
            ComffRollCentreHeightRear = getHandlingValue(fRollCentreHeightRear);
            // Comfort gets 1.05 torque and 1 power, as in its read fallbacks.
            ComfTorqueMult = 1.05f;
            ComfEngPowMult = 1f;
            #endregion
            #region Default
            //Default (for Normal Mode)
            DefaultfSteeringLock = getHandlingValue(fSteeringLock) * 57.29578f;
            // Default receives handling values only, matching the keys read from and written to
            // its file section.
            DefaultfTractionCurveMax = getHandlingValue(fTractionCurveMax);
            DefaultfTractionCurveMin = getHandlingValue(fTractionCurveMin);
            DefaultfTractionCurveLateral = getHandlingValue(fTractionCurveLateral) * 57.29578f;
            DefaultfSuspensionForce = getHandlingValue(fSuspensionForce);
            DefaultfSuspensionCompDamp = getHandlingValue(fSuspensionCompDamp) * 10;
            DefaultfSuspensionReboundDamp = getHandlingValue(fSuspensionReboundDamp) * 10;
            DefaultfSuspensionUpperLimit = getHandlingValue(fSuspensionUpperLimit);
            DefaultfSuspensionLowerLimit = getHandlingValue(fSuspensionLowerLimit);
            DefaultfSuspensionBiasFront = 1 - getHandlingValue(fSuspensionBiasRear) / 2;
            DefaultfAntiRollBarForce = getHandlingValue(fAntiRollBarForce);
            DefaultfAntiRollBarBiasFront = 1 - getHandlingValue(fAntiRollBarBiasRear) / 2;
            DefaultfRollCentreHeightFront = getHandlingValue(fRollCentreHeightFront);
            DefaultfRollCentreHeightRear = getHandlingValue(fRollCentreHeightRear);
            #endregion
            #region Sport
            //Sport
            SportfSteeringLock = getHandlingValue(fSteeringLock) * 57.29578f;
            SportfTractionCurveMax = getHandlingValue(fTractionCurveMax);
            SportfTractionCurveMin = getHandlingValue(fTractionCurveMin);
            SportfTractionCurveLateral = getHandlingValue(fTractionCurveLateral) * 57.29578f;
            SportfSuspensionForce = getHandlingValue(fSuspensionForce);
            SportfSuspensionCompDamp = getHandlingValue(fSuspensionCompDamp) * 10;
            SportfSuspensionReboundDamp = getHandlingValue(fSuspensionReboundDamp) * 10;
            SportfSuspensionUpperLimit = getHandlingValue(fSuspensionUpperLimit);
            SportfSuspensionLowerLimit = getHandlingValue(fSuspensionLowerLimit);
            SportfSuspensionBiasFront = 1 - getHandlingValue(fSuspensionBiasRear) / 2;
            SportfAntiRollBarForce = getHandlingValue(fAntiRollBarForce);
            SportfAntiRollBarBiasFront = 1 - getHandlingValue(fAntiRollBarBiasRear) / 2;
            SportfRollCentreHeightFront = getHandlingValue(fRollCentreHeightFront);
            SportfRollCentreHeightRear = getHandlingValue(fRollCentreHeightRear);
            // Sport keeps both multipliers at 1.
            SportTorqueMult = 1f;
            SportEngPowMult = 1f;
            #endregion
            #region Sport+
            //Sport+
            SportPlusfSteeringLock = getHandlingValue(fSteeringLock) * 57.29578f;
            SportPlusfTractionCurveMax = getHandlingValue(fTractionCurveMax);
            SportPlusfTractionCurveMin = getHandlingValue(fTractionCurveMin);
            SportPlusfTractionCurveLateral = getHandlingValue(fTractionCurveLateral) * 57.29578f;
            SportPlusfSuspensionForce = getHandlingValue(fSuspensionForce);
            SportPlusfSuspensionCompDamp = getHandlingValue(fSuspensionCompDamp) * 10;
            SportPlusfSuspensionReboundDamp = getHandlingValue(fSuspensionReboundDamp) * 10;
            SportPlusfSuspensionUpperLimit = getHandlingValue(fSuspensionUpperLimit);
            SportPlusfSuspensionLowerLimit = getHandlingValue(fSuspensionLowerLimit);
            SportPlusfSuspensionBiasFront = 1 - getHandlingValue(fSuspensionBiasRear) / 2;
            SportPlusfAntiRollBarForce = getHandlingValue(fAntiRollBarForce);
            SportPlusfAntiRollBarBiasFront = 1 - getHandlingValue(fAntiRollBarBiasRear) / 2;
            SportPlusfRollCentreHeightFront = getHandlingValue(fRollCentreHeightFront);
            SportPlusfRollCentreHeightRear = getHandlingValue(fRollCentreHeightRear);
            // Sport+ gets 1.3 torque and 1.1 power, mirroring its read fallbacks.
            SportPlusTorqueMult = 1.3f;
            SportPlusEngPowMult = 1.1f;
            #endregion
            #region Systems
            //Systems
            canUseAutoEngine = false;
            #endregion
        }

        /// <summary>
        /// Writes every mode field to the model's INI under the exact section and key names
        /// ReadVehicleValues reads, so the file loads back into identical fields. Values are
        /// written in their held scale (degrees, tenfold damping, front bias) and are not converted
        /// back. ModelHash must be the same decimal hash string ReadVehicleValues builds, or the
        /// next read will look for a different file.
        /// </summary>
        void SaveFirstTimeValues(string ModelHash)
        {
            //First load the file
            ScriptSettings myVehicleValues = ScriptSettings.Load("scripts\\DrivingModes\\VehicleLists\\" + ModelHash + ".ini");

            #region EcoPro
            // SetValue only changes the loaded settings in memory. Nothing reaches the file until
            // Save is called at the end of the method.
            myVehicleValues.SetValue("Eco Pro", "fSteeringLock", EcofSteeringLock);
            myVehicleValues.SetValue("Eco Pro", "fTractionCurveMax", EcofTractionCurveMax);
            myVehicleValues.SetValue("Eco Pro", "fTractionCurveMin", EcofTractionCurveMin);
            myVehicleValues.SetValue("Eco Pro", "fTractionCurveLateral", EcofTractionCurveLateral);
            myVehicleValues.SetValue("Eco Pro", "fSuspensionForce", EcofSuspensionForce);
            myVehicleValues.SetValue("Eco Pro", "fSuspensionCompDamp", EcofSuspensionCompDamp);
            myVehicleValues.SetValue("Eco Pro", "fSuspensionReboundDamp", EcofSuspensionReboundDamp);
            myVehicleValues.SetValue("Eco Pro", "fSuspensionUpperLimit", EcofSuspensionUpperLimit);
            myVehicleValues.SetValue("Eco Pro", "fSuspensionLowerLimit", EcofSuspensionLowerLimit);
            myVehicleValues.SetValue("Eco Pro", "fSuspensionBiasFront", EcofSuspensionBiasFront);
            myVehicleValues.SetValue("Eco Pro", "fAntiRollBarForce", EcofAntiRollBarForce);
            myVehicleValues.SetValue("Eco Pro", "fAntiRollBarBiasFront", EcofAntiRollBarBiasFront);
            myVehicleValues.SetValue("Eco Pro", "fRollCentreHeightFront", EcofRollCentreHeightFront);
            myVehicleValues.SetValue("Eco Pro", "fRollCentreHeightRear", EcofRollCentreHeightRear);
            myVehicleValues.SetValue("Eco Pro", "Engine Torque Multiplier", EcoTorqueMult);
            myVehicleValues.SetValue("Eco Pro", "Engine Power Multiplier", EcoEngPowMult);
            // EcoSpeed is an int, so this key is written as a whole number, matching the
            // GetValue<int> read.
            myVehicleValues.SetValue("Eco Pro", "Max Speed in MPH", EcoSpeed);
            #endregion
            #region Comfort
            myVehicleValues.SetValue("Comfort", "fSteeringLock", ComffSteeringLock);
            myVehicleValues.SetValue("Comfort", "fTractionCurveMax", ComffTractionCurveMax);
            myVehicleValues.SetValue("Comfort", "fTractionCurveMin", ComffTractionCurveMin);
            myVehicleValues.SetValue("Comfort", "fTractionCurveLateral", ComffTractionCurveLateral);
            myVehicleValues.SetValue("Comfort", "fSuspensionForce", ComffSuspensionForce);
            myVehicleValues.SetValue("Comfort", "fSuspensionCompDamp", ComffSuspensionCompDamp);
            myVehicleValues.SetValue("Comfort", "fSuspensionReboundDamp", ComffSuspensionReboundDamp);
            myVehicleValues.SetValue("Comfort", "fSuspensionUpperLimit", ComffSuspensionUpperLimit);
            myVehicleValues.SetValue("Comfort", "fSuspensionLowerLimit", ComffSuspensionLowerLimit);
            myVehicleValues.SetValue("Comfort", "fSuspensionBiasFront", ComffSuspensionBiasFront);
            myVehicleValues.SetValue("Comfort", "fAntiRollBarForce", ComffAntiRollBarForce);
            myVehicleValues.SetValue("Comfort", "fAntiRollBarBiasFront", ComffAntiRollBarBiasFront);
            myVehicleValues.SetValue("Comfort", "fRollCentreHeightFront", ComffRollCentreHeightFront);
            myVehicleValues.SetValue("Comfort", "fRollCentreHeightRear", ComffRollCentreHeightRear);
            myVehicleValues.SetValue("Comfort", "Engine Torque Multiplier", ComfTorqueMult);
            myVehicleValues.SetValue("Comfort", "Engine Power Multiplier", ComfEngPowMult);
            #endregion
            #region Default
            // No multipliers are written for Default, just as none are read for it.
            myVehicleValues.SetValue("Default", "fSteeringLock", DefaultfSteeringLock);
            myVehicleValues.SetValue("Default", "fTractionCurveMax", DefaultfTractionCurveMax);
            myVehicleValues.SetValue("Default", "fTractionCurveMin", DefaultfTractionCurveMin);
            myVehicleValues.SetValue("Default", "fTractionCurveLateral", DefaultfTractionCurveLateral);
            myVehicleValues.SetValue("Default", "fSuspensionForce", DefaultfSuspensionForce);
            myVehicleValues.SetValue("Default", "fSuspensionCompDamp", DefaultfSuspensionCompDamp);
            myVehicleValues.SetValue("Default", "fSuspensionReboundDamp", DefaultfSuspensionReboundDamp);
            myVehicleValues.SetValue("Default", "fSuspensionUpperLimit", DefaultfSuspensionUpperLimit);
            myVehicleValues.SetValue("Default", "fSuspensionLowerLimit", DefaultfSuspensionLowerLimit);
            myVehicleValues.SetValue("Default", "fSuspensionBiasFront", DefaultfSuspensionBiasFront);
            myVehicleValues.SetValue("Default", "fAntiRollBarForce", DefaultfAntiRollBarForce);
            myVehicleValues.SetValue("Default", "fAntiRollBarBiasFront", DefaultfAntiRollBarBiasFront);
            myVehicleValues.SetValue("Default", "fRollCentreHeightFront", DefaultfRollCentreHeightFront);
            myVehicleValues.SetValue("Default", "fRollCentreHeightRear", DefaultfRollCentreHeightRear);
            #endregion
            #region Sport
            myVehicleValues.SetValue("Sport", "fSteeringLock", SportfSteeringLock);
            myVehicleValues.SetValue("Sport", "fTractionCurveMax", SportfTractionCurveMax);
            myVehicleValues.SetValue("Sport", "fTractionCurveMin", SportfTractionCurveMin);
            myVehicleValues.SetValue("Sport", "fTractionCurveLateral", SportfTractionCurveLateral);
            myVehicleValues.SetValue("Sport", "fSuspensionForce", SportfSuspensionForce);
            myVehicleValues.SetValue("Sport", "fSuspensionCompDamp", SportfSuspensionCompDamp);
            myVehicleValues.SetValue("Sport", "fSuspensionReboundDamp", SportfSuspensionReboundDamp);
            myVehicleValues.SetValue("Sport", "fSuspensionUpperLimit", SportfSuspensionUpperLimit);
            myVehicleValues.SetValue("Sport", "fSuspensionLowerLimit", SportfSuspensionLowerLimit);
            myVehicleValues.SetValue("Sport", "fSuspensionBiasFront", SportfSuspensionBiasFront);
            myVehicleValues.SetValue("Sport", "fAntiRollBarForce", SportfAntiRollBarForce);
            myVehicleValues.SetValue("Sport", "fAntiRollBarBiasFront", SportfAntiRollBarBiasFront);
            myVehicleValues.SetValue("Sport", "fRollCentreHeightFront", SportfRollCentreHeightFront);
            myVehicleValues.SetValue("Sport", "fRollCentreHeightRear", SportfRollCentreHeightRear);
            myVehicleValues.SetValue("Sport", "Engine Torque Multiplier", SportTorqueMult);
            myVehicleValues.SetValue("Sport", "Engine Power Multiplier", SportEngPowMult);
            #endregion
            #region Sport+
            // Sport+ uses its own section name with the plus sign, the same string DecideMode
            // shows for modeCounter 2.
            myVehicleValues.SetValue("Sport+", "fSteeringLock", SportPlusfSteeringLock);
            myVehicleValues.SetValue("Sport+", "fTractionCurveMax", SportPlusfTractionCurveMax);
            myVehicleValues.SetValue("Sport+", "fTractionCurveMin", SportPlusfTractionCurveMin);
            myVehicleValues.SetValue("Sport+", "fTractionCurveLateral", SportPlusfTractionCurveLateral);
            myVehicleValues.SetValue("Sport+", "fSuspensionForce", SportPlusfSuspensionForce);
            myVehicleValues.SetValue("Sport+", "fSuspensionCompDamp", SportPlusfSuspensionCompDamp);
            myVehicleValues.SetValue("Sport+", "fSuspensionReboundDamp", SportPlusfSuspensionReboundDamp);
            myVehicleValues.SetValue("Sport+", "fSuspensionUpperLimit", SportPlusfSuspensionUpperLimit);
            myVehicleValues.SetValue("Sport+", "fSuspensionLowerLimit", SportPlusfSuspensionLowerLimit);
            myVehicleValues.SetValue("Sport+", "fSuspensionBiasFront", SportPlusfSuspensionBiasFront);
            myVehicleValues.SetValue("Sport+", "fAntiRollBarForce", SportPlusfAntiRollBarForce);
            myVehicleValues.SetValue("Sport+", "fAntiRollBarBiasFront", SportPlusfAntiRollBarBiasFront);
            myVehicleValues.SetValue("Sport+", "fRollCentreHeightFront", SportPlusfRollCentreHeightFront);
            myVehicleValues.SetValue("Sport+", "fRollCentreHeightRear", SportPlusfRollCentreHeightRear);
            myVehicleValues.SetValue("Sport+", "Engine Torque Multiplier", SportPlusTorqueMult);
            myVehicleValues.SetValue("Sport+", "Engine Power Multiplier", SportPlusEngPowMult);
            #endregion
            #region Systems
            //Systems
            myVehicleValues.SetValue("Systems", "Start-Stop System", canUseAutoEngine);
            #endregion
            // If Save throws, the notification and the flag clear after it do not run, so
            // mustSaveVehINI stays set.
            myVehicleValues.Save();
            // The notification appears only after Save has returned.
            GTA.UI.Notify("~g~ Settings saved!");
            // The flag is cleared only after the file has been written.
            mustSaveVehINI = false;
        }
        void SaveFirstTimeINI()
        {
        }

        /// <summary>
        ///     Checks if given vehicle model is on predefined list of 'special' vehicles
        /// </summary>
        bool isVehicleSpecial(Vehicle v)
        {
            //Check if given model is on the list of special vehicles
            foreach (string special in SpecialVehicles)
            {
                // The hash is compared as its decimal string, so SpecialVehicles entries must be
                // written in that form. An entry in any other form never matches.
                if (v.Model.Hash.ToString() == special)
                {
                    // The method returns on the first match, so duplicate entries in the list
                    // change nothing.
                    return true;
                }
            }
            // An empty list, or one with no matching entry, gives false.
            return false;
        }

        #region Vehicle Behaviour
        /// <summary>
        ///     Continuously readjust max speed
        /// </summary>
        void ApplyRelevantMaxSpeed()
        {
            // Only Eco Pro (modeCounter -2) applies a limit. Every other value, in range or not,
            // takes the else branch and lifts the cap.
            if (modeCounter == -2) //If eco pro mode...
            {
                // 0.44704 converts miles per hour to metres per second, so the default 65 mph
                // gives a limit of 29.0576 m/s.
                if (CurrentSpeed > EcoSpeed * 0.44704f) //approach soft limit
                {
                    // Above the limit, the cap steps down by 0.1 m/s per call instead of dropping
                    // at once. From 35 m/s it takes about 60 calls to reach 29.06. CurrentSpeed
                    // serves as both the tracker and the cap sent to the vehicle.
                    CurrentSpeed -= 0.1f;
                    veh.MaxSpeed = CurrentSpeed;
                }
                else //set at soft limit
                {
                    // At or below the limit, the cap is set to the exact limit. CurrentSpeed is
                    // left where it is, even if the last 0.1 step took it slightly under the
                    // limit.
                    veh.MaxSpeed = EcoSpeed * 0.44704f;
                }
            }
            else
            {
                // 139.47647 m/s is about 312 mph. Because it is set on every call outside Eco Pro,
                // the Eco Pro cap is lifted as soon as the mode changes.
                veh.MaxSpeed = 139.47647f; //Max number in game
            }
        }
        /// <summary>
        ///     Applies continuously the desired torque to current vehicle
        /// </summary>
        void ApplyRelevantTorque()
        {
            // Each non-default mode sets torque on every call. A modeCounter outside -2 to 2
            // matches no case and sets nothing.
            switch (modeCounter)
            {
                case -2: //ecopro
                    SetTorque(EcoTorqueMult);
                    break;
                case -1: //comfort
                    SetTorque(ComfTorqueMult);
                    break;
                // Default makes no torque call, so this method does not reset a multiplier that
                // another mode set earlier.
                case 0: //normal
                    //Unnecessary step
                    break;
                case 1: //sport
                    SetTorque(SportTorqueMult);
                    break;
                case 2: //sport+
                    SetTorque(SportPlusTorqueMult);
                    break;
            }
        }
        /// <summary>
        ///     Continuously modifies current engine power
        /// </summary>
        void ApplyRelevantEngPower()
        {
            // This mirrors ApplyRelevantTorque, except that Default still sends a multiplier of 1,
            // through SetEngPowOnce instead of on every call.
            switch (modeCounter)
            {
                case -2: //Eco pro
                    SetEngPowConstant(EcoEngPowMult);
                    break;
                case -1: //Comfort
                    SetEngPowConstant(ComfEngPowMult);
                    break;
                case 0: //Default
                    // Because the 1 goes through SetEngPowOnce, the reset to unscaled power is
                    // sent only when driveSwitch() returns true.
                    SetEngPowOnce(1);
                    break;
                case 1: //Sport
                    SetEngPowConstant(SportEngPowMult);
                    break;
                case 2: //Sport+
                    SetEngPowConstant(SportPlusEngPowMult);
                    break;
            }
        }

        /// <summary>
        /// The call targets veh, not player.CurrentVehicle, so veh must refer to the vehicle being
        /// driven before any Apply method runs.
        /// </summary>
        void SetTorque(float TorMult)
        {
            // The multiplier is passed unchanged; with the fallbacks, Eco Pro sends 0.5 and Sport+
            // sends 1.3.
            Function.Call(Hash._SET_VEHICLE_ENGINE_TORQUE_MULTIPLIER, veh, TorMult);
        }
        /// <summary>
        /// Unlike SetEngPowConstant, this call is gated on driveSwitch(). When that returns false,
        /// nothing is sent.
        /// </summary>
        void SetEngPowOnce(float EngPowMult)
        {
            if (driveSwitch())
            {
                Function.Call(Hash.MODIFY_VEHICLE_TOP_SPEED, veh, EngPowMult);
            }
        }
        /// <summary>
        /// Sends the power multiplier unconditionally on each call, with no driveSwitch() check.
        /// </summary>
        void SetEngPowConstant(float EngPowMult)
        {
            // The multiplier is passed unchanged, for example 1.1 for Sport+ with its fallback
            // value.
            Function.Call(Hash.MODIFY_VEHICLE_TOP_SPEED, veh, EngPowMult);
        }
        #endregion

        /// <summary>
        ///     Update display string to show current mode
        /// </summary>
        void DecideMode()
        {
            // The labels match the INI section names exactly. A modeCounter outside -2 to 2 leaves
            // drivingMode at its previous value.
            switch (modeCounter)
            {
                case -2:
                    drivingMode = "Eco Pro";
                    break;
                case -1:
                    drivingMode = "Comfort";
                    break;
                case 0:
                    drivingMode = "Default";
                    break;
                case 1:
                    drivingMode = "Sport";
                    break;
                case 2:
                    drivingMode = "Sport+";
                    break;
            }
        }

        #region On button pressed
        /// <summary>
        /// The full change runs only when driveSwitch() returns true, and always in the same order.
        /// switchDriveModeNow comes first, so the display and handling calls run against the state
        /// it leaves. forceReloadVeh comes last, after the handling values are set.
        /// </summary>
        void switchIsPressed()
        {
            if (driveSwitch())
            {
                // This must stay first; moving it later would make the display and handling calls
                // act on the mode state from before the switch.
                switchDriveModeNow();
                showCurrentDMode();
                showCurrentDriveSettings();
                // Handling values are applied before forceReloadVeh, which is the final step of
                // the chain.
                setAllChosenHandlingValues();
                forceReloadVeh();
            }
        }
        #endregion
    }
}
