/*
 * Holds the setup and menu half of a script for the game that keeps handling presets for chosen
 * vehicles. The constructor loads a list of model-hash strings from SpecialVehicles.cfg, reads key
 * and gamepad bindings from Controls.ini and loads HUD settings. It then builds a NativeUI menu
 * pool and only after that hooks the tick and key events. The main menu adds or removes the
 * current vehicle's hash, both in that list and as a matching per-vehicle .ini file, and its
 * submenus edit drive-mode handling values, the HUD layout and the custom camera. Each vehicle
 * handler keys the vehicle by player.CurrentVehicle.Model.Hash as decimal text, and several also
 * require isVehicleSpecial to accept the cached veh field.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Threading;
using System.Runtime;
using System.Runtime.Remoting.Messaging;
using System.Timers;
using GTA;
using GTA.Math;
using GTA.Native;
using NativeUI;
using GTA.NaturalMotion;

namespace DrivingModes
{
    public partial class DrivingModes : Script
    {
        /// <summary>
        /// The ped whose CurrentVehicle the vehicle menu handlers read. They dereference it
        /// directly, so it must be assigned before any vehicle item is selected.
        /// </summary>
        private Ped player;
        /// <summary>
        /// Cached vehicle that the handlers pass to isVehicleSpecial, while file names come from
        /// player.CurrentVehicle. Both should refer to the same vehicle when an item is chosen.
        /// </summary>
        private Vehicle veh;
        private Camera CustomVehicleCam;
        /// <summary>
        /// Model-hash strings, one per line of SpecialVehicles.cfg. ReadVehicles replaces this
        /// empty initializer in the constructor, and the add and remove handlers rewrite the file
        /// from this list.
        /// </summary>
        private List<string> SpecialVehicles = new List<string>();
        /// <summary>
        /// Name of the active drive mode, which starts as Default.
        /// </summary>
        string drivingMode = "Default";
        private int modeCounter = 0;
        private int InputWaitTimer = 0;
        private bool mustSaveVehINI = false;
        private int AimWaitTimer = 0;
        private bool LookBackAim;
        private int CameraAdjustTimer = 0;
        private int CameraCreationTimer = 0;
        private bool CamOn = false;
        int lastViewMode = 100;
        private float UpDown = 0;
        private float UpDownSum = 0;
        private float LeftRight = 0;
        private float LeftRightSum = 0;
        /// <summary>
        /// Camera values that start with nonzero defaults; the other camera fields further down
        /// have no initializer and start at 0.
        /// </summary>
        private float CamYpos = 0.03f;
        private float CamZpos = 0.07f;
        private float CamXrot = -5.02f;
        private float CamFOV1 = 50.00f;
        private float CamZpos2 = 0.86f;
        private float CamFOV2 = 50.00f;
        /// <summary>
        /// Fully qualified because System.Threading, System.Timers and System.Windows.Forms are all
        /// imported and each defines a Timer type, so the bare name would be ambiguous and not
        /// compile.
        /// </summary>
        private System.Timers.Timer pauseTimer;

        //Vehicle Editor Reading/Writing

        private int fSteeringLock = 0x80;
        /// <summary>
        /// Hex int constants paired by name with the handling values below. Each Ratio entry is 4
        /// greater than the field it follows, e.g. 0x84 after 0x80 and 0x8C after 0x88.
        /// </summary>
        private int fSteeringLockRatio = 0x84;

        private int fTractionCurveMax = 0x88;
        private int fTractionCurveMaxRatio = 0x8C;

        private int fTractionCurveMin = 0x90;
        private int fTractionCurveMinRatio = 0x94;

        private int fTractionCurveLateral = 0x98;
        private int fTractionCurveLateralRatio = 0x9C;

        /// <summary>
        /// This block runs in steps of 4 from 0xBC, except that 0xD0 is passed over between the
        /// lower limit and the front bias.
        /// </summary>
        private int fSuspensionForce = 0xBC;
        private int fSuspensionCompDamp = 0xC0;
        private int fSuspensionReboundDamp = 0xC4;
        private int fSuspensionUpperLimit = 0xC8;
        private int fSuspensionLowerLimit = 0xCC;
        private int fSuspensionBiasFront = 0xD4;
        private int fSuspensionBiasRear = 0xD8;

        private int fAntiRollBarForce = 0xDC;
        private int fAntiRollBarBiasFront = 0xE0;
        private int fAntiRollBarBiasRear = 0xE4;

        private int fRollCentreHeightFront = 0xE8;
        private int fRollCentreHeightRear = 0xEC;

        private float CurrentSpeed;
        /// <summary>
        /// Start-stop flag flipped by the vehicle editor. It is one field for the whole script, not
        /// one per vehicle, and the toggle item's label is rebuilt from it after each flip.
        /// </summary>
        private bool canUseAutoEngine = false;
        int camCurrentMode;
        Vector3 FPCamOffset;
        Vector3 TPCamOffset;

        //Eco Pro
        float EcofSteeringLock;

        /// <summary>
        /// Eco Pro preset. Unlike the other groups it also carries EcoSpeed, which matches the
        /// editor's note that the speed limit applies in Eco Pro only.
        /// </summary>
        float EcofTractionCurveMax;
        float EcofTractionCurveMin;
        float EcofTractionCurveLateral;

        float EcofSuspensionForce;
        float EcofSuspensionCompDamp;
        float EcofSuspensionReboundDamp;
        float EcofSuspensionUpperLimit;
        float EcofSuspensionLowerLimit;
        float EcofSuspensionBiasFront;

        float EcofAntiRollBarForce;
        float EcofAntiRollBarBiasFront;

        float EcofRollCentreHeightFront;
        float EcofRollCentreHeightRear;

        float EcoTorqueMult;
        float EcoEngPowMult;
        int EcoSpeed;

        //Comfort
        float ComffSteeringLock;

        /// <summary>
        /// Comfort preset with the same handling fields as Eco Pro plus torque and power
        /// multipliers, but with no speed value.
        /// </summary>
        float ComffTractionCurveMax;
        float ComffTractionCurveMin;
        float ComffTractionCurveLateral;

        float ComffSuspensionForce;
        float ComffSuspensionCompDamp;
        float ComffSuspensionReboundDamp;
        float ComffSuspensionUpperLimit;
        float ComffSuspensionLowerLimit;
        float ComffSuspensionBiasFront;

        float ComffAntiRollBarForce;
        float ComffAntiRollBarBiasFront;

        float ComffRollCentreHeightFront;
        float ComffRollCentreHeightRear;

        float ComfTorqueMult;
        float ComfEngPowMult;


        //Default
        float DefaultfSteeringLock;

        /// <summary>
        /// Default preset with the handling fields only and no torque or power multiplier. The
        /// remove handler zeroes DefaultfSteeringLock.
        /// </summary>
        float DefaultfTractionCurveMax;
        float DefaultfTractionCurveMin;
        float DefaultfTractionCurveLateral;

        float DefaultfSuspensionForce;
        float DefaultfSuspensionCompDamp;
        float DefaultfSuspensionReboundDamp;
        float DefaultfSuspensionUpperLimit;
        float DefaultfSuspensionLowerLimit;
        float DefaultfSuspensionBiasFront;

        float DefaultfAntiRollBarForce;
        float DefaultfAntiRollBarBiasFront;

        float DefaultfRollCentreHeightFront;
        float DefaultfRollCentreHeightRear;

        //Sport
        float SportfSteeringLock;

        /// <summary>
        /// Sport and Sport+ follow the Comfort layout: handling fields plus a torque and an engine
        /// power multiplier.
        /// </summary>
        float SportfTractionCurveMax;
        float SportfTractionCurveMin;
        float SportfTractionCurveLateral;

        float SportfSuspensionForce;
        float SportfSuspensionCompDamp;
        float SportfSuspensionReboundDamp;
        float SportfSuspensionUpperLimit;
        float SportfSuspensionLowerLimit;
        float SportfSuspensionBiasFront;

        float SportfAntiRollBarForce;
        float SportfAntiRollBarBiasFront;

        float SportfRollCentreHeightFront;
        float SportfRollCentreHeightRear;

        float SportTorqueMult;
        float SportEngPowMult;

        //Sport+
        float SportPlusfSteeringLock;

        float SportPlusfTractionCurveMax;
        float SportPlusfTractionCurveMin;
        float SportPlusfTractionCurveLateral;

        float SportPlusfSuspensionForce;
        float SportPlusfSuspensionCompDamp;
        float SportPlusfSuspensionReboundDamp;
        float SportPlusfSuspensionUpperLimit;
        float SportPlusfSuspensionLowerLimit;
        float SportPlusfSuspensionBiasFront;

        float SportPlusfAntiRollBarForce;
        float SportPlusfAntiRollBarBiasFront;

        float SportPlusfRollCentreHeightFront;
        float SportPlusfRollCentreHeightRear;

        float SportPlusTorqueMult;
        float SportPlusEngPowMult;


        //HUD
        float BgXpos;
        /// <summary>
        /// Background rectangle and mode-name text layout edited by the HUD editor. The colour
        /// fields below are separate R, G, B and A ints for the background, the selected mode name
        /// and the unselected mode names.
        /// </summary>
        float BgYpos;
        float BgWidth;
        float BgHeight;
        int FontType;
        float FontSize;
        float ModeNameXPos;
        float ModeNameYPos;
        float  ModeNameOffset;
        int bgR;
        int bgG;
        int bgB;
        int bgA;
        int selR;
        int selG;
        int selB;
        int selA;
        int unselR;
        int unselG;
        int unselB;
        int unselA;

        //CamEditor
        float CamXpos;
        /// <summary>
        /// Camera values come in three sets, without a suffix, with suffix 2 and with suffix 3,
        /// plus a point; these have no initializer here.
        /// </summary>
        float CamYrot;
        float CamZrot;
        float CamXpos3;
        float CamYpos3;
        float CamZpos3;
        float CamXrot3;
        float CamYrot3;
        float CamZrot3;
        float CamXpos2;
        float CamYpos2;
        float CamXrot2;
        float CamYrot2;
        float CamZrot2;
        float CamXpoint;
        float CamYpoint;
        float CamZpoint;



        //Controls
        Keys MenuKey;
        /// <summary>
        /// Keyboard bindings filled by INISettings. When the keys are absent, MenuKey falls back to
        /// F10 and the other two to the digit keys 0 and 9.
        /// </summary>
        Keys modeSwitchKey;
        Keys CamSwitchKey;

        /// <summary>
        /// Gamepad bindings are GTA.Control values rather than WinForms Keys, and INISettings reads
        /// them from their own section.
        /// </summary>
        GTA.Control gamepadModifierButton;
        GTA.Control gamepadSwitchButton;
        GTA.Control gamepadCamSwitchButton;

        /// <summary>
        /// Created in MenuSetup. It owns the main menu and, through AddSubMenu, the three editor
        /// submenus.
        /// </summary>
        private MenuPool modMenuPool;

        UIMenu mainMenu;
        UIMenuItem AddSpecVehicle;
        UIMenuItem GiveDefValues;
        UIMenuItem RemoveSpecVehicle;

        UIMenu EditVehValues;
        UIMenu HUDeditor;
        UIMenu CamEditor;

        /// <summary>
        /// Vehicle editor items built in VehicleValueEditor. Its select handler compares them by
        /// reference against the chosen item.
        /// </summary>
        UIMenuItem CurrentDMode;
        UIMenuItem ItemfSteeringLock;
        UIMenuItem ItemfTractionCurveMax;
        UIMenuItem ItemfTractionCurveMin;
        UIMenuItem ItemfTractionCurveLateral;

        UIMenuItem ItemfSuspensionForce;
        UIMenuItem ItemfSuspensionCompDamp;
        UIMenuItem ItemfSuspensionReboundDamp;
        UIMenuItem ItemfSuspensionUpperLimit;
        UIMenuItem ItemfSuspensionLowerLimit;
        UIMenuItem ItemfSuspensionBiasFront;

        UIMenuItem ItemfAntiRollBarForce;
        UIMenuItem ItemfAntiRollBarBiasFront;

        UIMenuItem ItemfRollCentreHeightFront;
        UIMenuItem ItemfRollCentreHeightRear;

        UIMenuItem ItemTorqueMult;
        UIMenuItem ItemEngPowMult;
        UIMenuItem ItemSpeed;

        UIMenuItem ItemAutoEngineToggle;


        //HUD item

        UIMenuItem ItemBgXpos;
        UIMenuItem ItemBgYpos;
        UIMenuItem ItemBgWidth;
        UIMenuItem ItemBgHeight;
        UIMenuItem ItemFontType;
        UIMenuItem ItemFontSize;
        UIMenuItem ItemModeNameXPos;
        UIMenuItem ItemModeNameYPos;
        UIMenuItem ItemModeNameOffset;


        //CamEditor item
        UIMenuItem CurrentCamera;
        UIMenuItem ItemCamXpos;
        UIMenuItem ItemCamYpos;
        UIMenuItem ItemCamZpos;
        UIMenuItem ItemCamXrot;
        UIMenuItem ItemCamYrot;
        UIMenuItem ItemCamZrot;
        UIMenuItem ItemCamXpoint;
        UIMenuItem ItemCamYpoint;
        UIMenuItem ItemCamZpoint;
        UIMenuItem ItemCamFOV;

        bool gameVersionChecked = false;
        int gameVersion;
        int handlingOffset;

        /// <summary>
        /// Loads the vehicle list, the controls and the HUD settings before MenuSetup builds menus
        /// that depend on them, and only then subscribes the event handlers.
        /// </summary>
        public DrivingModes() 
        {
            ReadVehicles();
            INISettings();
            GetHudSettings();
            MenuSetup();
            Tick += OnTick;
            KeyDown += OnKeyDown;
            KeyUp += OnKeyUp;
            // An Interval of 0 asks the runtime to call OnTick with no delay between runs.
            Interval = 0;
        }

        private void INISettings()
        {
           
            // The path is relative to the process working directory, as is every file path used in
            // this class.
            ScriptSettings ControlsINI = ScriptSettings.Load("scripts\\DrivingModes\\Controls.ini");
            // The third argument of each GetValue is the value kept when the key is absent. An
            // empty Controls.ini therefore still yields F10, D0, D9 and the three gamepad controls
            // below.
            MenuKey = ControlsINI.GetValue<Keys>("Keyboard Controls", "Menu Key", Keys.F10);
            modeSwitchKey = ControlsINI.GetValue<Keys>("Keyboard Controls", "Mode Switch Keyboard Key", Keys.D0);
            CamSwitchKey = ControlsINI.GetValue<Keys>("Keyboard Controls", "Custom Camera Key", Keys.D9);

            gamepadModifierButton = ControlsINI.GetValue<GTA.Control>("Gamepad Controls", "Gamepad Hold Button", GTA.Control.VehicleSelectNextWeapon);
            gamepadSwitchButton = ControlsINI.GetValue<GTA.Control>("Gamepad Controls", "Mode Switch Tap Button", GTA.Control.PhoneDown);
            gamepadCamSwitchButton = ControlsINI.GetValue<GTA.Control>("Gamepad Controls", "Camera Switch Tap Button", GTA.Control.VehicleHorn);

        }

        private void MenuSetup()
        {
            // Items appear in the order they are added: the vehicle editor entry, then the add,
            // default-values and remove items, then the HUD and camera editor entries.
            modMenuPool = new MenuPool();
            mainMenu = new UIMenu("Drive Handling", "Adjust your settings!");
            modMenuPool.Add(mainMenu);

            EditVehValues = modMenuPool.AddSubMenu(mainMenu, "Vehicle Settings Editor", "Edit your settings for your current vehicle here!");
            // Each helper creates its item and also adds its own OnItemSelect handler to mainMenu.
            // A single selection runs all three handlers, and each one acts only when the selected
            // item is its own.
            SaveCurrVehToList();
            GiveDefaultValuesToCurrVeh();
            RemoveCurrVehFromList();
            VehicleValueEditor();

            HUDeditor = modMenuPool.AddSubMenu(mainMenu, "HUD Editor", "Edit certain aspects of the HUD!");
            LoadHUDEditor();

            CamEditor = modMenuPool.AddSubMenu(mainMenu, "Camera Editor", "Edit the custom camera for each vehicle!");
            LoadCamEditor();
        }

        private void ReadVehicles()
        {
            // Each line, blank ones included, becomes one list entry. ReadAllLines throws if the
            // file or folder is absent, and because the constructor calls this first, the script
            // would then fail to start.
            SpecialVehicles = File.ReadAllLines(@"scripts\DrivingModes\VehicleLists\SpecialVehicles.cfg").ToList();
        }

        private void SaveCurrVehToList()
        {
            //Add Vehicle
            AddSpecVehicle = new UIMenuItem("Add Current Vehicle to List", "Adds your vehicle to a list so that it can have custom values");
            mainMenu.AddItem(AddSpecVehicle);
            mainMenu.OnItemSelect += delegate (UIMenu sender, UIMenuItem item, int index)
            {
                if (item == AddSpecVehicle)
                {
                    // A null CurrentVehicle means the player is on foot, and the handler only
                    // shows a subtitle.
                    if (player.CurrentVehicle != null)
                    {
                        // Model.Hash is an int, so the key is its decimal text and may carry a
                        // minus sign; e.g. -1234 becomes -1234.ini. The same text is stored in the
                        // list.
                        var currVeh = player.CurrentVehicle.Model.Hash.ToString();
                        //add to list
                        if (!File.Exists(@"scripts\DrivingModes\VehicleLists\" + currVeh + ".ini"))
                        {
                            // Close releases the stream that File.Create returns, so the save
                            // calls that follow can open the file again.
                            File.Create(@"scripts\DrivingModes\VehicleLists\" + currVeh + ".ini").Close();
                        }

                        // The test uses the cached veh field, while currVeh comes from
                        // player.CurrentVehicle. The .ini file already exists at this point in
                        // both branches.
                        if (!isVehicleSpecial(veh))
                        {
                            // Only a vehicle that is not yet special gets first-time values.
                            // Defaults are gathered, a 6000 ms subtitle is shown, Wait(5000)
                            // pauses this script for five seconds, and then SaveFirstTimeValues
                            // writes the file for currVeh.
                            assignDefaultVehVarsOnce();
                            GTA.UI.ShowSubtitle("Creating file and acquiring default settings...", 6000);
                            Wait(5000);
                            SaveFirstTimeValues(currVeh);
                        }
                        else
                        {
                            GTA.UI.ShowSubtitle("~g~ :)");
                        }
                        // The hash is appended even when it is already present. Distinct then
                        // drops repeats, ignoring case and keeping the first occurrence of each,
                        // so the list and the file hold one entry per hash.
                        SpecialVehicles.Add(currVeh);
                        SpecialVehicles = SpecialVehicles.Distinct(StringComparer.InvariantCultureIgnoreCase).ToList();

                        // The whole list is rewritten each time. Encoding.UTF8 writes a byte order
                        // mark, which ReadAllLines recognises on the next load.
                        File.WriteAllLines(@"scripts\DrivingModes\VehicleLists\SpecialVehicles.cfg", SpecialVehicles, Encoding.UTF8);

                    }
                    else
                    {
                        GTA.UI.ShowSubtitle("You are not in a vehicle!");
                    }
                }
            };

        }

        private void GiveDefaultValuesToCurrVeh()
        {
            GiveDefValues = new UIMenuItem("Give Default Values to your Current Vehicle", "Self-explanatory. Use this if you just added the vehicle to your list.");
            mainMenu.AddItem(GiveDefValues);
            mainMenu.OnItemSelect += delegate (UIMenu sender, UIMenuItem item, int index)
            {
                if (item == GiveDefValues)
                {
                    if (player.CurrentVehicle != null)
                    {
                        var currVeh = player.CurrentVehicle.Model.Hash.ToString();
                        // No list or .ini check runs here, so the call receives the hash of
                        // whatever vehicle the player is in.
                        SetDefaultValues(currVeh);
                    }
                    else
                    {
                        GTA.UI.ShowSubtitle("You are not in a vehicle!");
                    }
                }
            };
        }

        private void RemoveCurrVehFromList()
        {
            //Remove Vehicle
            RemoveSpecVehicle = new UIMenuItem("Remove Current Vehicle from List", "Removes your vehicle from the list of cars that have custom handling");
            mainMenu.AddItem(RemoveSpecVehicle);
            mainMenu.OnItemSelect += delegate (UIMenu sender, UIMenuItem item, int index)
            {

                if (item == RemoveSpecVehicle)
                {
                    if (player.CurrentVehicle != null)
                    {
                        // If isVehicleSpecial rejects the cached veh, nothing happens, not even a
                        // subtitle.
                        if (isVehicleSpecial(veh))
                        {
                            // The loop walks backwards and stops at the first match, which
                            // removes every entry of the vehicle at once.
                            for (int i = SpecialVehicles.Count - 1; i > -1; i--)
                            {
                                // This uses ordinal comparison, unlike the case-insensitive
                                // Distinct used when adding.
                                if (SpecialVehicles[i] == player.CurrentVehicle.Model.Hash.ToString())
                                {
                                    SpecialVehicles.RemoveAll(special => special == player.CurrentVehicle.Model.Hash.ToString());
                                    // This call builds a new list and assigns it to
                                    // SpecialVehicles, which is why the loop ends below.
                                    SpecialVehicles = SpecialVehicles.Distinct(StringComparer.InvariantCultureIgnoreCase).ToList();
                                    File.WriteAllLines(@"scripts\DrivingModes\VehicleLists\SpecialVehicles.cfg", SpecialVehicles, Encoding.UTF8);

                                    var currVeh = player.CurrentVehicle.Model.Hash.ToString();
                                    //Delete file if it exists
                                    if (File.Exists(@"scripts\DrivingModes\VehicleLists\" + currVeh + ".ini"))
                                    {
                                        // The per-vehicle .ini goes with the list entry, so adding
                                        // the vehicle again starts from a newly created empty
                                        // file.
                                        File.Delete(@"scripts\DrivingModes\VehicleLists\" + currVeh + ".ini");
                                    }

                                    // Only this Default field is reset here; every other preset
                                    // field keeps its value.
                                    DefaultfSteeringLock = 0;

                                    GTA.UI.ShowSubtitle("Vehicle Removed!");
                                    break;
                                }
                                else
                                {
                                    // This subtitle is shown for every list entry walked before
                                    // the match, so a long list overwrites it many times in a
                                    // single selection.
                                    GTA.UI.ShowSubtitle("Removing vehicle if it exists in the list...");
                                }
                            }

                        }
                    }
                    else
                    {
                        GTA.UI.ShowSubtitle("You are not in a vehicle!");
                    }
                }

            };

        }

        private void VehicleValueEditor()
        {
            // A plain item whose label starts at Default. Selecting it switches the mode rather
            // than choosing a value.
            CurrentDMode = new UIMenuItem("Current Drive Mode: Default", "Select this to switch drive mode.");
            
            ItemfSteeringLock = new UIMenuItem("fSteeringLock", "This value is a multiplier of the game's calculation of the angle a steer wheel will turn while at full turn. Steering lock is directly related to over or understeer / turning radius.");

            ItemfTractionCurveMax = new UIMenuItem("fTractionCurveMax", "Cornering grip of the vehicle as a multiplier of the tire surface friction.");
            ItemfTractionCurveMin = new UIMenuItem("fTractionCurveMin", "Accelerating/braking grip of the vehicle as a multiplier of the tire surface friction.");
            ItemfTractionCurveLateral = new UIMenuItem("fTractionCurveLateral", "Shape of lateral traction curve (peak traction position in degrees).");

            ItemfSuspensionForce = new UIMenuItem("fSuspensionForce", "Affects how strong suspension is. Can help if car is easily flipped over when turning.");
            ItemfSuspensionCompDamp = new UIMenuItem("fSuspensionCompDamp", "Damping during strut compression. Bigger = stiffer.");
            ItemfSuspensionReboundDamp = new UIMenuItem("fSuspensionReboundDamp", "Damping during strut rebound. Bigger = stiffer.");
            ItemfSuspensionUpperLimit = new UIMenuItem("fSuspensionUpperLimit", "How far can wheels move up from original position.");
            ItemfSuspensionLowerLimit = new UIMenuItem("fSuspensionLowerLimit", "How far can wheels move down from original position.");
            ItemfSuspensionBiasFront = new UIMenuItem("fSuspensionBiasFront", "This value determines which suspension is stronger, front or rear. If value is above 0.50 then front is stiffer; when below, rear.");

            ItemfAntiRollBarForce = new UIMenuItem("fAntiRollBarForce", "The spring constant that is transmitted to the opposite wheel when under compression larger numbers are a larger force. Larger Numbers = less body roll.");
            ItemfAntiRollBarBiasFront = new UIMenuItem("fAntiRollBarBiasFront", "The bias between front and rear for the antiroll bar.");


            ItemfRollCentreHeightFront = new UIMenuItem("fRollCentreHeightFront", "This value modify the weight transmission during an acceleration between the left and right. A negative value will make the weight more important at the opposite direction when you accelerate, and a positive will make your weight more important on the same direction you're going.");
            ItemfRollCentreHeightRear = new UIMenuItem("fRollCentreHeightRear", "This value modify the weight transmission during an acceleration between the front and rear (and can affect the acceleration speed). A negative value will make the weight more important at the rear when you accelerate, and a positive will make your weight more important on the front.");

            ItemTorqueMult = new UIMenuItem("Torque Multiplier", "Edit the Torque/Acceleration multiplier value for this vehicle. Use the Left/Right arrow keys. Hold the Sprint key/button for faster movement.");
            ItemEngPowMult = new UIMenuItem("Engine Power Multiplier", "Edit the Engine Power multiplier value for this vehicle. Use the Left/Right arrow keys. Hold the Sprint key/button for faster movement.");
            ItemSpeed = new UIMenuItem("Speed Limit", "Set the vehicle's max speed (in Eco Pro mode only). Use the Left/Right arrow keys.");

            // The label is built once from canUseAutoEngine, which reads False at construction,
            // and only the toggle handler rebuilds it.
            ItemAutoEngineToggle = new UIMenuItem("Vehicle has Start-Stop System: " + canUseAutoEngine.ToString(), "Enable if you want the engine to auto turn off when idle");
            // A local item; the select handler captures it and compares it by reference like the
            // field items.
            UIMenuItem SaveNow = new UIMenuItem("Save Changes", "You must save your changes before exiting this menu!");

            // The order added here is the order on screen, with CurrentDMode first and SaveNow
            // last.
            EditVehValues.AddItem(CurrentDMode);
            EditVehValues.AddItem(ItemfSteeringLock);
            EditVehValues.AddItem(ItemfTractionCurveMax);
            EditVehValues.AddItem(ItemfTractionCurveMin);
            EditVehValues.AddItem(ItemfTractionCurveLateral);
            EditVehValues.AddItem(ItemfSuspensionForce);
            EditVehValues.AddItem(ItemfSuspensionCompDamp);
            EditVehValues.AddItem(ItemfSuspensionReboundDamp);
            EditVehValues.AddItem(ItemfSuspensionUpperLimit);
            EditVehValues.AddItem(ItemfSuspensionLowerLimit);
            EditVehValues.AddItem(ItemfSuspensionBiasFront);
            EditVehValues.AddItem(ItemfAntiRollBarForce);
            EditVehValues.AddItem(ItemfAntiRollBarBiasFront);
            EditVehValues.AddItem(ItemfRollCentreHeightFront);
            EditVehValues.AddItem(ItemfRollCentreHeightRear);
            EditVehValues.AddItem(ItemTorqueMult);
            EditVehValues.AddItem(ItemEngPowMult);
            EditVehValues.AddItem(ItemSpeed);
            EditVehValues.AddItem(ItemAutoEngineToggle);
            EditVehValues.AddItem(SaveNow);
            EditVehValues.OnItemSelect += delegate (UIMenu sender, UIMenuItem item, int index)
            {
                // IfItemSelected receives the selected item together with one value item per call.
                // The three action items are handled by the checks further down instead.
                IfItemSelected(item, ItemfSteeringLock);
                IfItemSelected(item, ItemfTractionCurveMax);
                IfItemSelected(item, ItemfTractionCurveMin);
                IfItemSelected(item, ItemfTractionCurveLateral);
                IfItemSelected(item, ItemfSuspensionForce);
                IfItemSelected(item, ItemfSuspensionCompDamp);
                IfItemSelected(item, ItemfSuspensionReboundDamp);
                IfItemSelected(item, ItemfSuspensionUpperLimit);
                IfItemSelected(item, ItemfSuspensionLowerLimit);
                IfItemSelected(item, ItemfSuspensionBiasFront);
                IfItemSelected(item, ItemfAntiRollBarForce);
                IfItemSelected(item, ItemfAntiRollBarBiasFront);
                IfItemSelected(item, ItemfRollCentreHeightFront);
                IfItemSelected(item, ItemfRollCentreHeightRear);
                IfItemSelected(item, ItemTorqueMult);
                IfItemSelected(item, ItemEngPowMult);
                IfItemSelected(item, ItemSpeed);

                // Switching mode needs a vehicle, a list entry and the .ini file. On foot, nothing
                // at all is shown.
                if (item == CurrentDMode)
                {
                    if (player.CurrentVehicle != null)
                    {
                        if (isVehicleSpecial(veh))
                        {
                            var currVeh = player.CurrentVehicle.Model.Hash.ToString();
                            //ini check

                            if (File.Exists(@"scripts\DrivingModes\VehicleLists\" + currVeh + ".ini"))
                            {
                                // Order matters: the mode is switched first, then the two show
                                // calls run, and only after them are the values applied by
                                // setAllChosenHandlingValues and forceReloadVeh.
                                switchDriveModeNow();
                                showCurrentDMode();
                                showCurrentDriveSettings();
                                setAllChosenHandlingValues();
                                forceReloadVeh();

                            }
                            else
                            {
                                GTA.UI.Notify("~r~ No settings files exists, please set default values in the main menu.");
                            }
                        }
                        else
                        {
                            GTA.UI.Notify("~r~ Please add vehicle to list first");
                        }
                    }
                }


                if (item == ItemAutoEngineToggle)
                {
                    if (player.CurrentVehicle != null)
                    {
                        if (isVehicleSpecial(veh))
                        {
                            var currVeh = player.CurrentVehicle.Model.Hash.ToString();
                            //ini check
                            
                            if (File.Exists(@"scripts\DrivingModes\VehicleLists\" + currVeh + ".ini"))
                            {
                                // Flips the shared flag and refreshes the label, e.g. False
                                // becomes True. This handler writes nothing to disk itself.
                                canUseAutoEngine = !canUseAutoEngine;
                                ItemAutoEngineToggle.Text = "Vehicle has Start-Stop System: " + canUseAutoEngine.ToString();
                            }
                            else
                            {
                                GTA.UI.Notify("~r~ No settings files exists, please set default values in the main menu.");
                            }
                        }
                        else
                        {
                            GTA.UI.Notify("~r~ Please add vehicle to list first");
                        }
                    }
                }

                if (item == SaveNow)
                {
                    if (player.CurrentVehicle != null)
                    {
                        if (isVehicleSpecial(veh))
                        {
                            var currVeh = player.CurrentVehicle.Model.Hash.ToString();

                            // Unlike the mode and toggle items, saving checks the list only and
                            // not whether the .ini file exists.
                            SaveEditedValues(currVeh);
                        }
                        else
                        {
                            GTA.UI.Notify("~r~ Please add vehicle to list first");
                        }

                    }
                }

            };
        }

        private void LoadHUDEditor()
        {
            ItemBgXpos = new UIMenuItem("Background X Position", "Use the Left/Right arrow keys or the dpad. Hold the Sprint key/button for faster movement.");
            ItemBgYpos = new UIMenuItem("Background Y Position", "Use the Left/Right arrow keys or the dpad. Hold the Sprint key/button for faster movement.");
            ItemBgWidth = new UIMenuItem("Background Width", "Use the Left/Right arrow keys or the dpad. Hold the Sprint key/button for faster movement.");
            ItemBgHeight = new UIMenuItem("Background Height", "Use the Left/Right arrow keys or the dpad. Hold the Sprint key/button for faster movement.");

            ItemFontType = new UIMenuItem("Font Type", "Use the Left/Right arrow keys or the dpad. Hold the Sprint key/button for faster movement.");
            ItemFontSize = new UIMenuItem("Font Size", "Use the Left/Right arrow keys or the dpad. Hold the Sprint key/button for faster movement.");
            ItemModeNameXPos = new UIMenuItem("Text X Position", "Use the Left/Right arrow keys or the dpad. Hold the Sprint key/button for faster movement.");
            ItemModeNameYPos = new UIMenuItem("Text Y Position", "Use the Left/Right arrow keys or the dpad. Hold the Sprint key/button for faster movement.");
            ItemModeNameOffset = new UIMenuItem("Text Offset Position", "How far apart each mode name is from each other. Hold the Sprint key/button for faster movement.");


            // Local items as in the vehicle editor; Defaults is built with a title and no
            // description.
            UIMenuItem SaveNow = new UIMenuItem("Save Changes", "You must save your changes before exiting this menu!");
            UIMenuItem Defaults = new UIMenuItem("Reset to Default HUD Settings");

            HUDeditor.AddItem(ItemBgXpos);
            HUDeditor.AddItem(ItemBgYpos);
            HUDeditor.AddItem(ItemBgWidth);
            HUDeditor.AddItem(ItemBgHeight);
            HUDeditor.AddItem(ItemFontType);
            HUDeditor.AddItem(ItemFontSize);
            HUDeditor.AddItem(ItemModeNameXPos);
            HUDeditor.AddItem(ItemModeNameYPos);
            HUDeditor.AddItem(ItemModeNameOffset);

            HUDeditor.AddItem(SaveNow);
            HUDeditor.AddItem(Defaults);
            HUDeditor.OnItemSelect += delegate (UIMenu sender, UIMenuItem item, int index)
            {
                // Same pattern as the vehicle editor: each value item goes to IfItemSelected
                // together with the selected item.
                IfItemSelected(item, ItemBgXpos);
                IfItemSelected(item, ItemBgYpos);
                IfItemSelected(item, ItemBgWidth);
                IfItemSelected(item, ItemBgHeight);
                IfItemSelected(item, ItemFontType);
                IfItemSelected(item, ItemFontSize);
                IfItemSelected(item, ItemModeNameXPos);
                IfItemSelected(item, ItemModeNameYPos);
                IfItemSelected(item, ItemModeNameOffset);

                if (item == SaveNow)
                {
                    // HUD items do not check for a vehicle, so saving and resetting also work on
                    // foot.
                    SaveHudSettings();
                    GTA.UI.Notify("HUD Settings Saved!");
                }

                if (item == Defaults)
                {
                    // SetHudDefaults runs before GetHudSettings, the loader the constructor also
                    // calls, so the HUD fields are reloaded after the reset; in the reverse order
                    // the reload would come first.
                    SetHudDefaults();
                    GetHudSettings();
                    GTA.UI.Notify("Default HUD Settings Set!");
                }


            };

        }

    }
}
