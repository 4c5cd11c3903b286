using System.Diagnostics;
using System.IO;
using Xunit;

namespace DrivingModes.Tests
{
    public class DriveModeTests : GameSession
    {
        // Handling is written through the GTA5 process's memory, so this job runs in GTA5.exe itself.
        [Fact]
        public void ModeKeyWritesEachModesFileValuesIntoTheGameProcessHandling()
        {
            string built = System.AppDomain.CurrentDomain.BaseDirectory;
            File.Copy(Path.Combine(built, "GTA5.exe"), "GTA5.exe");
            File.Copy(Path.Combine(built, "INIFileParser.dll"), "INIFileParser.dll");
            Directory.CreateDirectory("scripts");
            File.Copy(Path.Combine(built, "DrivingModes.dll"), Path.Combine("scripts", "DrivingModes.dll"));
            // Vehicle 4242 gets its own values here, so the results show the file's numbers and
            // not ones captured from the handling.
            File.WriteAllText(Lists + "SpecialVehicles.cfg", "4242\n");
            File.WriteAllText(Lists + "4242.ini", "[Default]\nfSteeringLock = 40\nfSuspensionCompDamp = 1.4\nfSuspensionBiasFront = 0.52\n" +
                "[Sport]\nfSteeringLock = 45\nfSuspensionCompDamp = 2\nfSuspensionBiasFront = 0.6\nEngine Torque Multiplier = 1.2\nEngine Power Multiplier = 1.1\n");

            var game = Process.Start(new ProcessStartInfo("mono", "GTA5.exe") { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
            game.StandardInput.Write("enter 4242\nrun 60\npress D0\nshow veh\nshow hud\npress D0\npress D0\npress D0\npress D0\nshow veh\nquit\n");
            // Splitting on the echoed command gives three parts: output before the first report,
            // the Sport report, and the report after returning to Default.
            string[] shown = game.StandardOutput.ReadToEnd().Split(new[] { "> show veh" }, System.StringSplitOptions.None);
            game.WaitForExit();

            Assert.Equal(3, shown.Length);
            // Degrees are stored as radians: 45 becomes 0.7854, and the lock ratio is its inverse,
            // 1.2732.
            Assert.Equal(0.7854f, Number(shown[1], "fSteeringLock"), 4);
            Assert.Equal(1.2732f, Number(shown[1], "fSteeringLockRatio"), 4);
            // Compression damping shows a tenth of the file value (2 becomes 0.2), and the front
            // bias is doubled (0.6 becomes 1.2), leaving 2 - 1.2 = 0.8 at the rear.
            Assert.Equal(0.2f, Number(shown[1], "fSuspensionCompDamp"), 4);
            Assert.Equal(1.2f, Number(shown[1], "fSuspensionBiasFront"), 4);
            Assert.Equal(0.8f, Number(shown[1], "fSuspensionBiasRear"), 4);
            Assert.Equal(1.2f, Number(shown[1], "torque x"), 2);
            Assert.Equal(1.1f, Number(shown[1], "power x"), 2);
            // Sport is the overlay row drawn in the selected colour.
            Assert.Matches("text \"Sport\"[^\\n]*colour 255,0,0,255", shown[1]);
            // The count rises when a suspension part is fitted, which shows the handling was
            // applied to the wheels.
            Assert.True(Number(shown[1], "suspension refits") > 0);

            // Four more presses wrap back to Default, whose file values are converted the same
            // way: 40 degrees gives 0.6981, 1.4 gives 0.14, and 0.52 gives 1.04.
            Assert.Equal(0.6981f, Number(shown[2], "fSteeringLock"), 4);
            Assert.Equal(0.14f, Number(shown[2], "fSuspensionCompDamp"), 4);
            Assert.Equal(1.04f, Number(shown[2], "fSuspensionBiasFront"), 4);
        }

        [Fact]
        public void ModesCycleInOrderAndWrapAroundToDefault()
        {
            AddVehicle(4242);
            Assert.Equal("Default", SelectedMode());

            // The fixed order after Default is Sport, Sport+, Eco Pro, Comfort, then Default
            // again.
            foreach (string mode in new[] { "Sport", "Sport+", "Eco Pro", "Comfort", "Default" })
            {
                Play("press D0");
                Assert.Equal(mode, SelectedMode());
            }
        }

        [Fact]
        public void OnAGamepadTheSwitchButtonChangesModeOnlyWhileTheModifierIsHeld()
        {
            AddVehicle(4242);
            // Without the modifier held, the switch button leaves the mode unchanged.
            Play("input gamepad", "press PhoneDown");
            Assert.Equal("Default", SelectedMode());

            Play("hold VehicleSelectNextWeapon", "press PhoneDown", "release");
            Assert.Equal("Sport", SelectedMode());
        }

        [Fact]
        public void AHeldModeKeySwitchesAgainOnlyAfterTheInputWait()
        {
            AddVehicle(4242);

            // Going by the test name, the key is held here. The first hold switches once, to
            // Sport. The longer second hold switches twice, through Sport+ to Eco Pro.
            Play("press D0 3");
            Assert.Equal("Sport", SelectedMode());
            Play("press D0 4");
            Assert.Equal("Eco Pro", SelectedMode());
        }

        [Fact]
        public void AnUnlistedVehicleGetsNoOverlayAndStaysInDefault()
        {
            // Vehicle 99 is never added, so pressing the mode key changes nothing and no overlay
            // is drawn.
            Play("enter 99", "run 60", "press D0");

            Assert.Contains("nothing drawn", Play("show hud"));
            Assert.Contains("torque x1.00 power x1.00", Play("show veh"));
        }

        [Fact]
        public void EcoProStepsTheMaxSpeedDownToItsCapAndOtherModesLiftIt()
        {
            AddVehicle(4242);
            // Three presses reach Eco Pro, which halves the torque.
            Play("speed 40", "press D0", "press D0", "press D0");
            Assert.Equal("Eco Pro", SelectedMode());
            Assert.Contains("torque x0.50", Play("show veh"));

            float stepping = Number(Play("show veh"), "max speed");
            // The cap is 65 mph, 65 × 0.44704 = 29.0576 m/s. The speed limit starts somewhere
            // above the cap and below the entered speed of 40.
            Assert.InRange(stepping, 29.1f, 40f);
            Play("run 10");
            // Ten frames lower it by exactly 1. After 200 more frames it rests at the cap.
            Assert.Equal(stepping - 1f, Number(Play("show veh"), "max speed"), 3);
            Play("run 200");
            Assert.Equal(65 * 0.44704f, Number(Play("show veh"), "max speed"), 3);

            // Moving on to Comfort lifts the limit to 139.4765.
            Play("press D0");
            Assert.Equal(139.4765f, Number(Play("show veh"), "max speed"), 3);
        }

        [Fact]
        public void VehicleSettingsEditorEditsTheCurrentModeAndSavesEveryMode()
        {
            AddVehicle(4242);
            OpenMenu("Vehicle Settings Editor");
            // Choosing this row once moves the editor from Default to Sport.
            Choose("Current Drive Mode");
            Assert.Contains("Current Drive Mode: Sport", Play("show menu"));

            Choose("fSteeringLock");
            // One plain step and one Shift step together raise the lock from 40 by 0.505.
            Play("press Right", "press ShiftKey+Right");
            Assert.Contains("> fSteeringLock: 40.505", Play("show menu"));
            Choose("Save Changes");
            Play("press Back");

            // Only the edited mode changes in the file; Comfort keeps the captured 40.
            Assert.Equal(40.505f, Setting(Lists + "4242.ini", "Sport", "fSteeringLock"), 3);
            Assert.Equal(40f, Setting(Lists + "4242.ini", "Comfort", "fSteeringLock"), 3);
        }

        [Fact]
        public void EditorRowsStepByTheirOwnSizesAndStopAtTheirBounds()
        {
            AddVehicle(4242);
            Play("press D0", "press D0", "press D0");
            OpenMenu("Vehicle Settings Editor");

            // In Eco Pro the torque row starts at 0.5. A plain step is 0.05 and a Shift step is 1,
            // so it goes to 0.55 and then to -0.45. A further step down leaves it at -0.45.
            Choose("Torque Multiplier");
            Play("press Right");
            Assert.Contains("> Torque Multiplier: 0.55", Play("show menu"));
            Play("press ShiftKey+Left");
            Assert.Contains("> Torque Multiplier: -0.45", Play("show menu"));
            Play("press Left");
            Assert.Contains("> Torque Multiplier: -0.45", Play("show menu"));

            Choose("Max Speed");
            // Eco Pro's max speed of 65 becomes 67 after one plain step and one Shift step.
            Play("press Right", "press ShiftKey+Right");
            Assert.Contains("> Max Speed: 67", Play("show menu"));
        }

        [Fact]
        public void VehicleSettingsEditorNeedsAListedVehicle()
        {
            Play("enter 99", "run 2");
            OpenMenu("Vehicle Settings Editor");

            Assert.Contains("Please add vehicle to list first", Choose("Current Drive Mode"));
            Assert.Contains("Please add vehicle to list first", Choose("Save Changes"));
        }

        [Fact]
        public void StartStopStopsTheStillEngineAndThrottleOrBrakeStartsIt()
        {
            AddVehicle(4242);
            OpenMenu("Vehicle Settings Editor");
            // Toggling the start-stop row and saving turns the feature on. Back and Escape then
            // close the menus before driving.
            Choose("Vehicle has Start-Stop System");
            Choose("Save Changes");
            Play("press Back", "press Escape");

            // When standing still, the engine stops within two frames. Throttle or brake starts it
            // again. Once the vehicle moves at speed 5, the engine stays on after letting go.
            Assert.Contains("engine off", Play("run 2", "show veh"));
            Assert.Contains("engine on", Play("hold VehicleAccelerate", "run 2", "show veh"));
            Assert.Contains("engine off", Play("release", "run 2", "show veh"));
            Assert.Contains("engine on", Play("hold VehicleBrake", "run 2", "show veh"));
            Assert.Contains("engine on", Play("speed 5", "release", "run 2", "show veh"));
        }
    }
}
