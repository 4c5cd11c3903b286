/*
 * Builds the in-game camera editor menu and supplies helpers that other code in the class uses to
 * show and nudge values on menu rows, to keep camera and HUD settings in INI files, and to read
 * and write vehicle handling floats in game memory. A row is flagged through its Selected property
 * when picked. The Show and Edit helpers act only on flagged rows, and each Edit helper returns
 * the adjusted value for the caller to store. Camera values live in class fields, loaded from and
 * saved to a per-vehicle INI named after the model hash. Handling access depends on getMemOffsets
 * having set handlingOffset first.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using GTA;
using GTA.Native;
using GTA.Math;
using System.Drawing;
using System.IO;
using System.Diagnostics;
using DrivingModes.CheatEngine;
using NativeUI;

namespace DrivingModes
{
    public partial class DrivingModes : Script
    {
        private void LoadCamEditor()
        {
            // CurrentCamera and the Item rows are class fields, so the helpers below and the
            // select handler can compare and update them by reference; SaveNow and Defaults are
            // locals because only the handler uses them.
            CurrentCamera = new NativeUI.UIMenuItem("Current Camera: Default Camera", "Select this to switch camera modes.");
            ItemCamXpos = new NativeUI.UIMenuItem("Camera X Position", "Use the Left/Right arrow keys or the dpad. Hold the Sprint key/button for faster movement.");
            ItemCamYpos = new NativeUI.UIMenuItem("Camera Y Position", "Use the Left/Right arrow keys or the dpad. Hold the Sprint key/button for faster movement.");
            ItemCamZpos = new NativeUI.UIMenuItem("Camera Z Position", "Use the Left/Right arrow keys or the dpad. Hold Shift or the Sprint button for faster movement.");
            ItemCamXrot = new NativeUI.UIMenuItem("Camera X Rotation", "Use the Left/Right arrow keys or the dpad. Hold the Sprint key/button for faster movement.");
            ItemCamYrot = new NativeUI.UIMenuItem("Camera Y Rotation", "Use the Left/Right arrow keys or the dpad. Hold the Sprint key/button for faster movement.");
            ItemCamZrot = new NativeUI.UIMenuItem("Camera Z Rotation", "Use the Left/Right arrow keys or the dpad. Hold the Sprint key/button for faster movement.");
            ItemCamXpoint = new NativeUI.UIMenuItem("Camera X Point", "Use the Left/Right arrow keys or the dpad. Hold the Sprint key/button for faster movement.");
            ItemCamYpoint = new NativeUI.UIMenuItem("Camera Y Point", "Use the Left/Right arrow keys or the dpad. Hold the Sprint key/button for faster movement.");
            ItemCamZpoint = new NativeUI.UIMenuItem("Camera Z Point", "Use the Left/Right arrow keys or the dpad. Hold the Sprint key/button for faster movement.");
            ItemCamFOV = new NativeUI.UIMenuItem("Camera FOV", "Change the Field of View of the current camera");
            NativeUI.UIMenuItem SaveNow = new NativeUI.UIMenuItem("Save Changes", "Save changes for this particular camera");
            NativeUI.UIMenuItem Defaults = new NativeUI.UIMenuItem("Reset to Default Camera Settings", "This will reset ALL camera settings for this vehicle!");
            // Rows appear in the order they are added, so FOV shows second although it is built
            // last; the handler compares rows by reference and ignores the index argument.
            CamEditor.AddItem(CurrentCamera);
            CamEditor.AddItem(ItemCamFOV);
            CamEditor.AddItem(ItemCamXpos);
            CamEditor.AddItem(ItemCamYpos);
            CamEditor.AddItem(ItemCamZpos);
            CamEditor.AddItem(ItemCamXrot);
            CamEditor.AddItem(ItemCamYrot);
            CamEditor.AddItem(ItemCamZrot);
            CamEditor.AddItem(ItemCamXpoint);
            CamEditor.AddItem(ItemCamYpoint);
            CamEditor.AddItem(ItemCamZpoint);
            CamEditor.AddItem(SaveNow);
            CamEditor.AddItem(Defaults);

            // Every selection runs through all the checks below; each IfItemSelected call flags
            // only the row that matches, and the rows after it act only on their own items.
            CamEditor.OnItemSelect += (sender, item, index) =>
            {
                // item selected from menu
                IfItemSelected(item, ItemCamXpos);
                IfItemSelected(item, ItemCamYpos);
                IfItemSelected(item, ItemCamZpos);
                IfItemSelected(item, ItemCamXrot);
                IfItemSelected(item, ItemCamYrot);
                IfItemSelected(item, ItemCamZrot);
                IfItemSelected(item, ItemCamXpoint);
                IfItemSelected(item, ItemCamYpoint);
                IfItemSelected(item, ItemCamZpoint);
                IfItemSelected(item, ItemCamFOV);
                // Needs the player in a vehicle and isVehicleSpecial to accept the veh field;
                // otherwise only a red notice is shown and no camera state changes.
                if (item == CurrentCamera && player.CurrentVehicle != null)
                {
                    if (isVehicleSpecial(veh))
                    {
                        // The switch runs first, and the two show calls follow it.
                        switchCamsNow();
                        showCurrentCamMode();
                        showCurrentCamSettings();
                    }
                    else
                    {
                        UI.Notify("~r~ No settings files exists, please add vehicle to list first");
                    }
                }
                if (item == SaveNow && player.CurrentVehicle != null)
                {
                    if (isVehicleSpecial(veh))
                    {
                        // Model.Hash is an int, so the file name is its decimal text; a hash of
                        // -1234 would look for "-1234.ini" in the VehicleLists folder.
                        string modelHash = player.CurrentVehicle.Model.Hash.ToString();
                        SaveCamSettings(modelHash);
                    }
                    else
                    {
                        UI.Notify("~r~ No settings files exists, please add vehicle to list first");
                    }
                }
                // Unlike the two rows above, this one is not gated by isVehicleSpecial; it relies
                // on the file-existence check inside SetCamDefaults.
                if (item == Defaults)
                {
                    if (player.CurrentVehicle != null)
                    {
                        string modelHash = player.CurrentVehicle.Model.Hash.ToString();
                        SetCamDefaults(modelHash);
                        GetCamSettings();
                        UI.Notify("Default Camera Settings Set!");
                    }
                    else
                    {
                        UI.Notify("You are not in a vehicle!");
                    }
                }
            };
        }
        /// <summary>
        /// Runs its body once, guarded by gameVersionChecked, and picks handlingOffset from the
        /// integer game version: a value above 25 gives 0x850, 25 or below gives 0x830. Later calls
        /// change nothing.
        /// </summary>
        private void getMemOffsets()
        {
            //Get the GTA V Version.
            if (gameVersionChecked == false)
            {
                // Game.Version is an enum; the cast yields its underlying integer for the
                // threshold test below.
                gameVersion = (int)Game.Version;

                //Set all the addresses we're going to need
                if (gameVersion > 25)
                {
                        handlingOffset = 0x850;
                }
                else
                {
                        handlingOffset = 0x830;
                }
                gameVersionChecked = true;
            }
        }
        
        /// <summary>
        /// The float is read directly in this process through unsafe pointers, so the project must
        /// be built with unsafe code allowed.
        /// </summary>
        private float getHandlingValue(int exactOffset)
        {
            unsafe
            {
                // The handling data is reached in two hops. First a 64-bit pointer is read at the
                // vehicle's base address plus handlingOffset. Then the float sits exactOffset
                // bytes past that pointer. veh must be a live vehicle, and getMemOffsets must have
                // run first, or handlingOffset still holds its initial value.
                long handlingData = *(long*)(veh.MemoryAddress + handlingOffset);
                return *(float*)(handlingData + exactOffset);
            }
        }
        /// <summary>
        /// Builds the same two-hop address as getHandlingValue, but writes through a Memory object
        /// opened on the first process named GTA5. If no such process is found, nothing is written
        /// and no error is raised.
        /// </summary>
        private void setHandlingValue(int exactOffset, float currentValue)
        {
            Process[] processes = Process.GetProcessesByName("GTA5");
            if (processes.Length != 0)
            {
                // A new Memory object is created for each call and disposed by the using block
                // once the single write is done.
                using (Memory memory = new Memory(processes[0]))
                {
                    
                    unsafe
                    {
                        
                        // The pointer hop is still read directly in this process; only the final
                        // float write goes through memory.WriteFloat.
                        long handlingData = *(long*)(veh.MemoryAddress + handlingOffset);
                        
                        memory.WriteFloat((IntPtr)(handlingData + exactOffset), currentValue);
                    }
                }
            }
        }
        /// <summary>
        /// Only ever sets Selected to true, and only on the row the user picked; Selected is the
        /// flag the Show and Edit helpers test before acting.
        /// </summary>
        private void IfItemSelected(UIMenuItem i, UIMenuItem currItem)
        {
            if (i == currItem) currItem.Selected = true;
        }
        /// <summary>
        /// Rewrites the row text to "label: value" only while the row is flagged. Because value is
        /// dynamic, ToString is bound at run time, so a label "Mass" with 1500.5f gives "Mass:
        /// 1500.5".
        /// </summary>
        private void ShowVehValues(UIMenuItem highlighted, String label, dynamic value)
        {
            if (highlighted.Selected)
            {
                highlighted.Text = (label + ": " + value.ToString());
            }
        }
        /// <summary>
        /// Same Selected gate, but the text is the fixed "Speed Limit: " prefix followed by the
        /// given warning.
        /// </summary>
        private void ShowSpeedUnavailable(UIMenuItem highlighted, String warning)
        {
            if (highlighted.Selected)
            {
                highlighted.Text = "Speed Limit: " + warning;
            }
        }
        /// <summary>
        /// Unlike the Show helpers, this rewrites the text whether or not the row is flagged, so it
        /// can fill in every row at once.
        /// </summary>
        private void SetVehValuesMenuText(UIMenuItem highlighted, String label, dynamic value)
        {
            highlighted.Text = (label + ": " + value);
        }
        private void SetVehStringMenuText(UIMenuItem highlighted, String label, String value)
        {
            highlighted.Text = (label + ": " + value);
        }
        /// <summary>
        /// Same rule as ShowVehValues, used for HUD rows.
        /// </summary>
        private void ShowHudValues(UIMenuItem highlighted, String label, dynamic value)
        {
            if (highlighted.Selected)
            {
                highlighted.Text = (label + ": " + value.ToString());
            }
        }
        /// <summary>
        /// Takes a float instead of dynamic, so the call is bound at compile time; text changes
        /// only while the row is flagged.
        /// </summary>
        private void ShowCamValues(UIMenuItem highlighted, String label, float value)
        {
            if (highlighted.Selected)
            {
                highlighted.Text = (label + ": " + value.ToString());
            }
        }
        /// <summary>
        /// Always rewrites the text, flagged or not, as SetVehValuesMenuText does for vehicle rows.
        /// </summary>
        private void SetCamValuesMenuText(UIMenuItem highlighted, String label, float value)
        {
            highlighted.Text = (label + ": " + value);
        }
        private void SetCamStringMenuText(UIMenuItem highlighted, String label, String value)
        {
            highlighted.Text = (label + ": " + value);
        }
        /// <summary>
        /// Steps by 0.005, or by 0.5 while the speed key is held, with no bounds; 1.000 becomes
        /// 0.995, or 0.5 with the speed key. Left is tested first, so it wins if both directions
        /// are pressed. The value comes back unchanged when the row is not flagged or no direction
        /// is pressed, and the caller must assign the result.
        /// </summary>
        private float EditMemoryItem(UIMenuItem highlighted, float floatToEdit)
        {
            if (highlighted.Selected)
            {
                if (isPressingLeft())
                {

                    if (isHoldingSpeedKey())
                    {
                        floatToEdit = floatToEdit - 0.5f;
                        return floatToEdit;
                    }
                    else
                    {
                        floatToEdit = floatToEdit - 0.005f;
                        return floatToEdit;
                    }
                }
                else if (isPressingRight())
                {

                    if (isHoldingSpeedKey())
                    {
                        floatToEdit = floatToEdit + 0.5f;
                        return floatToEdit;
                    }
                    else
                    {

                        floatToEdit = floatToEdit + 0.005f;
                        return floatToEdit;
                    }

                }
            }
            return floatToEdit;
        }
        /// <summary>
        /// Three modes share this method. In suspension mode the step is 0.001 between -0.300 and
        /// 0.150. In integer mode the step is 1 between 0 and 1000. Otherwise the step is 0.05, or
        /// 1 with the speed key, between 0 and 1000. Each limit is tested before stepping, so the
        /// value can pass a limit by at most one step: a suspension value of 0.1495 pressed right
        /// becomes 0.1505, and further right presses leave it there.
        /// </summary>
        private float EditSelectedItem(UIMenuItem highlighted, float floatToEdit, bool isSusp = false, bool isInteger = false)
        {
            if (highlighted.Selected)
            {
                if (isPressingLeft())
                {
                    if (!isInteger)
                    {
                        if (isSusp)
                        {
                            // A suspension value at or below -0.300 is returned as is, and the
                            // speed key has no effect in this mode.
                            if (floatToEdit > -0.300f)
                            {
                                floatToEdit = floatToEdit - 0.001f;
                            }
                            return floatToEdit;
                        }
                        else if (floatToEdit > 0f)
                        {
                            if (isHoldingSpeedKey())
                            {
                                floatToEdit = floatToEdit - 1f;
                                return floatToEdit;
                            }
                            else
                            {
                                floatToEdit = floatToEdit - 0.050f;
                                return floatToEdit;
                            }
                        }
                    }
                    else
                    {
                        // Integer mode ignores the speed key and always steps by exactly 1.
                        if (floatToEdit > 0f)
                        {
                            floatToEdit = floatToEdit - 1f;
                            return floatToEdit;
                        }
                    }
                }
                // This is a separate if, not an else-if, so a left press that hit a limit falls
                // through without returning, and a right press held at the same moment still
                // applies.
                if (isPressingRight())
                {

                    if (!isInteger)
                    {
                        if (isSusp)
                        {
                            if (floatToEdit < 0.150f)
                            {

                                floatToEdit = floatToEdit + 0.001f;

                            }
                            return floatToEdit;
                        }
                        else if (floatToEdit < 1000f)
                        {
                            if (isHoldingSpeedKey())
                            {
                                floatToEdit = floatToEdit + 1f;
                                return floatToEdit;
                            }
                            else
                            {

                                floatToEdit = floatToEdit + 0.050f;
                                return floatToEdit;
                            }
                        }
                    }
                    else
                    {
                        if (floatToEdit < 1000f)
                        {
                            floatToEdit = floatToEdit + 1f;
                            return floatToEdit;
                        }
                    }


                }
            }
            return floatToEdit;
        }
        /// <summary>
        /// Non-integer HUD values step by 0.0001, or 0.01 with the speed key, with no bounds.
        /// Integer values step by 1, kept between 0 and 10 by testing before the step, and
        /// SetupInputWait is called after every integer press, even when a limit blocked the
        /// change; 10 pressed right stays 10 and still calls it.
        /// </summary>
        private float EditHUDItem(UIMenuItem highlighted, float floatToEdit, bool isInteger)
        {
            if (highlighted.Selected)
            {
                if (isPressingLeft())
                {

                    if (!isInteger)
                    {
                        if (isHoldingSpeedKey())
                        {
                            floatToEdit = floatToEdit - 0.010f;
                            return floatToEdit;
                        }
                        else
                        {

                            floatToEdit = floatToEdit - 0.0001f;
                            return floatToEdit;
                        }
                    }
                    else
                    {
                        if (floatToEdit > 0f)
                        {
                            floatToEdit = floatToEdit - 1f;
                        }

                        SetupInputWait();
                        return floatToEdit;
                    }
                }
                else if (isPressingRight())
                {

                    if (!isInteger)
                    {
                        if (isHoldingSpeedKey())
                        {
                            floatToEdit = floatToEdit + 0.010f;
                            return floatToEdit;
                        }
                        else
                        {

                            floatToEdit = floatToEdit + 0.0001f;
                            return floatToEdit;
                        }

                    }
                    else
                    {
                        if (floatToEdit < 10f)
                        {
                            floatToEdit = floatToEdit + 1f;
                        }
                        SetupInputWait();
                        return floatToEdit;
                    }

                }
            }
            return floatToEdit;
        }
        /// <summary>
        /// Steps camera values by 0.01, or 0.1 with the speed key, in either direction with no
        /// bounds; an X rotation of -5.02 pressed left with the speed key becomes -5.12.
        /// </summary>
        private float EditCamItem(UIMenuItem highlighted, float floatToEdit)
        {

            if (highlighted.Selected)
            {
                if (isPressingLeft())
                {

                    if (isHoldingSpeedKey())
                    {
                        floatToEdit = floatToEdit - 0.1f;
                        return floatToEdit;
                    }
                    else
                    {
                        floatToEdit = floatToEdit - 0.01f;
                        return floatToEdit;
                    }

                }
                else if (isPressingRight())
                {

                    if (isHoldingSpeedKey())
                    {
                        floatToEdit = floatToEdit + 0.1f;
                        return floatToEdit;
                    }
                    else
                    {
                        floatToEdit = floatToEdit + 0.01f;
                        return floatToEdit;
                    }

                }
            }
            return floatToEdit;
        }

        /// <summary>
        /// Dereferences player.CurrentVehicle without a null check, so the player must be in a
        /// vehicle. When the file is missing, every camera field keeps its current value and only a
        /// notice is shown.
        /// </summary>
        private void GetCamSettings()
        {
            string modelHash = player.CurrentVehicle.Model.Hash.ToString();
            // The path is relative, so it resolves against the game process's working directory.
            if (File.Exists("scripts\\DrivingModes\\VehicleLists\\" + modelHash + ".ini"))
            {
                ScriptSettings settings = ScriptSettings.Load("scripts\\DrivingModes\\VehicleLists\\" + modelHash + ".ini");
                // Field suffixes map to sections: no suffix is first person, 3 is third person, 2
                // is bonnet. Third person has Point keys and no FOV. Each fallback here matches
                // the value SetCamDefaults writes, so a missing key reads the same as a reset one.
                CamXpos = settings.GetValue<float>("First-Person Camera", "X Position", 0f);
                CamYpos = settings.GetValue<float>("First-Person Camera", "Y Position", 0.03f);
                CamZpos = settings.GetValue<float>("First-Person Camera", "Z Position", 0.07f);
                CamXrot = settings.GetValue<float>("First-Person Camera", "X Rotation", -5.02f);
                CamYrot = settings.GetValue<float>("First-Person Camera", "Y Rotation", 0f);
                CamZrot = settings.GetValue<float>("First-Person Camera", "Z Rotation", 0f);
                CamFOV1 = settings.GetValue<float>("First-Person Camera", "FOV", 50f);
                CamXpos3 = settings.GetValue<float>("Third-Person Camera", "X Position", 0f);
                CamYpos3 = settings.GetValue<float>("Third-Person Camera", "Y Position", 0f);
                CamZpos3 = settings.GetValue<float>("Third-Person Camera", "Z Position", 0f);
                CamXrot3 = settings.GetValue<float>("Third-Person Camera", "X Rotation", 0f);
                CamYrot3 = settings.GetValue<float>("Third-Person Camera", "Y Rotation", 0f);
                CamZrot3 = settings.GetValue<float>("Third-Person Camera", "Z Rotation", 0f);
                CamXpoint = settings.GetValue<float>("Third-Person Camera", "X Point", 0f);
                CamYpoint = settings.GetValue<float>("Third-Person Camera", "Y Point", 0f);
                CamZpoint = settings.GetValue<float>("Third-Person Camera", "Z Point", 0f);
                CamXpos2 = settings.GetValue<float>("Bonnet Camera", "X Position", 0f);
                CamYpos2 = settings.GetValue<float>("Bonnet Camera", "Y Position", 0f);
                CamZpos2 = settings.GetValue<float>("Bonnet Camera", "Z Position", 0.86f);
                CamXrot2 = settings.GetValue<float>("Bonnet Camera", "X Rotation", 0f);
                CamYrot2 = settings.GetValue<float>("Bonnet Camera", "Y Rotation", 0f);
                CamZrot2 = settings.GetValue<float>("Bonnet Camera", "Z Rotation", 0f);
                CamFOV2 = settings.GetValue<float>("Bonnet Camera", "FOV", 50f);
            }
            else
            {
                UI.Notify("~r~ No settings files exists, please add vehicle to list first.");
            }
        }
        /// <summary>
        /// Overwrites all 23 camera keys, 7 first-person, 9 third-person and 7 bonnet, with the
        /// same values GetCamSettings uses as fallbacks, saves, and reloads the fields. A missing
        /// file leaves both the file and the fields untouched.
        /// </summary>
        private void SetCamDefaults(string ModelHash)
        {
            if (File.Exists("scripts\\DrivingModes\\VehicleLists\\" + ModelHash + ".ini"))
            {
                ScriptSettings settings = ScriptSettings.Load("scripts\\DrivingModes\\VehicleLists\\" + ModelHash + ".ini");
                settings.SetValue("First-Person Camera", "X Position", 0.000f);
                settings.SetValue("First-Person Camera", "Y Position", 0.030f);
                settings.SetValue("First-Person Camera", "Z Position", 0.070f);
                settings.SetValue("First-Person Camera", "FOV", 50.000f);
                settings.SetValue("First-Person Camera", "X Rotation", -5.020f);
                settings.SetValue("First-Person Camera", "Y Rotation", 0.000f);
                settings.SetValue("First-Person Camera", "Z Rotation", 0.000f);
                settings.SetValue("Third-Person Camera", "X Position", 0.000f);
                settings.SetValue("Third-Person Camera", "Y Position", 0.000f);
                settings.SetValue("Third-Person Camera", "Z Position", 0.000f);
                settings.SetValue("Third-Person Camera", "X Rotation", 0.000f);
                settings.SetValue("Third-Person Camera", "Y Rotation", 0.000f);
                settings.SetValue("Third-Person Camera", "Z Rotation", 0.000f);
                settings.SetValue("Third-Person Camera", "X Point", 0f);
                settings.SetValue("Third-Person Camera", "Y Point", 0f);
                settings.SetValue("Third-Person Camera", "Z Point", 0f);
                settings.SetValue("Bonnet Camera", "X Position", 0.000f);
                settings.SetValue("Bonnet Camera", "Y Position", 0.000f);
                settings.SetValue("Bonnet Camera", "Z Position", 0.860f);
                settings.SetValue("Bonnet Camera", "X Rotation", 0.000f);
                settings.SetValue("Bonnet Camera", "Y Rotation", 0.000f);
                settings.SetValue("Bonnet Camera", "Z Rotation", 0.000f);
                settings.SetValue("Bonnet Camera", "FOV", 50.000f);
                // Save must come before the reload, because GetCamSettings loads the file afresh
                // from disk; reversed, the fields would take the old values back.
                settings.Save();
                GetCamSettings();
                UI.Notify("~g~ Default camera settings for this vehicle has been set!");
            }
            else
            {
                UI.Notify("~r~ No settings files exists, please add vehicle to list first.");
            }
        }
        /// <summary>
        /// Writes the fields of all three cameras, not only the mode being edited, so unsaved
        /// changes to any mode are stored too. The keys match those GetCamSettings reads, so a save
        /// followed by a load round-trips.
        /// </summary>
        private void SaveCamSettings(String ModelHash)
        {

            if (File.Exists("scripts\\DrivingModes\\VehicleLists\\" + ModelHash + ".ini"))
            {
                ScriptSettings settings = ScriptSettings.Load("scripts\\DrivingModes\\VehicleLists\\" + ModelHash + ".ini");
                settings.SetValue("First-Person Camera", "X Position", CamXpos);
                settings.SetValue("First-Person Camera", "Y Position", CamYpos);
                settings.SetValue("First-Person Camera", "Z Position", CamZpos);
                settings.SetValue("First-Person Camera", "FOV", CamFOV1);
                settings.SetValue("First-Person Camera", "X Rotation", CamXrot);
                settings.SetValue("First-Person Camera", "Y Rotation", CamYrot);
                settings.SetValue("First-Person Camera", "Z Rotation", CamZrot);
                settings.SetValue("Third-Person Camera", "X Position", CamXpos3);
                settings.SetValue("Third-Person Camera", "Y Position", CamYpos3);
                settings.SetValue("Third-Person Camera", "Z Position", CamZpos3);
                settings.SetValue("Third-Person Camera", "X Rotation", CamXrot3);
                settings.SetValue("Third-Person Camera", "Y Rotation", CamYrot3);
                settings.SetValue("Third-Person Camera", "Z Rotation", CamZrot3);
                settings.SetValue("Third-Person Camera", "X Point", CamXpoint);
                settings.SetValue("Third-Person Camera", "Y Point", CamYpoint);
                settings.SetValue("Third-Person Camera", "Z Point", CamZpoint);
                settings.SetValue("Bonnet Camera", "X Position", CamXpos2);
                settings.SetValue("Bonnet Camera", "Y Position", CamYpos2);
                settings.SetValue("Bonnet Camera", "Z Position", CamZpos2);
                settings.SetValue("Bonnet Camera", "X Rotation", CamXrot2);
                settings.SetValue("Bonnet Camera", "Y Rotation", CamYrot2);
                settings.SetValue("Bonnet Camera", "Z Rotation", CamZrot2);
                settings.SetValue("Bonnet Camera", "FOV", CamFOV2);
                settings.Save();
                UI.Notify("~g~ Camera Settings Saved!");
            }
            else
            {
                UI.Notify("~r~ No settings files exists, please add vehicle to list first.");
            }
        }

        /// <summary>
        /// Unlike the camera methods, there is no existence check here. It writes the 21 HUD fields
        /// under the same keys SetHudDefaults uses, then the note.
        /// </summary>
        private void SaveHudSettings()
        {

            ScriptSettings settings = ScriptSettings.Load("scripts\\DrivingModes\\HUD.ini");
            settings.SetValue("HUD", "Background X Position", BgXpos);
            settings.SetValue("HUD", "Background Y Position", BgYpos);
            settings.SetValue("HUD", "Background Width", BgWidth);
            settings.SetValue("HUD", "Background Height", BgHeight);
            settings.SetValue("HUD", "Font Type", FontType);
            settings.SetValue("HUD", "Font Size", FontSize);
            settings.SetValue("HUD", "Text X Position", ModeNameXPos);
            settings.SetValue("HUD", "Text Y Position", ModeNameYPos);
            settings.SetValue("HUD", "Text Offset Position", ModeNameOffset);
            settings.SetValue("HUD", "Background Red", bgR);
            settings.SetValue("HUD", "Background Green", bgG);
            settings.SetValue("HUD", "Background Blue", bgB);
            settings.SetValue("HUD", "Background Transparency", bgA);
            settings.SetValue("HUD", "Current Mode Text Red", selR);
            settings.SetValue("HUD", "Current Mode Text Green", selG);
            settings.SetValue("HUD", "Current Mode Text Blue", selB);
            settings.SetValue("HUD", "Current Mode Text Transparency", selA);
            settings.SetValue("HUD", "Other Text Red", unselR);
            settings.SetValue("HUD", "Other Text Green", unselG);
            settings.SetValue("HUD", "Other Text Blue", unselB);
            settings.SetValue("HUD", "Other Text Transparency", unselA);
            // The note key is written on every save, so it is present in the file after any save.
            settings.SetValue("HUD", "Note about colors", "They should be between 0 to 255. No decimals! Switch driving modes to see your color changes!");
            settings.Save();
        }
        /// <summary>
        /// Writes default HUD values to the file only; the HUD fields in this class are not changed
        /// by this method.
        /// </summary>
        private void SetHudDefaults()
        {
            ScriptSettings settings = ScriptSettings.Load("scripts\\DrivingModes\\HUD.ini");
            settings.SetValue("HUD", "Background X Position", 0.1897008f);
            settings.SetValue("HUD", "Background Y Position", 0.8413774f);
            settings.SetValue("HUD", "Background Width", 0.03729971f);
            settings.SetValue("HUD", "Background Height", 0.09620109f);
            // Font Type and the twelve color and transparency values are written as ints, and the
            // rest as floats, in line with the note that colors take no decimals.
            settings.SetValue("HUD", "Font Type", 10);
            settings.SetValue("HUD", "Font Size", 0.2843016f);
            settings.SetValue("HUD", "Text X Position", 0.1724994f);
            settings.SetValue("HUD", "Text Y Position", 0.7904706f);
            settings.SetValue("HUD", "Text Offset Position", 0.0193f);
            settings.SetValue("HUD", "Background Red", 0);
            settings.SetValue("HUD", "Background Green", 0);
            settings.SetValue("HUD", "Background Blue", 0);
            settings.SetValue("HUD", "Background Transparency", 144);
            settings.SetValue("HUD", "Current Mode Text Red", 255);
            settings.SetValue("HUD", "Current Mode Text Green", 0);
            settings.SetValue("HUD", "Current Mode Text Blue", 0);
            settings.SetValue("HUD", "Current Mode Text Transparency", 255);
            settings.SetValue("HUD", "Other Text Red", 255);
            settings.SetValue("HUD", "Other Text Green", 255);
            settings.SetValue("HUD", "Other Text Blue", 255);
            settings.SetValue("HUD", "Other Text Transparency", 100);
            settings.SetValue("HUD", "Note about colors", "They should be between 0 to 255. No decimals! Switch driving modes to see your color changes!");
            settings.Save();

        }
    }
}
