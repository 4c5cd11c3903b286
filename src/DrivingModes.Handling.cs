/*
 * While the vehicle edit menu is open, the script shows, edits and applies handling values for the
 * current vehicle. The values are grouped by driving mode: modeCounter chooses one of five field
 * sets (Eco, Comf, Default, Sport, SportPlus) for -2 to 2. ManageVehicleValues refreshes the menu
 * labels from the active set. On left or right input it sends every field of that set through its
 * Edit* method, and only the highlighted item changes. Each edit is written straight to the
 * vehicle through a set* method. Leaving the menu re-reads the vehicle values and writes the whole
 * active set back through setAllChosenHandlingValues.
 */
using System;
using System.IO;
using System.Windows.Forms;
using GTA;
using GTA.Math;
using GTA.Native;
using NativeUI;

namespace DrivingModes {
    public partial class DrivingModes : Script {
        // Set up Vehicle Menu
        private void ManageVehicleValues() {
            // Nothing happens unless the edit menu is visible, so none of the label, edit or apply
            // steps below run while it is hidden.
            if (EditVehValues.Visible) {
                // The model hash names the per-vehicle ini file checked on the next line. It
                // assumes the player is in a vehicle, since CurrentVehicle is used without a
                // check.
                var modelHash = player.CurrentVehicle.Model.Hash.ToString();
                // The relative path resolves against the game's working directory. If the file is
                // missing, the user only sees a subtitle and no labels, edits or reapplies happen
                // for this vehicle.
                if (!File.Exists("scripts\\DrivingModes\\VehicleLists\\" + modelHash + ".ini")) {
                    UI.ShowSubtitle("Please add vehicle to list or set default values in the main menu.");
                } else {
                    // The label refresh runs on every call while the menu is open, so the shown
                    // values follow edits as they are made. Each branch passes the item, its
                    // caption and the value from the active mode's field set.
                    if (modeCounter == -2) {
                        ShowVehValues(ItemfSteeringLock, "fSteeringLock", EcofSteeringLock);
                        ShowVehValues(ItemfTractionCurveMax, "fTractionCurveMax", EcofTractionCurveMax);
                        ShowVehValues(ItemfTractionCurveMin, "fTractionCurveMin", EcofTractionCurveMin);
                        ShowVehValues(ItemfTractionCurveLateral, "fTractionCurveLateral", EcofTractionCurveLateral);
                        ShowVehValues(ItemfSuspensionForce, "fSuspensionForce", EcofSuspensionForce);
                        ShowVehValues(ItemfSuspensionCompDamp, "fSuspensionCompDamp", EcofSuspensionCompDamp);
                        ShowVehValues(ItemfSuspensionReboundDamp, "fSuspensionReboundDamp",
                            EcofSuspensionReboundDamp);
                        ShowVehValues(ItemfSuspensionUpperLimit, "fSuspensionUpperLimit", EcofSuspensionUpperLimit);
                        ShowVehValues(ItemfSuspensionLowerLimit, "fSuspensionLowerLimit", EcofSuspensionLowerLimit);
                        ShowVehValues(ItemfSuspensionBiasFront, "fSuspensionBiasFront", EcofSuspensionBiasFront);
                        ShowVehValues(ItemfAntiRollBarForce, "fAntiRollBarForce", EcofAntiRollBarForce);
                        ShowVehValues(ItemfAntiRollBarBiasFront, "fAntiRollBarBiasFront", EcofAntiRollBarBiasFront);
                        ShowVehValues(ItemfRollCentreHeightFront, "fRollCentreHeightFront", EcofRollCentreHeightFront);
                        ShowVehValues(ItemfRollCentreHeightRear, "fRollCentreHeightRear", EcofRollCentreHeightRear);
                        ShowVehValues(ItemTorqueMult, "Torque Multiplier", EcoTorqueMult);
                        ShowVehValues(ItemEngPowMult, "Engine Power Multiplier", EcoEngPowMult);
                        // Max Speed gets a real value only in the -2 mode. The other editable
                        // modes (-1, 1 and 2) show the speed item as unavailable with the text
                        // "Default".
                        ShowVehValues(ItemSpeed, "Max Speed", EcoSpeed);
                    } else if (modeCounter == -1) {
                        ShowVehValues(ItemfSteeringLock, "fSteeringLock", ComffSteeringLock);
                        ShowVehValues(ItemfTractionCurveMax, "fTractionCurveMax", ComffTractionCurveMax);
                        ShowVehValues(ItemfTractionCurveMin, "fTractionCurveMin", ComffTractionCurveMin);
                        ShowVehValues(ItemfTractionCurveLateral, "fTractionCurveLateral", ComffTractionCurveLateral);
                        ShowVehValues(ItemfSuspensionForce, "fSuspensionForce", ComffSuspensionForce);
                        ShowVehValues(ItemfSuspensionCompDamp, "fSuspensionCompDamp", ComffSuspensionCompDamp);
                        ShowVehValues(ItemfSuspensionReboundDamp, "fSuspensionReboundDamp",
                            ComffSuspensionReboundDamp);
                        ShowVehValues(ItemfSuspensionUpperLimit, "fSuspensionUpperLimit", ComffSuspensionUpperLimit);
                        ShowVehValues(ItemfSuspensionLowerLimit, "fSuspensionLowerLimit", ComffSuspensionLowerLimit);
                        ShowVehValues(ItemfSuspensionBiasFront, "fSuspensionBiasFront", ComffSuspensionBiasFront);
                        ShowVehValues(ItemfAntiRollBarForce, "fAntiRollBarForce", ComffAntiRollBarForce);
                        ShowVehValues(ItemfAntiRollBarBiasFront, "fAntiRollBarBiasFront", ComffAntiRollBarBiasFront);
                        ShowVehValues(ItemfRollCentreHeightFront, "fRollCentreHeightFront", ComffRollCentreHeightFront);
                        ShowVehValues(ItemfRollCentreHeightRear, "fRollCentreHeightRear", ComffRollCentreHeightRear);
                        ShowVehValues(ItemTorqueMult, "Torque Multiplier", ComfTorqueMult);
                        ShowVehValues(ItemEngPowMult, "Engine Power Multiplier", ComfEngPowMult);
                        ShowSpeedUnavailable(ItemSpeed, "Default");
                    } else if (modeCounter == 0) {
                        ShowVehValues(ItemfSteeringLock, "fSteeringLock", DefaultfSteeringLock);
                        ShowVehValues(ItemfTractionCurveMax, "fTractionCurveMax", DefaultfTractionCurveMax);
                        ShowVehValues(ItemfTractionCurveMin, "fTractionCurveMin", DefaultfTractionCurveMin);
                        ShowVehValues(ItemfTractionCurveLateral, "fTractionCurveLateral", DefaultfTractionCurveLateral);
                        ShowVehValues(ItemfSuspensionForce, "fSuspensionForce", DefaultfSuspensionForce);
                        ShowVehValues(ItemfSuspensionCompDamp, "fSuspensionCompDamp", DefaultfSuspensionCompDamp);
                        ShowVehValues(ItemfSuspensionReboundDamp, "fSuspensionReboundDamp",
                            DefaultfSuspensionReboundDamp);
                        ShowVehValues(ItemfSuspensionUpperLimit, "fSuspensionUpperLimit", DefaultfSuspensionUpperLimit);
                        ShowVehValues(ItemfSuspensionLowerLimit, "fSuspensionLowerLimit", DefaultfSuspensionLowerLimit);
                        ShowVehValues(ItemfSuspensionBiasFront, "fSuspensionBiasFront", DefaultfSuspensionBiasFront);
                        ShowVehValues(ItemfAntiRollBarForce, "fAntiRollBarForce", DefaultfAntiRollBarForce);
                        ShowVehValues(ItemfAntiRollBarBiasFront, "fAntiRollBarBiasFront",
                            DefaultfAntiRollBarBiasFront);
                        ShowVehValues(ItemfRollCentreHeightFront, "fRollCentreHeightFront",
                            DefaultfRollCentreHeightFront);
                        ShowVehValues(ItemfRollCentreHeightRear, "fRollCentreHeightRear", DefaultfRollCentreHeightRear);
                    } else if (modeCounter == 1) {
                        ShowVehValues(ItemfSteeringLock, "fSteeringLock", SportfSteeringLock);
                        ShowVehValues(ItemfTractionCurveMax, "fTractionCurveMax", SportfTractionCurveMax);
                        ShowVehValues(ItemfTractionCurveMin, "fTractionCurveMin", SportfTractionCurveMin);
                        ShowVehValues(ItemfTractionCurveLateral, "fTractionCurveLateral", SportfTractionCurveLateral);
                        ShowVehValues(ItemfSuspensionForce, "fSuspensionForce", SportfSuspensionForce);
                        ShowVehValues(ItemfSuspensionCompDamp, "fSuspensionCompDamp", SportfSuspensionCompDamp);
                        ShowVehValues(ItemfSuspensionReboundDamp, "fSuspensionReboundDamp",
                            SportfSuspensionReboundDamp);
                        ShowVehValues(ItemfSuspensionUpperLimit, "fSuspensionUpperLimit", SportfSuspensionUpperLimit);
                        ShowVehValues(ItemfSuspensionLowerLimit, "fSuspensionLowerLimit", SportfSuspensionLowerLimit);
                        ShowVehValues(ItemfSuspensionBiasFront, "fSuspensionBiasFront", SportfSuspensionBiasFront);
                        ShowVehValues(ItemfAntiRollBarForce, "fAntiRollBarForce", SportfAntiRollBarForce);
                        ShowVehValues(ItemfAntiRollBarBiasFront, "fAntiRollBarBiasFront", SportfAntiRollBarBiasFront);
                        ShowVehValues(ItemfRollCentreHeightFront, "fRollCentreHeightFront", SportfRollCentreHeightFront);
                        ShowVehValues(ItemfRollCentreHeightRear, "fRollCentreHeightRear", SportfRollCentreHeightRear);
                        ShowVehValues(ItemTorqueMult, "Torque Multiplier", SportTorqueMult);
                        ShowVehValues(ItemEngPowMult, "Engine Power Multiplier", SportEngPowMult);
                        ShowSpeedUnavailable(ItemSpeed, "Default");
                    } else if (modeCounter == 2) {
                        ShowVehValues(ItemfSteeringLock, "fSteeringLock", SportPlusfSteeringLock);
                        ShowVehValues(ItemfTractionCurveMax, "fTractionCurveMax", SportPlusfTractionCurveMax);
                        ShowVehValues(ItemfTractionCurveMin, "fTractionCurveMin", SportPlusfTractionCurveMin);
                        ShowVehValues(ItemfTractionCurveLateral, "fTractionCurveLateral",
                            SportPlusfTractionCurveLateral);
                        ShowVehValues(ItemfSuspensionForce, "fSuspensionForce", SportPlusfSuspensionForce);
                        ShowVehValues(ItemfSuspensionCompDamp, "fSuspensionCompDamp", SportPlusfSuspensionCompDamp);
                        ShowVehValues(ItemfSuspensionReboundDamp, "fSuspensionReboundDamp",
                            SportPlusfSuspensionReboundDamp);
                        ShowVehValues(ItemfSuspensionUpperLimit, "fSuspensionUpperLimit",
                            SportPlusfSuspensionUpperLimit);
                        ShowVehValues(ItemfSuspensionLowerLimit, "fSuspensionLowerLimit",
                            SportPlusfSuspensionLowerLimit);
                        ShowVehValues(ItemfSuspensionBiasFront, "fSuspensionBiasFront", SportPlusfSuspensionBiasFront);
                        ShowVehValues(ItemfAntiRollBarForce, "fAntiRollBarForce", SportPlusfAntiRollBarForce);
                        ShowVehValues(ItemfAntiRollBarBiasFront, "fAntiRollBarBiasFront",
                            SportPlusfAntiRollBarBiasFront);
                        ShowVehValues(ItemfRollCentreHeightFront, "fRollCentreHeightFront",
                            SportPlusfRollCentreHeightFront);
                        ShowVehValues(ItemfRollCentreHeightRear, "fRollCentreHeightRear",
                            SportPlusfRollCentreHeightRear);
                        ShowVehValues(ItemTorqueMult, "Torque Multiplier", SportPlusTorqueMult);
                        ShowVehValues(ItemEngPowMult, "Engine Power Multiplier", SportPlusEngPowMult);
                        ShowSpeedUnavailable(ItemSpeed, "Default");
                    }

                    // The start-stop label is rewritten only while that item is highlighted, and
                    // it shows the current value of canUseAutoEngine.
                    if (ItemAutoEngineToggle.Selected) {
                        ItemAutoEngineToggle.Text = "Vehicle has Start-Stop System: " + canUseAutoEngine;
                    }

                    //Edit Menu Values
                    if (isPressingLeft() || isPressingRight()) {
                        // Every Edit* call gets the item it belongs to and changes nothing unless
                        // that item is selected, so one key press changes at most one field. Each
                        // call returns the old value when its item is not selected, which makes
                        // the reassignment harmless.
                        if (modeCounter == -2) {
                            EcofSteeringLock = EditSteeringLock(EcofSteeringLock, ItemfSteeringLock);
                            EcofTractionCurveMax = EditTractionCurveMax(EcofTractionCurveMax, ItemfTractionCurveMax);
                            EcofTractionCurveMin = EditTractionCurveMin(EcofTractionCurveMin, ItemfTractionCurveMin);
                            EcofTractionCurveLateral = EditTractionCurveLateral(EcofTractionCurveLateral,
                                ItemfTractionCurveLateral);
                            EcofSuspensionForce = EditSuspensionForce(EcofSuspensionForce, ItemfSuspensionForce);
                            EcofSuspensionCompDamp =
                                EditSuspensionCompDamp(EcofSuspensionCompDamp, ItemfSuspensionCompDamp);
                            EcofSuspensionReboundDamp = EditSuspensionReboundDamp(EcofSuspensionReboundDamp,
                                ItemfSuspensionReboundDamp);
                            EcofSuspensionUpperLimit = EditSuspensionUpperLimit(EcofSuspensionUpperLimit,
                                ItemfSuspensionUpperLimit);
                            EcofSuspensionLowerLimit = EditSuspensionLowerLimit(EcofSuspensionLowerLimit,
                                ItemfSuspensionLowerLimit);
                            EcofSuspensionBiasFront = EditSuspensionBiasFront(EcofSuspensionBiasFront,
                                ItemfSuspensionBiasFront);
                            EcofAntiRollBarForce =
                                EditAntiRollBarForce(EcofAntiRollBarForce, ItemfAntiRollBarForce);
                            EcofAntiRollBarBiasFront = EditAntiRollBarBiasFront(EcofAntiRollBarBiasFront,
                                ItemfAntiRollBarBiasFront);
                            EcofRollCentreHeightFront = EditRollCentreHeightFront(EcofRollCentreHeightFront,
                                ItemfRollCentreHeightFront);
                            EcofRollCentreHeightRear = EditRollCentreHeightRear(EcofRollCentreHeightRear,
                                ItemfRollCentreHeightRear);
                            // Multipliers are rounded to two decimals. Handling values are rounded
                            // to four inside their Edit* methods. Neither multiplier is written to
                            // the vehicle here.
                            EcoTorqueMult = (float) Math.Round(EditSelectedItem(ItemTorqueMult, EcoTorqueMult), 2);
                            EcoEngPowMult = (float) Math.Round(EditSelectedItem(ItemEngPowMult, EcoEngPowMult), 2);
                            // Speed is truncated to an int, and only the -2 mode edits it.
                            EcoSpeed = (int) EditSelectedItem(ItemSpeed, EcoSpeed, false, true);
                        } else if (modeCounter == -1) {
                            ComffSteeringLock = EditSteeringLock(ComffSteeringLock, ItemfSteeringLock);
                            ComffTractionCurveMax = EditTractionCurveMax(ComffTractionCurveMax, ItemfTractionCurveMax);
                            ComffTractionCurveMin = EditTractionCurveMin(ComffTractionCurveMin, ItemfTractionCurveMin);
                            ComffTractionCurveLateral = EditTractionCurveLateral(ComffTractionCurveLateral,
                                ItemfTractionCurveLateral);
                            ComffSuspensionForce = EditSuspensionForce(ComffSuspensionForce, ItemfSuspensionForce);
                            ComffSuspensionCompDamp =
                                EditSuspensionCompDamp(ComffSuspensionCompDamp, ItemfSuspensionCompDamp);
                            ComffSuspensionReboundDamp = EditSuspensionReboundDamp(ComffSuspensionReboundDamp,
                                ItemfSuspensionReboundDamp);
                            ComffSuspensionUpperLimit = EditSuspensionUpperLimit(ComffSuspensionUpperLimit,
                                ItemfSuspensionUpperLimit);
                            ComffSuspensionLowerLimit = EditSuspensionLowerLimit(ComffSuspensionLowerLimit,
                                ItemfSuspensionLowerLimit);
                            ComffSuspensionBiasFront = EditSuspensionBiasFront(ComffSuspensionBiasFront,
                                ItemfSuspensionBiasFront);
                            ComffAntiRollBarForce =
                                EditAntiRollBarForce(ComffAntiRollBarForce, ItemfAntiRollBarForce);
                            ComffAntiRollBarBiasFront = EditAntiRollBarBiasFront(ComffAntiRollBarBiasFront,
                                ItemfAntiRollBarBiasFront);
                            ComffRollCentreHeightFront = EditRollCentreHeightFront(ComffRollCentreHeightFront,
                                ItemfRollCentreHeightFront);
                            ComffRollCentreHeightRear = EditRollCentreHeightRear(ComffRollCentreHeightRear,
                                ItemfRollCentreHeightRear);
                            // Comf multipliers follow the same two-decimal rounding as Eco. The
                            // Comf branch has no speed edit, which matches the speed label shown
                            // as unavailable.
                            ComfTorqueMult = (float) Math.Round(EditSelectedItem(ItemTorqueMult, ComfTorqueMult), 2);
                            ComfEngPowMult = (float) Math.Round(EditSelectedItem(ItemEngPowMult, ComfEngPowMult), 2);
                        } else if (modeCounter == 0) { } else if (modeCounter == 1) {
                            SportfSteeringLock = EditSteeringLock(SportfSteeringLock, ItemfSteeringLock);
                            SportfTractionCurveMax = EditTractionCurveMax(SportfTractionCurveMax, ItemfTractionCurveMax);
                            SportfTractionCurveMin = EditTractionCurveMin(SportfTractionCurveMin, ItemfTractionCurveMin);
                            SportfTractionCurveLateral = EditTractionCurveLateral(SportfTractionCurveLateral,
                                ItemfTractionCurveLateral);
                            SportfSuspensionForce = EditSuspensionForce(SportfSuspensionForce, ItemfSuspensionForce);
                            SportfSuspensionCompDamp =
                                EditSuspensionCompDamp(SportfSuspensionCompDamp, ItemfSuspensionCompDamp);
                            SportfSuspensionReboundDamp = EditSuspensionReboundDamp(SportfSuspensionReboundDamp,
                                ItemfSuspensionReboundDamp);
                            SportfSuspensionUpperLimit = EditSuspensionUpperLimit(SportfSuspensionUpperLimit,
                                ItemfSuspensionUpperLimit);
                            SportfSuspensionLowerLimit = EditSuspensionLowerLimit(SportfSuspensionLowerLimit,
                                ItemfSuspensionLowerLimit);
                            SportfSuspensionBiasFront = EditSuspensionBiasFront(SportfSuspensionBiasFront,
                                ItemfSuspensionBiasFront);
                            SportfAntiRollBarForce =
                                EditAntiRollBarForce(SportfAntiRollBarForce, ItemfAntiRollBarForce);
                            SportfAntiRollBarBiasFront = EditAntiRollBarBiasFront(SportfAntiRollBarBiasFront,
                                ItemfAntiRollBarBiasFront);
                            SportfRollCentreHeightFront = EditRollCentreHeightFront(SportfRollCentreHeightFront,
                                ItemfRollCentreHeightFront);
                            SportfRollCentreHeightRear = EditRollCentreHeightRear(SportfRollCentreHeightRear,
                                ItemfRollCentreHeightRear);
                            // Sport multipliers are edited and rounded like the other modes, and
                            // Sport has no speed edit either.
                            SportTorqueMult = (float) Math.Round(EditSelectedItem(ItemTorqueMult, SportTorqueMult), 2);
                            SportEngPowMult =
                                (float) Math.Round(EditSelectedItem(ItemEngPowMult, SportEngPowMult), 2);
                        } else if (modeCounter == 2) {
                            SportPlusfSteeringLock = EditSteeringLock(SportPlusfSteeringLock, ItemfSteeringLock);
                            SportPlusfTractionCurveMax = EditTractionCurveMax(SportPlusfTractionCurveMax,
                                ItemfTractionCurveMax);
                            SportPlusfTractionCurveMin = EditTractionCurveMin(SportPlusfTractionCurveMin,
                                ItemfTractionCurveMin);
                            SportPlusfTractionCurveLateral = EditTractionCurveLateral(SportPlusfTractionCurveLateral,
                                ItemfTractionCurveLateral);
                            SportPlusfSuspensionForce =
                                EditSuspensionForce(SportPlusfSuspensionForce, ItemfSuspensionForce);
                            SportPlusfSuspensionCompDamp = EditSuspensionCompDamp(SportPlusfSuspensionCompDamp,
                                ItemfSuspensionCompDamp);
                            SportPlusfSuspensionReboundDamp = EditSuspensionReboundDamp(SportPlusfSuspensionReboundDamp,
                                ItemfSuspensionReboundDamp);
                            SportPlusfSuspensionUpperLimit = EditSuspensionUpperLimit(SportPlusfSuspensionUpperLimit,
                                ItemfSuspensionUpperLimit);
                            SportPlusfSuspensionLowerLimit = EditSuspensionLowerLimit(SportPlusfSuspensionLowerLimit,
                                ItemfSuspensionLowerLimit);
                            SportPlusfSuspensionBiasFront = EditSuspensionBiasFront(SportPlusfSuspensionBiasFront,
                                ItemfSuspensionBiasFront);
                            SportPlusfAntiRollBarForce = EditAntiRollBarForce(SportPlusfAntiRollBarForce,
                                ItemfAntiRollBarForce);
                            SportPlusfAntiRollBarBiasFront = EditAntiRollBarBiasFront(SportPlusfAntiRollBarBiasFront,
                                ItemfAntiRollBarBiasFront);
                            SportPlusfRollCentreHeightFront = EditRollCentreHeightFront(SportPlusfRollCentreHeightFront,
                                ItemfRollCentreHeightFront);
                            SportPlusfRollCentreHeightRear = EditRollCentreHeightRear(SportPlusfRollCentreHeightRear,
                                ItemfRollCentreHeightRear);
                            // SportPlus is the last editable mode. A modeCounter outside -2 to 2
                            // matches no branch, so key presses edit nothing.
                            SportPlusTorqueMult = (float) Math.Round(EditSelectedItem(ItemTorqueMult, SportPlusTorqueMult),
                                2);
                            SportPlusEngPowMult = (float) Math.Round(EditSelectedItem(ItemEngPowMult, SportPlusEngPowMult),
                                2);
                        }
                    }

                    // When the user leaves the edit menu, the vehicle values are re-read first so
                    // that setAllChosenHandlingValues works on fresh data.
                    if (justExitVehEditMenu()) {
                        ReadVehicleValues();
                        // A zero DefaultfSteeringLock skips the full reapply. The values read on
                        // the line above still stand.
                        if (DefaultfSteeringLock != 0.0f) {
                            setAllChosenHandlingValues();
                        }
                    }
                }
            }
        }

        // Set all handling values for vehicle when coming out of menu
        private void setAllChosenHandlingValues() {
            // Writes only the fourteen handling fields of the active mode. Torque, engine power
            // and speed are not applied here. The Pause(0) calls split the writes into groups of
            // at most three.
            if (modeCounter == -2) {
                setSteeringLock(EcofSteeringLock);
                // The traction curve max must be written before the min. setTractionCurveMin reads
                // fTractionCurveMax back from the vehicle to compute its ratio, so swapping these
                // lines would compute the min ratio against a stale max.
                setTractionCurveMax(EcofTractionCurveMax);
                setTractionCurveMin(EcofTractionCurveMin);
                Pause(0);
                setTractionCurveLateral(EcofTractionCurveLateral);
                setSuspensionForce(EcofSuspensionForce);
                setSuspensionCompDamp(EcofSuspensionCompDamp);
                Pause(0);
                setSuspensionReboundDamp(EcofSuspensionReboundDamp);
                setSuspensionUpperLimit(EcofSuspensionUpperLimit);
                setSuspensionLowerLimit(EcofSuspensionLowerLimit);
                Pause(0);
                setSuspensionBiasFront(EcofSuspensionBiasFront);
                setAntiRollBarForce(EcofAntiRollBarForce);
                setAntiRollBarBiasFront(EcofAntiRollBarBiasFront);
                Pause(0);
                setRollCentreHeightFront(EcofRollCentreHeightFront);
                setRollCentreHeightRear(EcofRollCentreHeightRear);
            } else if (modeCounter == -1) {
                setSteeringLock(ComffSteeringLock);
                setTractionCurveMax(ComffTractionCurveMax);
                setTractionCurveMin(ComffTractionCurveMin);
                Pause(0);
                setTractionCurveLateral(ComffTractionCurveLateral);
                setSuspensionForce(ComffSuspensionForce);
                setSuspensionCompDamp(ComffSuspensionCompDamp);
                Pause(0);
                setSuspensionReboundDamp(ComffSuspensionReboundDamp);
                setSuspensionUpperLimit(ComffSuspensionUpperLimit);
                setSuspensionLowerLimit(ComffSuspensionLowerLimit);
                Pause(0);
                setSuspensionBiasFront(ComffSuspensionBiasFront);
                setAntiRollBarForce(ComffAntiRollBarForce);
                setAntiRollBarBiasFront(ComffAntiRollBarBiasFront);
                Pause(0);
                setRollCentreHeightFront(ComffRollCentreHeightFront);
                setRollCentreHeightRear(ComffRollCentreHeightRear);
            } else if (modeCounter == 0) {
                setSteeringLock(DefaultfSteeringLock);
                setTractionCurveMax(DefaultfTractionCurveMax);
                setTractionCurveMin(DefaultfTractionCurveMin);
                Pause(0);
                setTractionCurveLateral(DefaultfTractionCurveLateral);
                setSuspensionForce(DefaultfSuspensionForce);
                setSuspensionCompDamp(DefaultfSuspensionCompDamp);
                Pause(0);
                setSuspensionReboundDamp(DefaultfSuspensionReboundDamp);
                setSuspensionUpperLimit(DefaultfSuspensionUpperLimit);
                setSuspensionLowerLimit(DefaultfSuspensionLowerLimit);
                Pause(0);
                setSuspensionBiasFront(DefaultfSuspensionBiasFront);
                setAntiRollBarForce(DefaultfAntiRollBarForce);
                setAntiRollBarBiasFront(DefaultfAntiRollBarBiasFront);
                Pause(0);
                setRollCentreHeightFront(DefaultfRollCentreHeightFront);
                setRollCentreHeightRear(DefaultfRollCentreHeightRear);
            } else if (modeCounter == 1) {
                setSteeringLock(SportfSteeringLock);
                setTractionCurveMax(SportfTractionCurveMax);
                setTractionCurveMin(SportfTractionCurveMin);
                Pause(0);
                setTractionCurveLateral(SportfTractionCurveLateral);
                setSuspensionForce(SportfSuspensionForce);
                setSuspensionCompDamp(SportfSuspensionCompDamp);
                Pause(0);
                setSuspensionReboundDamp(SportfSuspensionReboundDamp);
                setSuspensionUpperLimit(SportfSuspensionUpperLimit);
                setSuspensionLowerLimit(SportfSuspensionLowerLimit);
                Pause(0);
                setSuspensionBiasFront(SportfSuspensionBiasFront);
                setAntiRollBarForce(SportfAntiRollBarForce);
                setAntiRollBarBiasFront(SportfAntiRollBarBiasFront);
                Pause(0);
                setRollCentreHeightFront(SportfRollCentreHeightFront);
                setRollCentreHeightRear(SportfRollCentreHeightRear);
            } else if (modeCounter == 2) {
                setSteeringLock(SportPlusfSteeringLock);
                setTractionCurveMax(SportPlusfTractionCurveMax);
                setTractionCurveMin(SportPlusfTractionCurveMin);
                Pause(0);
                setTractionCurveLateral(SportPlusfTractionCurveLateral);
                setSuspensionForce(SportPlusfSuspensionForce);
                setSuspensionCompDamp(SportPlusfSuspensionCompDamp);
                Pause(0);
                setSuspensionReboundDamp(SportPlusfSuspensionReboundDamp);
                setSuspensionUpperLimit(SportPlusfSuspensionUpperLimit);
                setSuspensionLowerLimit(SportPlusfSuspensionLowerLimit);
                Pause(0);
                setSuspensionBiasFront(SportPlusfSuspensionBiasFront);
                setAntiRollBarForce(SportPlusfAntiRollBarForce);
                setAntiRollBarBiasFront(SportPlusfAntiRollBarBiasFront);
                Pause(0);
                setRollCentreHeightFront(SportPlusfRollCentreHeightFront);
                setRollCentreHeightRear(SportPlusfRollCentreHeightRear);
            }

            // One forceReloadVeh call follows all writes, whichever branch ran.
            forceReloadVeh();
        }

        /* Set Handling Values */
        // Steering Lock
        private float EditSteeringLock(float modefloat, UIMenuItem highlighted) {
            // Acts only when the passed item is highlighted. The value is changed through
            // EditMemoryItem, rounded to four decimals, written to the vehicle and followed by
            // forceReloadVeh, so the change is applied before the menu closes.
            if (highlighted.Selected) {
                // EditMemoryItem is given ItemfSteeringLock directly, while the Selected check
                // uses the highlighted argument. Every caller passes that same item.
                modefloat = (float) Math.Round(EditMemoryItem(ItemfSteeringLock, modefloat), 4);
                setSteeringLock(modefloat);
                forceReloadVeh();
            }

            // The caller stores the returned value back into the active mode's field, which is how
            // edits persist between key presses.
            return modefloat;
        }

        private void setSteeringLock(float value) {
            // The value is kept in degrees in the menu and fields. Multiplying by 0.017453292
            // (pi/180) converts it to radians, so 40 degrees is stored as about 0.698.
            setHandlingValue(fSteeringLock, value * 0.017453292f);
            // The ratio field holds the reciprocal of the radian value, so 40 degrees gives about
            // 1/0.698, roughly 1.432.
            setHandlingValue(fSteeringLockRatio, 1 / (value * 0.017453292f));
        }

        // Traction Curve Max
        private float EditTractionCurveMax(float modefloat, UIMenuItem highlighted) {
            if (highlighted.Selected) {
                // Follows the steering lock pattern: round to four decimals, write, then reload.
                modefloat = (float) Math.Round(EditMemoryItem(ItemfTractionCurveMax, modefloat), 4);
                setTractionCurveMax(modefloat);
                forceReloadVeh();
            }

            return modefloat;
        }

        private void setTractionCurveMax(float value) {
            // Unlike steering lock, the traction max is stored unconverted. Only its ratio is
            // derived from it.
            setHandlingValue(fTractionCurveMax, value);
            // A zero max would make 1/value infinite, so a fixed large value is stored as the
            // ratio instead.
            if (value == 0) {
                setHandlingValue(fTractionCurveMaxRatio, 99999999f);
            } else {
                // Example: a max of 2.5 stores a ratio of 1/2.5 = 0.4.
                setHandlingValue(fTractionCurveMaxRatio, 1 / value);
            }
        }

        // Trac Curve Min
        private float EditTractionCurveMin(float modefloat, UIMenuItem highlighted) {
            if (highlighted.Selected) {
                // Same edit pattern as the other handling values, with four-decimal rounding.
                modefloat = (float) Math.Round(EditMemoryItem(ItemfTractionCurveMin, modefloat), 4);
                setTractionCurveMin(modefloat);
                forceReloadVeh();
            }

            return modefloat;
        }

        private void setTractionCurveMin(float value) {
            // The min is written first so that the read on the next lines sees the new value.
            setHandlingValue(fTractionCurveMin, value);
            // Both values are read back from the vehicle rather than taken from the mode fields.
            // The ratio therefore depends on whatever max is currently set on the vehicle.
            float traccurvemax = getHandlingValue(fTractionCurveMax);
            float traccurvemin = getHandlingValue(fTractionCurveMin);
            // The Math
            if (traccurvemax <= traccurvemin) {
                // When max is not above min, the difference would be zero or negative, so the same
                // large value used for a zero max is stored instead.
                setHandlingValue(fTractionCurveMinRatio, 99999999f);
            } else {
                // The ratio is the reciprocal of the gap between max and min. For example, a max
                // of 2.5 and a min of 2.0 give 1/0.5 = 2.
                setHandlingValue(fTractionCurveMinRatio, 1 / (traccurvemax - traccurvemin));
            }
        }

        // Trac Curve Lat
        private float EditTractionCurveLateral(float modefloat, UIMenuItem highlighted) {
            if (highlighted.Selected) {
                // Lateral traction is edited in degrees like steering lock and rounded to four
                // decimals before being applied.
                modefloat = (float) Math.Round(EditMemoryItem(ItemfTractionCurveLateral, modefloat), 4);
                setTractionCurveLateral(modefloat);
                forceReloadVeh();
            }

            return modefloat;
        }

        private void setTractionCurveLateral(float value) {
            // Converted to radians with the same pi/180 factor, so 22 degrees is stored as about
            // 0.384.
            setHandlingValue(fTractionCurveLateral, value * 0.017453292f);
            // The ratio is the reciprocal of the radian value: about 1/0.384, roughly 2.604 for 22
            // degrees.
            setHandlingValue(fTractionCurveLateralRatio, 1 / (value * 0.017453292f));
        }

        // Suspension Force
        private float EditSuspensionForce(float modefloat, UIMenuItem highlighted) {
            if (highlighted.Selected) {
                // Suspension force is rounded to four decimals and written as entered.
                modefloat = (float) Math.Round(EditMemoryItem(ItemfSuspensionForce, modefloat), 4);
                setSuspensionForce(modefloat);
                forceReloadVeh();
            }

            return modefloat;
        }

        private void setSuspensionForce(float value) {
            // No scaling or ratio is involved, so the menu value is the stored value.
            setHandlingValue(fSuspensionForce, value);
        }

        // Suspension Comp Dam.
        private float EditSuspensionCompDamp(float modefloat, UIMenuItem highlighted) {
            if (highlighted.Selected) {
                // Compression damping is edited on a scale ten times larger than the stored value.
                modefloat = (float) Math.Round(EditMemoryItem(ItemfSuspensionCompDamp, modefloat), 4);
                setSuspensionCompDamp(modefloat);
                forceReloadVeh();
            }

            return modefloat;
        }

        private void setSuspensionCompDamp(float value) {
            // Divided by ten on write, so a menu value of 14 is stored as 1.4.
            setHandlingValue(fSuspensionCompDamp, value / 10);
        }

        // Suspension Reboud Dam
        private float EditSuspensionReboundDamp(float modefloat, UIMenuItem highlighted) {
            if (highlighted.Selected) {
                // Rebound damping uses the same tenfold menu scale as compression damping.
                modefloat = (float) Math.Round(EditMemoryItem(ItemfSuspensionReboundDamp, modefloat), 4);
                setSuspensionReboundDamp(modefloat);
                forceReloadVeh();
            }

            return modefloat;
        }

        private void setSuspensionReboundDamp(float value) {
            // A menu value of 22 is stored as 2.2.
            setHandlingValue(fSuspensionReboundDamp, value / 10);
        }

        // Suspension Upper Limit
        private float EditSuspensionUpperLimit(float modefloat, UIMenuItem highlighted) {
            if (highlighted.Selected) {
                // The upper limit is rounded to four decimals and then applied unscaled.
                modefloat = (float) Math.Round(EditMemoryItem(ItemfSuspensionUpperLimit, modefloat), 4);
                setSuspensionUpperLimit(modefloat);
                forceReloadVeh();
            }

            return modefloat;
        }

        private void setSuspensionUpperLimit(float value) {
            // Written as entered, with no derived field.
            setHandlingValue(fSuspensionUpperLimit, value);
        }

        // Suspension lower limit
        private float EditSuspensionLowerLimit(float modefloat, UIMenuItem highlighted) {
            if (highlighted.Selected) {
                // The lower limit follows the same pattern as the upper limit.
                modefloat = (float) Math.Round(EditMemoryItem(ItemfSuspensionLowerLimit, modefloat), 4);
                setSuspensionLowerLimit(modefloat);
                forceReloadVeh();
            }

            return modefloat;
        }

        private void setSuspensionLowerLimit(float value) {
            // Written as entered. No check ties it to the upper limit.
            setHandlingValue(fSuspensionLowerLimit, value);
        }

        // Suspension Bias Front
        private float EditSuspensionBiasFront(float modefloat, UIMenuItem highlighted) {
            if (highlighted.Selected) {
                // The menu value is the front share of the suspension bias. Both stored bias
                // fields are derived from it by setSuspensionBiasFront.
                modefloat = (float) Math.Round(EditMemoryItem(ItemfSuspensionBiasFront, modefloat), 4);
                setSuspensionBiasFront(modefloat);
                forceReloadVeh();
            }

            return modefloat;
        }

        private void setSuspensionBiasFront(float value) {
            // The rear bias is twice the remaining share, so the front and rear stored values
            // always add up to 2. For example, 0.55 gives a rear value of 2 * 0.45 = 0.9.
            setHandlingValue(fSuspensionBiasRear, 2.0f * (1.0f - value));
            // The front bias is twice the entered share, so 0.55 is stored as 1.1 and an even
            // split of 0.5 stores 1.0 at each end.
            setHandlingValue(fSuspensionBiasFront, value * 2.0f);
        }
    }
}
