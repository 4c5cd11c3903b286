using System.IO;
using Xunit;

namespace DrivingModes.Tests
{
    public class MenuTests : GameSession
    {
        [Fact]
        public void StartReadsTheMenuKeyFromControlsIni()
        {
            File.WriteAllText(@"scripts\DrivingModes\Controls.ini", "[Keyboard Controls]\nMenu Key = F11\n");
            // Starting again makes the script read the newly written Controls.ini.
            Start();

            // F10 no longer opens the menu once F11 is the menu key.
            Play("press F10");
            Assert.Contains("no menu open", Play("show menu"));
            Play("press F11");
            Assert.Contains("Drive Handling - Adjust your settings!", Play("show menu"));
        }

        [Fact]
        public void MenuKeyOpensAndClosesTheMenusThatUpDownEnterAndBackWork()
        {
            // The menu opens with its first row highlighted, and one Down moves to the add row.
            Play("press F10", "press Down");
            Assert.Contains("> Add Current Vehicle to List", Play("show menu"));

            Choose("HUD Editor");
            Assert.Contains("Drive Handling - HUD Editor", Play("show menu"));
            Play("press Back");
            // Back returns to the main menu with the submenu's own row still highlighted.
            Assert.Contains("> HUD Editor", Play("show menu"));
            Choose("HUD Editor");
            // The menu key closes everything, even from inside a submenu.
            Play("press F10");
            Assert.Contains("no menu open", Play("show menu"));
        }

        [Fact]
        public void AddCurrentVehicleCapturesEveryModeFromItsHandling()
        {
            AddVehicle(4242);

            Assert.Contains("4242", File.ReadAllLines(Lists + "SpecialVehicles.cfg"));
            string file = Lists + "4242.ini";
            // Each of the five modes starts with the same captured handling, such as a steering
            // lock of 40 and a front suspension bias of 0.52. Only Eco Pro adds its 65 mph cap.
            foreach (string mode in new[] { "Eco Pro", "Comfort", "Default", "Sport", "Sport+" })
            {
                Assert.Equal(40f, Setting(file, mode, "fSteeringLock"), 3);
                Assert.Equal(22.5f, Setting(file, mode, "fTractionCurveLateral"), 3);
                Assert.Equal(1.4f, Setting(file, mode, "fSuspensionCompDamp"), 4);
                Assert.Equal(0.52f, Setting(file, mode, "fSuspensionBiasFront"), 4);
                Assert.Equal(0.6f, Setting(file, mode, "fAntiRollBarBiasFront"), 4);
            }
            Assert.Equal(65f, Setting(file, "Eco Pro", "Max Speed in MPH"));
        }

        [Fact]
        public void GiveDefaultValuesRewritesTheVehicleFile()
        {
            AddVehicle(4242);
            string file = Lists + "4242.ini";
            // The edits change the torque, the start-stop flag and the steering lock of 40 in
            // every mode, so the defaults below must undo each of them.
            File.WriteAllText(file, File.ReadAllText(file).Replace("Engine Torque Multiplier = 0.5", "Engine Torque Multiplier = 0.9")
                .Replace("Start-Stop System = False", "Start-Stop System = True").Replace("fSteeringLock = 40", "fSteeringLock = 30"));

            OpenMenu();
            Assert.Contains("Default settings for this vehicle has been set!", Choose("Give Default Values to your Current Vehicle"));

            // The defaults are fixed per mode: Eco Pro torque 0.5 and 65 mph, Comfort torque 1.05,
            // Sport+ torque 1.3 and power 1.1. The steering lock comes back to the handling's 40.
            Assert.Equal(0.5f, Setting(file, "Eco Pro", "Engine Torque Multiplier"));
            Assert.Equal(65f, Setting(file, "Eco Pro", "Max Speed in MPH"));
            Assert.Equal(1.05f, Setting(file, "Comfort", "Engine Torque Multiplier"));
            Assert.Equal(1.3f, Setting(file, "Sport+", "Engine Torque Multiplier"));
            Assert.Equal(1.1f, Setting(file, "Sport+", "Engine Power Multiplier"));
            Assert.Equal(40f, Setting(file, "Sport", "fSteeringLock"), 3);
            Assert.Contains("Start-Stop System = False", File.ReadAllText(file));
        }

        [Fact]
        public void RemoveCurrentVehicleTakesItOffTheListAndDeletesItsFile()
        {
            AddVehicle(4242);

            OpenMenu();
            Assert.Contains("Vehicle Removed!", Choose("Remove Current Vehicle from List"));
            Assert.DoesNotContain("4242", File.ReadAllLines(Lists + "SpecialVehicles.cfg"));
            Assert.False(File.Exists(Lists + "4242.ini"));
        }

        [Fact]
        public void MainMenuActionsNeedAVehicleAndGiveDefaultsNeedsItsFile()
        {
            OpenMenu();
            // Without a vehicle, each of the three actions gives the same message.
            Assert.Contains("You are not in a vehicle!", Choose("Add Current Vehicle to List"));
            Assert.Contains("You are not in a vehicle!", Choose("Give Default Values to your Current Vehicle"));
            Assert.Contains("You are not in a vehicle!", Choose("Remove Current Vehicle from List"));

            Play("enter 99", "run 2");
            // With an unlisted vehicle, giving defaults refuses and creates no file.
            Assert.Contains("No settings files exists", Choose("Give Default Values to your Current Vehicle"));
            Assert.False(File.Exists(Lists + "99.ini"));
        }
    }
}
